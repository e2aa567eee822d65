/*
 * Pools instances of a prefab. The same component sits on three kinds of object: the prefab, a
 * runtime pool built on demand under a shared root, and each instance, whose Pool field points
 * back at that runtime pool. Alloc called on the prefab or on an instance is forwarded to the
 * runtime pool, which reuses a queued object or instantiates the prefab. Recycle on an instance
 * asks the runtime pool to Free it, either now or after a delay. Free then resets, deactivates,
 * reparents and queues the object. Subclasses change clean-up by overriding Reset and set up their
 * runtime pool in InitRuntimePool.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 对象池 - 对象获得状态的管理（请先向策划了解清楚应用场合）
/// 1. 当需要进行实例化对象的时，通过由这个类管理的全局实例，可以随时获得 prefab 的实例，减少实例化的开销
/// 2. 这个对象池的管理是运行时的，通过策划的设定来规划每一种类型的物品的缓冲长度，减少频繁进行的实例化的开销
/// 3. 对于第一种应用的对象池，使用此类，注意 AutoIncrese 和 AutoRecycle 的使用
/// 4. 对于第二种应用的对象池，可以通过复写此类来实现
/// 5. 对象池会运行时分别管理全局（每一种Prefab唯一一个）对象池
/// 
/// 注意：
/// 因为Free后资源会被缓存等待下一次重用，所以Free后一定不能再访问该GameObject.Scripts
/// </summary>
public class ssObjectPool : MonoBehaviour 
{
	// 针对于本池里的对象进行管理，当出现时可以实现自动回收和自动增长（因为除了玩家，大部分对象会自动死亡，不能依赖于手动销毁）
	public	bool	AutoIncreaseSize;	// default 0.
	public  bool    AutoRecycle;		// default 0.
	
	// 根据配置确定是否节约内存开销而计算已在使用的物品列表
	private bool    collectAllocatedObj;
	
	protected bool  bInitialized; //是否已经初始化过
    protected Queue<GameObject> ObjectQueue;

  	[HideInInspector]
   	public  List<GameObject> AllocatedObjectList;

    /// <summary>
    /// On a runtime pool this is the next recycle token to hand out; on an instance it is the token
    /// of its latest recycle request, which Free must match.
    /// </summary>
    protected uint  FreeID;
  	/// <summary>
  	/// Set only on instances, to the runtime pool that created them; null on the prefab and on the
  	/// runtime pool itself.
  	/// </summary>
  	protected ssObjectPool  Pool;
  	
  	/// <summary>
  	/// On a runtime pool, the prefab object it instantiates.
  	/// </summary>
  	protected GameObject Prefab;

  	protected 	ssObjectPool 	_RuntimePool;           //< 对象的运行时池
    protected	bool    		bPendingKill;           //< 标志：游戏对象是否真正入池
    protected 	bool    		bFree;                  //< 标志：表示游戏对象是否是空闲状态
    protected 	int     		_AllocatedCount;        //< 正在使用的对象的数量
    protected 	int     		CurrentSize;            //< 统计对象池中对象的数量
	
	public 	int				PreAllocSize = 15;		// 默认池子缓存个数
	
	/// <summary>
	/// Root shared by all pools; it is found again by name when the cached reference is no longer
	/// valid.
	/// </summary>
	private static ssWeakRef<GameObject> RootRef = new ssWeakRef<GameObject>(null);

	public ssObjectPool RuntimePool
	{
		get{
			// Instances answer with the pool that created them.
			if( Pool != null )
			{
				return	Pool;
			}
		
			if( !_RuntimePool )
			{	if( !Root )
				{
					Root = new GameObject( "ObjectPoolRoot" );
					Root.AddComponent<UIPanel>().widgetsAreStatic = true;
				}
				// 构造运行时池
				GameObject go = new GameObject( "Pool_" + gameObject.name );
				go.transform.parent = Root.transform;
				// Adding the component by the caller's type name gives the runtime pool the same
				// subclass, so its Reset and OnAlloc overrides apply.
				_RuntimePool = go.AddComponent( GetType().Name ) as ssObjectPool;
				
				_RuntimePool.InitRuntimePool( this );
				// Must follow InitRuntimePool, which sets Prefab.
				go.layer = _RuntimePool.Prefab.layer;
				
				// Initialize points _RuntimePool at the new pool itself, so its own RuntimePool
				// returns itself.
				_RuntimePool.Initialize();
			}
			return _RuntimePool;
		}
	}

   	
	///<summary>
	/// 带有坐标参数的分配接口，返回值为 BaseBehaviour。这个函数为这种需求而设计：
	/// 预设输入：预设了形象
	/// 逻辑输入：绑定于本函数调用的调用者赋予实例以逻辑思考和逻辑决策的能力（赋予可能的逻辑输入通过返回的逻辑实例计算的结果，由外部传给其他函数；也有可能来自外部输入——输入设备控制按钮和摇杆）
	/// 输出：执行逻辑输入产生的效果
	///</summary>
	public T AllocEx<T>( Vector3 locPosition,
							Quaternion locRot,
							Vector3 locScale,
							Transform parent = null )
		where T : BaseBehaviour
	{
		GameObject obj = Alloc();
		T retObj = null;
		if( obj != null )
		{
			retObj = obj.GetComponent<T>();
			if( retObj != null )
			{
				// Parent is set first so that the local position, rotation and scale are relative
				// to it.
				retObj.CachedTM.parent = parent;
				retObj.CachedTM.localPosition = locPosition;
				retObj.CachedTM.localRotation = locRot;
				retObj.CachedTM.localScale = locScale; 
				retObj.Init();
			}
			else
			{
				// On a type mismatch the object goes straight back to its pool and null is
				// returned.
				obj.GetComponent<ssObjectPool>().Recycle(); // 回收类型不匹配的物体（异常情况，可能资源给错了）
			}
		}
		return retObj;
	}
	
    /// <summary>
    /// 获得一个对象（如果自动增加开启）或则复用一个对象（如果池大小已经增长到预定开支）
    /// </summary>
    /// <returns></returns>
    public GameObject Alloc()
    {
    	GameObject obj = null;
		if( !Pool )
		{
			if( bInitialized == false )
			{
				// 还未初始化直接分配运行时池
				return RuntimePool.Alloc();
			}
			
	        if (AutoRecycle)
	        {
	            // These are the Objects not Free
	            if ((AllocatedObjectList.Count > 0) && (ObjectQueue.Count == 0))
	            {
	                // Eviction happens only once PreAllocSize objects exist. The pending flag is
	                // cleared so Recycle is not ignored, and Free queues the object for the
	                // dequeue below.
	                if (CurrentSize >= PreAllocSize)
	                {
	                    
	                    obj = AllocatedObjectList[0];
	                    AllocatedObjectList.RemoveAt(0);					// 把正在使用的对象队列里的对象弹出
	                    ssObjectPool pool = obj.GetComponent<ssObjectPool>();
	                    pool.bPendingKill = false;
	                  	pool.Recycle();                                     // 释放对象
	                }
	            }
	        }
	        
            if (ObjectQueue.Count > 0)
            {
                obj = ObjectQueue.Dequeue();										// 弹出一个空对象
                obj.GetComponent<ssObjectPool>().bFree  = false;					// 设置池化状态
                obj.SetActiveRecursively(true);
                
                _AllocatedCount++;
            }
            else
            {
                // Without AutoIncreaseSize, objects are created lazily up to PreAllocSize.
                // Example: with PreAllocSize 15, AutoRecycle off and nothing freed, calls 1–15
                // instantiate, and a 16th call finds no free object and creates none.
                if (AutoIncreaseSize || (CurrentSize < PreAllocSize))
                {
                    obj = Instantiate(Prefab) as GameObject;
                    ssObjectPool pool = obj.GetComponent<ssObjectPool>();
                    pool.bFree = false;
					// The clone's component links back to this pool, so its Recycle and Alloc
					// reach here.
					pool.Pool = this;
					
					CurrentSize++;
                    _AllocatedCount++;
                }              
           }
           
            if (AutoRecycle || collectAllocatedObj)
            {
                AllocatedObjectList.Add(obj);
            }
            // Subclass hook, run for reused and new objects alike.
            OnAlloc(obj);
        }
        else
        {
        	return RuntimePool.Alloc();
        }

        return obj;
    }

    /// <summary>
    /// 获得一个对象
    /// </summary>
    public GameObject Alloc( Vector3 pos, Quaternion rotate, float LifeTime = -1.0f )
    {
        GameObject obj = Alloc();
        if( obj == null )
        {
            return null;
        }
        // Reset runs on allocation as well as in Free, so even a fresh object starts clean.
        Reset(obj);
        obj.transform.position = pos;
        obj.transform.rotation = rotate;
		ParticleSystem[] allParticleSystems = obj.GetComponentsInChildren<ParticleSystem>();
		foreach(ParticleSystem p in allParticleSystems)
		{
			// Stop and Clear before Play restart reused effects from the beginning instead of
			// continuing old particles.
			p.Stop();
			p.Clear();
			p.Play();
		}
		
		// Example: a LifeTime of 3 returns the object about 3 seconds later unless it was recycled
		// earlier.
		if( LifeTime >= 0.0f )
		{
			ssObjectPool poolComp = obj.GetComponent<ssObjectPool>();
			if( poolComp )
			{ 
				poolComp.Recycle( LifeTime );
			}
		}
        return obj;
    }

    /// <summary>
    /// 通知所有池内运行时对象池的运行实例释放所有实例
    /// </summary>
    public void RecycleAllInstance()
    {
    	if( RuntimePool && RuntimePool.AllocatedObjectList != null )
		{
			// Copied to an array because each Recycle removes the object from AllocatedObjectList
			// through Free. Nothing happens unless that list exists, which needs AutoRecycle or
			// CollectAllocatedObj.
			GameObject[] allGOs = RuntimePool.AllocatedObjectList.ToArray();
			foreach( GameObject go in allGOs )
			{
				// 有可能重复回收，这里排除掉
				if( go && go.GetComponent<ssObjectPool>() )
				{
					go.GetComponent<ssObjectPool>().Recycle();
				}
			}
		}
    }
    
    protected virtual void OnAlloc(GameObject go) { }
    
    /// <summary>
    /// 游戏对象回收方法：
    /// 1. BaseBehavior 基类的 Reset 方法将自动调用此方法
    /// 2. 每类对象都需要编写被调用的方法
    /// </summary>
    public virtual void Recycle( float delayTime = -1.0f, bool bForceRecycle=false )
    {
    	// Only instances act; on the prefab or the runtime pool, Pool is null and the call does
    	// nothing.
    	if( Pool )
    	{
			// A pending request blocks new ones unless forced. A forced call takes a new token,
			// which supersedes a delayed Free still waiting.
			if( bPendingKill == false || bForceRecycle == true )
			{
				if( bFree )
				{
					// 自动对象重复 Free 的防御
					return;
				}
				    
				bPendingKill = true;            // 使一个对象的死亡请求将被挂起
				// Example: Recycle(2) takes token 7 and waits, then a forced Recycle() takes token
				// 8 and frees at once. When the coroutine later calls Free with 7, the object is
				// no longer pending and its FreeID is 8, so nothing happens.
				uint id = Pool.FreeID++;

				if( delayTime < 0.0f )
				{
					FreeID = id;
					// 本来想在这里检查是否活着，但是发现activeline不可靠，谨慎使用
					Pool.Free(gameObject, id);
				}
				else
				{
					FreeID = id;
					// Started on the runtime pool rather than the instance, so the coroutine does
					// not run on the instance's own GameObject.
					Pool.StartCoroutine( Pool.FreeCoroutine( gameObject, delayTime, id ) );
				}
			} 
		}
    }
    
    // 为了UI检查当前池中资源的数量
    public int GetCurrentObjectCountInPool()
    {
    	if( AutoIncreaseSize == true )
    		return PreAllocSize;

        // Example: PreAllocSize 15, CurrentSize 10 and 3 queued objects give max(5, 3) = 5.
        return Mathf.Max( PreAllocSize - CurrentSize, ObjectQueue.Count );
    }

    protected IEnumerator FreeCoroutine(GameObject obj, float delayTime, uint freeID)
    {
		if( !Pool )
		{
			yield return new WaitForSeconds(delayTime);
			Free(obj, freeID);
		}
    }
	
	/// <summary>
	/// 游戏对象销毁方法
	///  这里其实并不是销毁，只是放回到Pool里
	/// </summary>
    protected void Free(GameObject obj, uint freeID)
    {
    	try
    	{
		    if( !Pool )
		    {
		        ssObjectPool poolComp   = obj.GetComponent<ssObjectPool>();

				// Stale calls are dropped: the object must still be waiting to be freed and must
				// carry the token this call was given.
				if (poolComp.PendingKill && poolComp.FreeID == freeID)
				{
				    Reset(obj);
				    obj.SetActiveRecursively(false);
					// Freed objects sit under the runtime pool object until they are allocated
					// again.
					obj.transform.parent = gameObject.transform;
					poolComp.bPendingKill = false;
					poolComp.bFree = true;
				  	ObjectQueue.Enqueue(obj);
					
				    if (AutoRecycle || collectAllocatedObj)
				    {
				        AllocatedObjectList.Remove(obj);
				    }
				    
				    if( bInitialized )
						_AllocatedCount--;
				}
			}
		}
		catch( System.Exception e )
		{
			// Errors during clean-up are logged with the pool and object names rather than thrown
			// to the caller.
			string objName = ( obj ? obj.name : "Null" );
			string info = "free:" + name + "," + objName + "\n";
			ssLogger.LogErrorFinalDistribution( info + e );
		}
    }

    /// <summary>
    /// 调用此方法前Release方法必须已经被调用(pool 设置为非 Free 状态)
    /// </summary>
    protected virtual void Reset(GameObject obj)
    {
        // Default clean-up. Overrides that do not call base skip PoolReset.
        BaseBehaviour baseBhv = obj.GetComponent<BaseBehaviour>();
        if( baseBhv != null )
        {
            baseBhv.PoolReset();
        }
    }
    
    /// <summary>
    /// 池初始化的最后期限
    /// </summary>
	private void Start()
	{	
		if( !Pool && !Root )
		{
			// 最后期限了
		}
	}

    /// <summary>
    /// 强制清除
    /// </summary>
	public void ForceClear()
	{
		// Only queued, free objects are destroyed; objects still in use are left alone.
		foreach( GameObject go in ObjectQueue )
		{
			NGUITools.Destroy( go );
		}
		
		ObjectQueue.Clear();
		
		// Once this runtime pool object is destroyed, the next RuntimePool access builds a new
		// one.
		if( _RuntimePool )
		{
			_RuntimePool.Prefab = null;
			NGUITools.Destroy( _RuntimePool.gameObject );
		}
	}

//====================如果有继承就需要实现的函数==========
	/// <summary>
	/// 构造运行时对象池的准备工作
	/// </summary>
	protected virtual void InitRuntimePool( ssObjectPool templatePool )
	{
		// Copies settings from the prefab's component. Prefab becomes the prefab object itself,
		// which Alloc instantiates.
		PreAllocSize = templatePool.PreAllocSize;
		AutoIncreaseSize = templatePool.AutoIncreaseSize;
		AutoRecycle = templatePool.AutoRecycle;
		bInitialized = false;
		Prefab = templatePool.gameObject;
	}
	
	/// <summary>
	/// 直接调用 Alloc 的时候有可能池还没有完成初始化，这个函数用于 RuntimePool 的构造
	/// （必须被调用完成才可以继续其他执行，否则使用）
	/// 完成时 bInitialized 被设置为 true
	/// </summary>
	protected void Initialize()
	{
		// Skipped for instances and for an already initialized pool. The queue starts empty and
		// nothing is preallocated here.
		if( bInitialized == false && Pool == null )
		{
			ObjectQueue = new Queue<GameObject>();
			
			if( AutoRecycle || collectAllocatedObj )
			{
				AllocatedObjectList = new List<GameObject>();
			}

			_RuntimePool = this;
			bInitialized = true;
		}
	}

    /// <summary>
    /// 是否处于挂起的死亡（ = false 时正常， = true 时对象已经被 Free
    /// </summary>
    public bool PendingKill
    {
        get { return bPendingKill; }
    }
    
    /// <summary>
    /// 预制资源实例
    /// PrefabObj property 本身是对 Prefab 属性的 Set 和 Get
    /// </summary>
   	public GameObject PrefabObj
   	{
   		get
   		{
	    	// On an instance this reports the runtime pool's prefab; on the prefab it falls back
	    	// to its own object.
	    	if( Pool )
	    	{
	    		return Pool.Prefab;
	    	}
	    	
	    	if( Prefab == null )
	    	{
	    		Prefab = this.gameObject;
	    	}
	    	
   			return Prefab;
   		}
   	}
   	
   	/// <summary>
   	/// 正在使用的对象池里资源的多少
   	/// </summary>
   	public int AllocatedCount
   	{
   		get{ return _AllocatedCount; }
   	}

	public bool CollectAllocatedObj { 
		get { return collectAllocatedObj; }
		set {
			collectAllocatedObj = value;
			// Turning it on creates the list, so that Alloc and Free can track the objects in use.
			if( value && AllocatedObjectList == null ){
				AllocatedObjectList = new List<GameObject>();
			}
		}
	}

	public static GameObject Root
	{
		get
		{
			if( !RootRef.IsValid )
			{
				RootRef.Target = GameObject.Find( "ObjectPoolRoot" );
			}
			
			return RootRef.Target;
		}
		private set
		{
			RootRef.Target = value;
		}
	}
}
