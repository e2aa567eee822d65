using System.Collections;
using UnityEngine;

/// <summary>
/// Throws pickups (ice creams, treasure, shells) from an NPC along throwPath: the item starts at
/// the given position in the thrower's parent space, climbs and falls as the curve gives over the
/// curve's length in seconds, and moves by the given velocity meanwhile. Which item of throwList
/// is thrown depends on throwType; the first item may be forced with a probability.
/// </summary>
public class ssObjThrowerBehaviour : MonoBehaviour
{
    public enum ThrowType
    {
        /// <summary>The items of throwList in turn.</summary>
        ETT_Sequence,
        /// <summary>Any item of throwList.</summary>
        ETT_Random,
    }

    public ThrowType throwType = ThrowType.ETT_Sequence;
    public ssObjectPool[] throwList;
    public AnimationCurve throwPath;

    private int nextIndex;

    public uint ThrowListLength
    {
        get { return throwList != null ? (uint)throwList.Length : 0u; }
    }

    public void Reset()
    {
        StopAllCoroutines();
        nextIndex = 0;
    }

    /// <summary>
    /// Throws one item and returns it (null when the list is empty or its pool gives nothing).
    /// With firstProbability (0..1) the first item of the list is thrown whatever the type.
    /// </summary>
    public dfPickupItem Throw(Vector3 startPos, Vector3 velocity, float firstProbability)
    {
        if (throwList == null || throwList.Length == 0)
        {
            return null;
        }

        int index;
        if (firstProbability > 0f && Random.value < firstProbability)
        {
            index = 0;
        }
        else if (throwType == ThrowType.ETT_Random)
        {
            index = Random.Range(0, throwList.Length);
        }
        else
        {
            index = nextIndex % throwList.Length;
            nextIndex = (index + 1) % throwList.Length;
        }

        ssObjectPool pool = throwList[index];
        if (pool == null)
        {
            return null;
        }
        dfPickupItem item = pool.AllocEx<dfPickupItem>(startPos, Quaternion.identity, pool.transform.localScale, transform.parent);
        if (item != null)
        {
            StartCoroutine(Fly(item, startPos, velocity));
        }
        return item;
    }

    private IEnumerator Fly(dfPickupItem item, Vector3 startPos, Vector3 velocity)
    {
        float length = ssUtil.GetCurveLength(throwPath);
        float time = 0f;
        while (item != null && item.CachedGO.active && time < length)
        {
            time = Mathf.Min(time + Time.deltaTime, length);
            Vector3 pos = startPos + velocity * time;
            pos.y += throwPath.Evaluate(time);
            item.CachedTM.localPosition = pos;
            yield return null;
        }
    }
}
