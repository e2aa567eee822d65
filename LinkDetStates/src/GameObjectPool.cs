/*
 * Keeps a queue of plain, inactive GameObjects for reuse. Instance reaches the pool held by
 * ssGameWorld and calls Init on every access. Allocate pops a queued object or creates new ones,
 * and Del strips an object's children and queues it again. ForceClear destroys everything queued
 * and clears the initialized flag, so the next Init preallocates again. GameObjectCount mirrors
 * the queue length.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameObjectPool : MonoBehaviour
{ 
	protected bool					bInitialized = false;
	protected Queue<GameObject> 	ObjectQueue;
	
	public  int						PreAllocSize = 20;
	public  int						AutoIncreaseSize = 5;
	
	public static GameObjectPool Instance
	{
		get
		{
			// Init does work only on first use or after ForceClear, so calling it on every access
			// is cheap.
			ssGameWorld.Instance.GameObjPool.Init ();
			return ssGameWorld.Instance.GameObjPool;
		}
	}
	
	public int	GameObjectCount = 0;
	
	/// <summary>
	/// 初始化对象池
	/// </summary>
	public void Init()
	{
		if( !bInitialized )
		{
			ObjectQueue = new Queue<GameObject>();
			_allocGameObject( PreAllocSize );
			bInitialized = true;
		}
	}
	
	public void ForceClear()
	{
		foreach( GameObject go in ObjectQueue )
		{
			NGUITools.Destroy( go );
		}
		
		ObjectQueue.Clear();
		GameObjectCount = 0;
		bInitialized = false;
	}
	
	void _allocGameObject( int Count )
	{
		GameObject obj = null;
		for( int i = 0; i < Count; i++ )
		{
			obj = new GameObject();
			obj.SetActiveRecursively( false );
			ObjectQueue.Enqueue( obj );
		}
		GameObjectCount += Count;
	}
	
	public GameObject Allocate( string ObjName = "" )
	{
		GameObject obj = null;
		
		if( GameObjectCount > 0 )
		{
			GameObjectCount--;
			obj = ObjectQueue.Dequeue();
			obj.SetActiveRecursively(true);
			obj.name = ObjName;
		}
		else
		{
			// Example: with AutoIncreaseSize 5 and an empty queue, four inactive objects are
			// queued and a fifth is created and returned, so the pool grows by five.
			_allocGameObject( AutoIncreaseSize - 1 );
			obj = new GameObject( ObjName );
		}
		return obj;
	}
	
	public void Del (ref GameObject obj)
	{
		if ( obj )
		{
			// 放入对象池的时候销毁前检测，防止重复释放
			if( ObjectQueue.Contains( obj ) ) return;
			
            // roll back parent linker.
            obj.transform.parent = null;

            // recycle object's child
            int TotalChild = obj.transform.childCount;
            // A pooled child recycled with no delay is normally reparented under its runtime pool,
            // and other children are detached, so child 0 changes on each pass until none remain.
            while (obj.transform.childCount != 0)
            {
                Transform ChildTM = obj.transform.GetChild(0);
                ssObjectPool Pool = ChildTM.GetComponent<ssObjectPool>();
                if (Pool != null)
                {
                    Pool.Recycle( -1f, true );
                }
                else
                {
                    ChildTM.parent = null;
                }
            }

			// 使用 SetActiveRecursively 直接关闭，然后分配给对象池，节省开销
			obj.SetActiveRecursively( false );
			ObjectQueue.Enqueue( obj );
			obj = null;
			GameObjectCount++;
		}
	}
}
