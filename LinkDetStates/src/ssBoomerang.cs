using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A boomerang thrown by the transform car's boomerang skill: it flies ahead of the player up to
/// the buffer's maxDistance, curving out to its side, then comes back to its weapon mount,
/// hitting every NPC car it passes (the buffer destroys and counts them).
/// </summary>
public class ssBoomerang : MonoBehaviour
{
    public float flySpeed = 150f;
    public float sideOffset = 6f;
    public float spinSpeed = 1080f;
    public Vector3 hitExtent = new Vector3(2f, 2f, 2f);
    /// <summary>
    /// Trails and other parts shown only while the boomerang flies.
    /// </summary>
    public GameObject[] flyChildren;

    private BoomerangBuffer ownerBuffer;
    private int index;
    private Transform mount;
    private bool bActive;
    private bool bReturning;
    private float flownDistance;
    private HashSet<ssNPCVehicle> hitNpcs = new HashSet<ssNPCVehicle>();

    public bool isActive
    {
        get { return bActive; }
    }

    public void Init(BoomerangBuffer buffer, int index)
    {
        ownerBuffer = buffer;
        this.index = index;
        mount = transform.parent;
    }

    public void ActiveInitBoomerang()
    {
        bActive = true;
        bReturning = false;
        flownDistance = 0f;
        hitNpcs.Clear();
        transform.parent = null;
        gameObject.SetActive(true);
        UpdateChildrenStatus(true);
    }

    public void UpdateChildrenStatus(bool flying)
    {
        if (flyChildren == null)
        {
            return;
        }
        for (int i = 0; i < flyChildren.Length; i++)
        {
            if (flyChildren[i] != null)
            {
                flyChildren[i].SetActive(flying);
            }
        }
    }

    private void Update()
    {
        if (!bActive || transform.parent != null)
        {
            return;
        }
        ssPlayerVehicle player = ssPlayerVehicle.Instance;
        if (player == null || mount == null)
        {
            return;
        }

        float maxDistance = ownerBuffer != null ? ownerBuffer.maxDistance : 200f;
        float step = flySpeed * Time.deltaTime;
        if (!bReturning)
        {
            flownDistance += step;
            if (flownDistance >= maxDistance)
            {
                flownDistance = maxDistance;
                bReturning = true;
            }
        }
        else
        {
            flownDistance -= step;
            if (flownDistance <= 0f)
            {
                // Back at the mount: it rides there until the catch animation takes it.
                transform.parent = mount;
                transform.localPosition = Vector3.zero;
                transform.localRotation = Quaternion.identity;
                return;
            }
        }

        // The flight curves out to the boomerang's side (left for the first, right for the
        // second) and is widest at the far end.
        float side = (index == 0 ? -1f : 1f) * sideOffset * Mathf.Sin(Mathf.PI * 0.5f * flownDistance / Mathf.Max(maxDistance, 1f));
        Vector3 basePos = mount.position;
        transform.position = new Vector3(basePos.x + side, basePos.y, basePos.z + flownDistance);
        transform.Rotate(Vector3.up, spinSpeed * Time.deltaTime, Space.World);

        HitNpcs();
    }

    private void HitNpcs()
    {
        if (ownerBuffer == null)
        {
            return;
        }
        Vector3 center = transform.position;
        Vector3 extent = hitExtent;
        int count = CollisionEngine.OverlapTest(ref center, ref extent, CollisionBehaviour.EColliderGroup.NpcVehicle);
        CollisionEngine.FHitObject[] hits = CollisionEngine.QueryResult;
        for (int i = 0; i < count; i++)
        {
            ssNPCVehicle npc = CollisionEngine.GetColliderOwner<ssNPCVehicle>(hits[i].Index);
            if (npc != null && npc.CachedGO.active && hitNpcs.Add(npc))
            {
                ownerBuffer.OnCollideNpcVehicle(npc);
            }
        }
    }

    /// <summary>
    /// Ends the skill's use of this copy: the weapon's own model shows again and the copy goes.
    /// </summary>
    public void DestroySelf()
    {
        bActive = false;
        Transform weapon = mount != null ? mount : transform.parent;
        if (weapon != null)
        {
            for (int i = 0; i < weapon.childCount; i++)
            {
                Transform child = weapon.GetChild(i);
                if (child != transform && !child.gameObject.activeSelf)
                {
                    child.gameObject.SetActive(true);
                }
            }
        }
        ssUtil.SafeDestroy(gameObject);
    }
}
