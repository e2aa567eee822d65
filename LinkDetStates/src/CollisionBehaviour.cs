/*
 * Keeps a component's box colliders registered with the native collision engine and runs queries
 * from them. Each ColliderDesc holds an offset, extent and group plus the engine slot it occupies,
 * which is -1 when it has none. SyncCollider creates, moves, re-creates or frees that slot from
 * the current transform and Enable flag. Init and OnEnable sync every box, OnDisable frees every
 * held slot, and a static list tracks enabled instances. SweepCollider and OverlapTest query from
 * the last synced box and hand each hit on another live behaviour to the overridable ProcessHit.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class CollisionBehaviour : BaseBehaviour
{
    /// <summary>
    /// Bit flags used both as a collider's group and as a query mask; several names share one bit,
    /// so Player, OtherPlayer and PlayerItems cannot be told apart from Mecha.
    /// </summary>
    public enum EColliderGroup
    {
        None            = 0,
        Bullet          = 0x01,
        EnemyBullet     = 0x02,
        Mecha           = 0x04,
        EnemyMecha      = 0x08,
        PickupItem      = 0x10,
        EnemyStar       = 0x20,
        NpcVehicle      = 0x40,
        CutTester		= 0x80,
		TriggerTester	= 0x800,
        PickUpTester	= 0x1000,
        SuperNo2Tester	= 0x2000,

        Trigger         = 0x4000,
        FunctionTile    = 0x8000,
        Static          = 0x100,
        Barrable        = 0x200,
        Npc             = NpcVehicle,
        NPC             = NpcVehicle,
        Player          = Mecha,
        OtherPlayer     = Mecha,
        PlayerItems     = Mecha,
        Boss            = EnemyMecha,

    }

    /// <summary>
    /// The sign gives the direction along an axis; SweepCollider casts the engine's sbyte hit face
    /// straight to this type.
    /// </summary>
    public enum EFace
    {
        None    = 0,
        POS_X   = 1,
        NEG_X   = -POS_X,
        POS_Y   = 2,
        NEG_Y   = -POS_Y,
        POS_Z   = 3,
        NEG_Z   = -POS_Z,
    }

    [System.Serializable]public class ColliderDesc
    {
        //This class is serialized by unity, set NonSerialized to prevent this.
        class ColliderHandle
        {
            public int Value;
            public ColliderHandle(int value)
            {
                Value = value;
            }
        }
        public bool Enable;
        public Vector3 Offset;
        public Vector3 Extent;
        public EColliderGroup Group;
        public Color WireColor;
        public Color RTWireColor;
        /// <summary>
        /// A new ColliderDesc starts at -1 through Handle, and SyncCollider and OnDisable write -1
        /// back whenever they free the slot.
        /// </summary>
        public int ColliderIndex
        {
            get { return Handle.Value; }
            set { Handle.Value = value; }
        }
        
        //working variables
        ColliderHandle Handle = new ColliderHandle(-1);
        /// <summary>
        /// Copies made at sync time and passed to the engine by ref; queries start from cdPosition,
        /// so they see the box where it was at the last sync, not where the transform is now.
        /// </summary>
        [System.NonSerialized] public Vector3 cdPosition;
        [System.NonSerialized] public Vector3 cdExtent;
        /// <summary>
        /// The group the current slot was created with; SyncCollider compares it to Group to detect
        /// a change.
        /// </summary>
        [System.NonSerialized] public EColliderGroup cdGroup;
    }

    public int Priority;
    public ColliderDesc[] ColliderArray;

    public override void Init()
    {
        base.Init();
        SyncAllColliders();
    }

    /// <summary>
    /// Does nothing while the GameObject is inactive or when Index is past the end of
    /// ColliderArray. The box centre is the transform position plus the rotated Offset: for
    /// example, position (10,0,0) with no rotation and an Offset of (0,1,0) gives (10,1,0).
    /// </summary>
    public void SyncCollider(int Index)
    {
        if (!CachedGO.active)
        {
            return;
        }

        if (ColliderArray.Length > Index)
        {
            ColliderDesc cd = ColliderArray[Index];
            if (cd.Enable)
            {
                cd.cdPosition   = CachedTM.position + CachedTM.rotation * cd.Offset;
                cd.cdExtent     = cd.Extent;
                // The box has no slot yet. A negative return means no index was available, and the
                // box stays unregistered until a later sync.
                if (cd.ColliderIndex == -1)
                {
                    cd.cdGroup = cd.Group;
                    cd.ColliderIndex = CollisionEngine.CreateObject(this, ref cd.cdPosition, ref cd.cdExtent, cd.cdGroup);
                    if (cd.ColliderIndex < 0)
                    {
                        ssLogger.LogErrorFinalDistribution("Create collider failed: " + name);
                    }
                }
                else
                {
                    // The engine takes a group only at creation, so a group change frees the slot
                    // and creates a new one before the position update.
                    if (cd.cdGroup != cd.Group)
                    {
                        cd.cdGroup = cd.Group;
                        CollisionEngine.DestroyObject(cd.ColliderIndex);
                        cd.ColliderIndex = CollisionEngine.CreateObject(this, ref cd.cdPosition, ref cd.cdExtent, cd.cdGroup);
                    }

                    CollisionEngine.SyncCollisionObject(cd.ColliderIndex, ref cd.cdPosition, ref cd.cdExtent);
                }
            }
            else
            {
                // When ColliderIndex is already -1, the engine's range check turns this call into
                // a no-op.
                CollisionEngine.DestroyObject(cd.ColliderIndex);
                cd.ColliderIndex = -1;
            }
        }
    }
    public void SyncAllColliders()
    {
        int Count = ColliderArray.Length;
        for (int i = 0; i < Count; i++)
        {
            SyncCollider(i);
        }
    }

    /// <summary>
    /// Only the flag changes, and without sync the slot stays registered until the next
    /// SyncCollider or OnDisable. Inactive GameObjects and out-of-range indices are ignored.
    /// </summary>
    public void SetColliderEnableState(int index, bool enable, bool sync)
    {
        if (!CachedGO.active)
        {
            return;
        }
        
        if (index >= 0 && index < ColliderArray.Length)
        {
            ColliderDesc cd = ColliderArray[index];
            if (cd != null)
            {
                cd.Enable = enable;
            }
            if (sync)
            {
                SyncCollider(index);
            }
        }
    }
    public void SetAllColliderEnableState(bool enable, bool sync)
    {
        int Count = ColliderArray.Length;
        for (int i = 0; i < Count; i++)
        {
            SetColliderEnableState(i, enable, sync);
        }
    }

    /// <summary>
    /// Shared by every instance. An instance is added when it is enabled with a non-null
    /// ColliderArray and removed on disable.
    /// </summary>
    public static List<CollisionBehaviour> CollisionBehaviourList = new List<CollisionBehaviour>();

    protected override void OnEnable()
    {
        base.OnEnable();
        if (ColliderArray != null)
        {
            SyncAllColliders();
            CollisionBehaviourList.Add(this);
        }
    }
    protected override void OnDisable()
    {
        base.OnDisable();
        if (ColliderArray != null)
        {
            int Count = ColliderArray.Length;
            for (int i = 0; i < Count; i++)
            {
                ColliderDesc cd = ColliderArray[i];
                if (cd.ColliderIndex >= 0)
                {
                    // Every collider still holding a slot is freed here, including one whose
                    // Enable flag was cleared without a sync.
                    CollisionEngine.DestroyObject(cd.ColliderIndex);
                    cd.ColliderIndex = -1;
                }
            }
        }
        // This runs even when the instance was never added; List.Remove then just returns false.
        CollisionBehaviourList.Remove(this);
    }


    /// <summary>
    /// Returns the engine's hit count, which includes the hits skipped below, or 0 when the box
    /// holds no slot.
    /// </summary>
    public int SweepCollider(int Index, ref Vector3 deltaMove, EColliderGroup groupMask, bool processHit = true)
    {
        if (Index < ColliderArray.Length)
        {
            ColliderDesc cd = ColliderArray[Index];
            if (cd.ColliderIndex >= 0)
            {
                Vector3 to = cd.cdPosition + deltaMove;
                Vector3 dir = deltaMove.normalized;
                Vector3 dist = Vector3.zero;

                int Num = CollisionEngine.SweepTest(ref cd.cdPosition, ref to, ref cd.cdExtent, groupMask);

                if (processHit)
                {
                    // This is the engine's shared buffer, so any query made inside ProcessHit
                    // overwrites the entries that this loop has not read yet.
                    CollisionEngine.FHitObject[] HitObjArray = CollisionEngine.QueryResult;
                    for (int i = 0; i < Num; i++)
                    {
                        CollisionEngine.FHitObject hitObj = HitObjArray[i];
                        // Turns the engine distance into a vector along the move, clamped at zero:
                        // a deltaMove of (0,0,4) with a Distance of 1.5 gives (0,0,1.5).
                        dist = dir * Mathf.Max(hitObj.Distance, 0);
                        CollisionBehaviour hitTarget = CollisionEngine.GetColliderOwner<CollisionBehaviour>(hitObj.Index);
                        if (hitTarget == null || hitTarget == this || !hitTarget.CachedGO.active)
                        {
                            continue;
                        }
                        // A false return skips the remaining hits.
                        if (!ProcessHit(Index, hitTarget, ref dist, (EFace)hitObj.Face, ref hitObj))
                        {
                            break;
                        }
                    }
                }

                return Num;
            }
        }
        return 0;
    }

    /// <summary>
    /// Follows the same flow as SweepCollider without movement, so every hit gets a zero distance
    /// and EFace.None.
    /// </summary>
    public int OverlapTest(int Index, EColliderGroup groupMask, bool processHit = true)
    {
        if (Index < ColliderArray.Length)
        {
            ColliderDesc cd = ColliderArray[Index];
            if (cd.ColliderIndex >= 0)
            {
                int Num = CollisionEngine.OverlapTest(ref cd.cdPosition, ref cd.cdExtent, groupMask);

                if (processHit)
                {
                    CollisionEngine.FHitObject[] HitObjArray = CollisionEngine.QueryResult;
                    Vector3 distance = new Vector3(0, 0, 0);
                    for (int i = 0; i < Num; i++)
                    {
                        CollisionEngine.FHitObject hitObj = HitObjArray[i];
                        CollisionBehaviour hitTarget = CollisionEngine.GetColliderOwner<CollisionBehaviour>(hitObj.Index);
                        if (hitTarget == null || hitTarget == this || !hitTarget.CachedGO.active)
                        {
                            continue;
                        }
                        if (!ProcessHit(Index, hitTarget, ref distance, EFace.None, ref hitObj))
                        {
                            break;
                        }
                    }
                }

                return Num;
            }
        }
        return 0;
    }

    /// <summary>
    /// The default accepts each hit and keeps iterating.
    /// </summary>
    protected virtual bool ProcessHit(int Index, CollisionBehaviour hitTarget, ref Vector3 distance, EFace face, ref CollisionEngine.FHitObject hitObj)
    {
        return true;
    }

    public virtual void DrawTotalChaBox()
    {
    }

    public CollisionBehaviour.ColliderDesc GetColliderById(int _index)
    {
        // An out-of-range index or a null array returns null instead of throwing.
        if (ColliderArray != null && _index >= 0 && _index < ColliderArray.Length)
        {
            return ColliderArray[_index];
        }

        return null;
    }
}
