/*
 * Wraps a native collision plugin behind a fixed pool of 250 slots. Initialize runs lazily from
 * CreateObject: it allocates the slot, hit and owner arrays and queues every index as free.
 * CreateObject takes an index, registers the box natively and records its owner and group.
 * DestroyObject unregisters the box, clears that record and queues the index again. Queries write
 * into one shared hit array, exposed as QueryResult, and return how many entries are valid. Free
 * drops all of this, and the guarded calls do nothing until CreateObject initializes again.
 */
using System.Runtime.InteropServices;
using System.Collections.Generic;
using UnityEngine;


public static class CollisionEngine
{
    private const string mDllname = "CollisionPlugin";
    [DllImport(mDllname)]
    private static extern void InitCollisionEngine();
    [DllImport(mDllname)]
    private static extern void FreeCollisionEngine();
    [DllImport(mDllname)]
    unsafe private static extern void CreateCollisionObject(FCollisionObject* collisionObject, Vector3* position, Vector3* extent, short group);
    [DllImport(mDllname)]
    unsafe private static extern void DestroyCollisionObject(FCollisionObject* collisionObject);
    [DllImport(mDllname)]
    unsafe private static extern void SyncCollisionObject(FCollisionObject* collisionObject, Vector3* position, Vector3* extent);

    [DllImport(mDllname)]
    unsafe private static extern int SweepTest(Vector3* from, Vector3* to, Vector3* extent, short groupMask, FHitObject* outHits);
    [DllImport(mDllname)]
    unsafe private static extern int OverlapTest(Vector3* position, Vector3* extent, short groupMask, FHitObject* outHits);
    [DllImport(mDllname)]
    unsafe private static extern int OverlapTestSphere(Vector3* position, float radius, short groupMask, FHitObject* outHits);

    /// <summary>
    /// Pointers to these array elements are handed to the plugin. Index is set to the slot number
    /// in Initialize.
    /// </summary>
    public struct FCollisionObject
    {
        public int Index;
        public int Proxy;
    }

    /// <summary>
    /// Index is the engine slot that was hit. Face uses the same signed axis values as
    /// CollisionBehaviour.EFace.
    /// </summary>
    public struct FHitObject
    {
        public int Index;
        public float Distance;
        public sbyte Face;
    }

    /// <summary>
    /// HitObjectArray is allocated with this many entries as well.
    /// </summary>
    const int MAX_OBJ_COUNT = 250;
    static FCollisionObject[] CollisionObjectArray;
    static FHitObject[] HitObjectArray;
    public class ColliderObjectExtraInfo
    {
        public MonoBehaviour colliderOwner;
        public int group;
    };
    static ColliderObjectExtraInfo[] ColliderObjExtraInfoArray;
    static bool bInitialized = false;
    static Queue<int> FreedIndexQueue = new Queue<int>();
    public static void Initialize()
    {
        if (!bInitialized)
        {
            InitCollisionEngine();
            CollisionObjectArray = new FCollisionObject[MAX_OBJ_COUNT];
            HitObjectArray = new FHitObject[MAX_OBJ_COUNT];
            ColliderObjExtraInfoArray = new ColliderObjectExtraInfo[MAX_OBJ_COUNT];
            for (int i = 0; i < MAX_OBJ_COUNT; i++)
            {
                CollisionObjectArray[i].Index = i;
                FreedIndexQueue.Enqueue(i);
            }

            bInitialized = true;
        }
    }
    public static void Free()
    {
        if (bInitialized)
        {
            FreedIndexQueue.Clear();
            CollisionObjectArray = null;
            HitObjectArray = null;
            ColliderObjExtraInfoArray = null;
            FreeCollisionEngine();
            bInitialized = false;
        }
    }

    unsafe public static int CreateObject(MonoBehaviour owner, ref Vector3 position, ref Vector3 extent, CollisionBehaviour.EColliderGroup group)
    {
        ssUtil.BeginSample("CollisionEngine.CreateObject()");
        Initialize();

        int index = -1;
        // Index stays -1 and the plugin is not called when no index is dequeued.
        if (bInitialized && FreedIndexQueue.Count > 1)
        {
            index = FreedIndexQueue.Dequeue();
            // fixed pins the array element and the ref arguments, so the plugin receives stable
            // addresses for the duration of the call.
            fixed (FCollisionObject* p = &(CollisionObjectArray[index]))
            {
                fixed (Vector3* pos = &position, n = &extent)
                {
                    CreateCollisionObject(p, pos, n, (short)group);
                }
            }

            // An info object is created on the first use of a slot and reused after that.
            ColliderObjectExtraInfo info = ColliderObjExtraInfoArray[index];
            if (info == null)
            {
                info = new ColliderObjectExtraInfo();
                ColliderObjExtraInfoArray[index] = info;
            }

            info.colliderOwner = owner;
            info.group = (int)group;
        }
        ssUtil.EndSample();
        return index;
    }

    unsafe public static void DestroyObject(int Index)
    {
        // Out-of-range indices, including the -1 that means no slot, are ignored.
        if (bInitialized && 0 <= Index && Index < MAX_OBJ_COUNT)
        {
            fixed (FCollisionObject* p = &(CollisionObjectArray[Index]))
            {
                DestroyCollisionObject(p);
            }

            ColliderObjectExtraInfo info = ColliderObjExtraInfoArray[Index];
            if (info != null)
            {
                // With the owner cleared, GetColliderOwner returns null for this slot, and the hit
                // loops in CollisionBehaviour skip it.
                info.colliderOwner = null;
                info.group = (int)CollisionBehaviour.EColliderGroup.None;
            }
            FreedIndexQueue.Enqueue(Index);
        }
    }

    unsafe public static void SyncCollisionObject(int Index, ref Vector3 position, ref Vector3 extent)
    {
        if (bInitialized && 0 <= Index && Index < MAX_OBJ_COUNT)
        {
            fixed (FCollisionObject* p = &(CollisionObjectArray[Index]))
            {
                fixed (Vector3* pos = &position, e = &extent)
                {
                    SyncCollisionObject(p, pos, e);
                }
            }
        }
    }

    /// <summary>
    /// Returns 0 while the engine is uninitialized. Otherwise the first n entries of QueryResult
    /// hold the hits until the next query.
    /// </summary>
    unsafe public static int SweepTest(ref Vector3 from, ref Vector3 to, ref Vector3 extent, CollisionBehaviour.EColliderGroup groupMask)
    {
        ssUtil.BeginSample("CollisionEngine.SweepTest()");
        int n = 0;
        if (bInitialized)
        {
            fixed (Vector3* f = &from, t = &to, e = &extent)
            {
                fixed (FHitObject* p = HitObjectArray)
                {
                    n = SweepTest(f, t, e, (short)groupMask, p);
                }
            }
        }
        ssUtil.EndSample();
        return n;
    }

    unsafe public static int OverlapTest(ref Vector3 position, ref Vector3 extent, CollisionBehaviour.EColliderGroup groupMask)
    {
        ssUtil.BeginSample("CollisionEngine.OverlapTest()");
        int n = 0;
        if (bInitialized)
        {
            fixed (Vector3* pos = &position, e = &extent)
            {
                fixed (FHitObject* p = HitObjectArray)
                {
                    n = OverlapTest(pos, e, (short)groupMask, p);
                }
            }
        }
        ssUtil.EndSample();
        return n;
    }

    unsafe public static int OverlapTestSphere(ref Vector3 position, float radius, CollisionBehaviour.EColliderGroup groupMask)
    {
        ssUtil.BeginSample("CollisionEngine.OverlapTestSphere()");
        int n = 0;
        if (bInitialized)
        {
            fixed (Vector3* pos = &position)
            {
                fixed (FHitObject* p = HitObjectArray)
                {
                    n = OverlapTestSphere(pos, radius, (short)groupMask, p);
                }
            }
        }
        ssUtil.EndSample();
        return n;
    }

    /// <summary>
    /// Returns null for an uninitialized engine, an unused or freed slot, or an owner that is not a
    /// T; an out-of-range index is also logged.
    /// </summary>
    public static T GetColliderOwner<T>(int Index) where T : MonoBehaviour
    {
        T owner = null;
        if (bInitialized)
        {
            if (0 <= Index && Index < ColliderObjExtraInfoArray.Length)
            {
                ColliderObjectExtraInfo info = ColliderObjExtraInfoArray[Index];
                if (info != null)
                {
                    owner = info.colliderOwner as T;
                }
            }
            else
            {
                ssLogger.LogError("GetColliderOwner Index out of Ragne:" + Index);
            }
        }
        return owner;
    }

    /// <summary>
    /// Returns the group recorded at creation, or None for a freed or never-used slot.
    /// </summary>
    public static int GetColliderGroup(int Index)
    {
        if (bInitialized)
        {
            ColliderObjectExtraInfo info = ColliderObjExtraInfoArray[Index];
            if (info != null)
            {
                return info.group;
            }
        }
        return (int)CollisionBehaviour.EColliderGroup.None;
    }

    /// <summary>
    /// Every call returns the same array, refilled by each query.
    /// </summary>
    public static FHitObject[] QueryResult
    {
        get { return HitObjectArray; }
    }
}
