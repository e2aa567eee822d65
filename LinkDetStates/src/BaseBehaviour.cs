using UnityEngine;

/// <summary>
/// Base of the pooled game objects (see ssObjectPool.AllocEx): caches its transform, game object
/// and pool, and gets PoolReset when its pool takes it back.
/// </summary>
public abstract class BaseBehaviour : MonoBehaviour
{
    Transform mCachedTM;
    GameObject mCachedGO;
    ssObjectPool mCachedPool;

    public Transform CachedTM
    {
        get
        {
            if (mCachedTM == null)
            {
                mCachedTM = transform;
            }
            return mCachedTM;
        }
    }

    public GameObject CachedGO
    {
        get
        {
            if (mCachedGO == null)
            {
                mCachedGO = gameObject;
            }
            return mCachedGO;
        }
    }

    public ssObjectPool CachedPool
    {
        get
        {
            if (mCachedPool == null)
            {
                mCachedPool = GetComponent<ssObjectPool>();
            }
            return mCachedPool;
        }
    }

    protected virtual void Awake()
    {
        mCachedTM = transform;
        mCachedGO = gameObject;
    }

    protected virtual void Start()
    {
    }

    protected virtual void OnEnable()
    {
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void Update()
    {
    }

    /// <summary>
    /// Called after the pool placed a newly allocated object.
    /// </summary>
    public virtual void Init()
    {
        mCachedPool = GetComponent<ssObjectPool>();
    }

    /// <summary>
    /// Called when the pool takes the object back: pending invokes and coroutines end.
    /// </summary>
    public virtual void PoolReset()
    {
        CancelInvoke();
        StopAllCoroutines();
    }

    /// <summary>
    /// Gives the object back to its pool after delayTime seconds (at once when negative); an
    /// object without a pool is destroyed.
    /// </summary>
    public virtual void Recycle(float delayTime = -1f)
    {
        ssObjectPool pool = CachedPool;
        if (pool != null)
        {
            pool.Recycle(delayTime, false);
        }
        else if (delayTime > 0f)
        {
            Destroy(CachedGO, delayTime);
        }
        else
        {
            Destroy(CachedGO);
        }
    }
}
