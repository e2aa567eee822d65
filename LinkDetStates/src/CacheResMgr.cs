using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Resource cache module of the drift game (ICacheResMgr, found through GamePub): a path is
/// loaded from Resources once and its prefab kept; instances of a prefab are pooled, a recycled
/// instance is hidden under this module and handed out again by the next CreateInstance. An
/// object the module did not create is destroyed when recycled.
/// </summary>
public class CacheResMgr : MonoBaseModule, ICacheResMgr
{
    private struct PendingRecycle
    {
        public GameObject instance;
        public float time;
    }

    private readonly Dictionary<string, GameObject> mPrefabs = new Dictionary<string, GameObject>();
    private readonly Dictionary<GameObject, Stack<GameObject>> mFreeInstances = new Dictionary<GameObject, Stack<GameObject>>();
    // Instance id to the prefab it was made from.
    private readonly Dictionary<int, GameObject> mInstancePrefab = new Dictionary<int, GameObject>();
    private readonly List<PendingRecycle> mPending = new List<PendingRecycle>();

    private GameObject LoadPrefab(string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        GameObject prefab;
        // A cached entry whose prefab has since been destroyed compares equal to null and is
        // loaded again. A failed load is not cached, so it is retried on the next call.
        if (!mPrefabs.TryGetValue(path, out prefab) || prefab == null)
        {
            prefab = Resources.Load(path) as GameObject;
            if (prefab == null)
            {
                ssLogger.LogWarning("CacheResMgr can not load " + path);
                return null;
            }
            mPrefabs[path] = prefab;
        }
        return prefab;
    }

    public GameObject CreateInstance(string path)
    {
        return CreateInstance(LoadPrefab(path));
    }

    public GameObject CreateInstance(GameObject prefab)
    {
        if (prefab == null)
        {
            return null;
        }
        GameObject inst = null;
        Stack<GameObject> free;
        if (mFreeInstances.TryGetValue(prefab, out free))
        {
            // Pooled instances destroyed elsewhere pop as null and are dropped, until a live one
            // is found or the stack is empty.
            while (free.Count > 0 && inst == null)
            {
                inst = free.Pop();
            }
        }
        if (inst == null)
        {
            inst = Instantiate(prefab) as GameObject;
            // Only instances made here get a prefab mapping. A reused instance keeps the mapping
            // from its first creation.
            mInstancePrefab[inst.GetInstanceID()] = prefab;
        }
        else
        {
            // Taken out of the module's hiding place.
            inst.transform.parent = null;
        }
        inst.SetActiveRecursively(true);
        return inst;
    }

    public void RecycleInstance(GameObject instance, float delayTime = -1.0f, bool bForceRecycle = false)
    {
        if (instance == null)
        {
            return;
        }
        // A positive delay queues the recycle for Update. The same instance can be queued more
        // than once, and an immediate recycle drops all its queued entries first.
        if (delayTime > 0f && !bForceRecycle)
        {
            PendingRecycle pending;
            pending.instance = instance;
            pending.time = Time.time + delayTime;
            mPending.Add(pending);
            return;
        }
        RemovePending(instance);

        GameObject prefab;
        // Objects this module did not create, or whose prefab is gone, are destroyed instead of
        // pooled.
        if (!mInstancePrefab.TryGetValue(instance.GetInstanceID(), out prefab) || prefab == null)
        {
            Destroy(instance);
            return;
        }
        Stack<GameObject> free;
        if (!mFreeInstances.TryGetValue(prefab, out free))
        {
            free = new Stack<GameObject>();
            mFreeInstances.Add(prefab, free);
        }
        // Recycling an instance that is already pooled is a no-op, so it is never pushed twice.
        if (free.Contains(instance))
        {
            return;
        }
        instance.SetActiveRecursively(false);
        // Parking the instance under this module keeps it hidden until CreateInstance detaches it
        // again.
        instance.transform.parent = transform;
        free.Push(instance);
    }

    private void RemovePending(GameObject instance)
    {
        for (int i = mPending.Count - 1; i >= 0; i--)
        {
            if (mPending[i].instance == instance)
            {
                mPending.RemoveAt(i);
            }
        }
    }

    public void PreAlloc(string path)
    {
        PreAlloc(LoadPrefab(path));
    }

    public void PreAlloc(GameObject prefab)
    {
        if (prefab == null)
        {
            return;
        }
        // Each call grows the pool for that prefab by one instance, unless a pooled one is taken
        // and returned.
        RecycleInstance(CreateInstance(prefab), -1.0f, true);
    }

    void Update()
    {
        for (int i = mPending.Count - 1; i >= 0; i--)
        {
            // RecycleInstance below runs RemovePending, which can drop other entries and shrink
            // the list below i.
            if (i >= mPending.Count)
            {
                continue;
            }
            PendingRecycle pending = mPending[i];
            if (Time.time >= pending.time)
            {
                // The entry is removed before recycling so the forced recycle does not meet it in
                // RemovePending.
                mPending.RemoveAt(i);
                if (pending.instance != null)
                {
                    RecycleInstance(pending.instance, -1.0f, true);
                }
            }
        }
    }

    /// <summary>
    /// Only pooled instances are destroyed. Instances still in use lose their mapping, so recycling
    /// them later destroys them.
    /// </summary>
    public override void Release()
    {
        mPending.Clear();
        foreach (KeyValuePair<GameObject, Stack<GameObject>> pair in mFreeInstances)
        {
            foreach (GameObject inst in pair.Value)
            {
                if (inst != null)
                {
                    Destroy(inst);
                }
            }
        }
        mFreeInstances.Clear();
        mInstancePrefab.Clear();
        mPrefabs.Clear();
    }
}
