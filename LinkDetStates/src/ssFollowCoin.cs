using UnityEngine;

/// <summary>
/// Coin that trails a gold NPC car: it keeps its place behind the car while the car lives and
/// stays where it is once the car is destroyed. When the coin goes away (picked up or recycled)
/// the car forgets it.
/// </summary>
public class ssFollowCoin : MonoBehaviour
{
    /// <summary>Place of the coin in the car's space: a little above and 10 units behind it.</summary>
    public Vector3 FollowOffset = new Vector3(0f, 0.5f, -10f);

    private ssGoldNPCVehicle mTarget = null;

    public void SetFollowTarget(ssGoldNPCVehicle target)
    {
        mTarget = target;
    }

    void LateUpdate()
    {
        if (mTarget == null)
        {
            return;
        }
        if (!mTarget.IsAlive())
        {
            mTarget = null;
            return;
        }
        transform.position = mTarget.transform.TransformPoint(FollowOffset);
    }

    void OnDisable()
    {
        if (mTarget != null)
        {
            mTarget.ResetCoin();
            mTarget = null;
        }
    }
}
