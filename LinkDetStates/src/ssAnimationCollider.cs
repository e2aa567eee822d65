using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Colliders carried by an animated mesh (a fighter sweeping over the track): while enabled they
/// follow the animation every frame and test for the groups in colliderGroup. Each object touched
/// is reported once per enabling to onCollide, whether this collider found it or the object ran
/// into this collider.
/// </summary>
public class ssAnimationCollider : CollisionBehaviour
{
    public delegate void OnCollide(CollisionBehaviour hitTarget, Vector3 distance);

    public EColliderGroup colliderGroup;
    public OnCollide onCollide;

    private HashSet<CollisionBehaviour> hitThisPass = new HashSet<CollisionBehaviour>();

    protected override void OnEnable()
    {
        base.OnEnable();
        hitThisPass.Clear();
    }

    protected override void Update()
    {
        base.Update();
        if (ColliderArray == null || colliderGroup == EColliderGroup.None)
        {
            return;
        }
        SyncAllColliders();
        for (int i = 0; i < ColliderArray.Length; i++)
        {
            if (ColliderArray[i].Enable)
            {
                OverlapTest(i, colliderGroup, true);
            }
        }
    }

    protected override bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        ProcessHitImpl(hitTarget, distance);
        return true;
    }

    public void ProcessHitImpl(CollisionBehaviour hitTarget, Vector3 distance)
    {
        if (!enabled || hitTarget == null || onCollide == null)
        {
            return;
        }
        if (hitThisPass.Add(hitTarget))
        {
            onCollide(hitTarget, distance);
        }
    }
}
