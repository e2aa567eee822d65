/*
 * Downloads resources one at a time through a queue of WWWRequestHandle objects and caches each
 * result by URL with a reference count. RequestWWW appends a handle. Update, which must be called
 * repeatedly, either starts the front request or polls it; on success it stores the finished WWW
 * in fetchedWWWMap and then calls completeCallback. The first Retain call for a URL turns that WWW
 * into a typed FetchedResourceRef, disposes the WWW and moves the URL into fetchedResourceMap.
 * Release decrements the count and drops the object at zero. WWWRequestHandle forwards every call
 * to the shared singleton.
 */
using System.Collections.Generic;
using SSRes;

/// <summary>
/// Token returned to the caller for one queued download; Update and Abort identify it by reference.
/// </summary>
public class WWWRequestHandle
{
	public string url;
	public ResManagerEventDelegate completeCallback;
	public ResManagerEventDelegate errorCallback;
	
	/// <summary>
	/// Set by Update when the download finishes or when the URL was already cached.
	/// </summary>
	public bool IsDone = false;
	/// <summary>
	/// Set to "url exists" for a rejected duplicate, or to the WWW error text when a download
	/// fails.
	/// </summary>
	public string error = null;
	
	/// <summary>
	/// Negative means a plain WWW download; zero or more makes Update use LoadFromCacheOrDownload
	/// with this version.
	/// </summary>
	public int version;
	public UnityEngine.ThreadPriority priority = UnityEngine.ThreadPriority.Normal;
	
	// parameters when Request
	public object[] paramArray;
	
	public void Abort()
	{
		ResourceManager.Instance.Abort(this);
	}
	
	/// <summary>
	/// Each Retain call adds one reference to the URL's shared entry and should be matched by one
	/// Release.
	/// </summary>
	public byte[] RetainAsBytes()
	{
		return ResourceManager.Instance.RetainAsBytes(url);
	}
	
	public UnityEngine.AssetBundle RetainAsAssetBundle()
	{
		return ResourceManager.Instance.RetainAsAssetBundle(url);
	}
	
	public string RetainAsText()
	{
		return ResourceManager.Instance.RetainAsText(url);
	}
	
	public UnityEngine.Texture2D RetainAsTexture()
	{
		return ResourceManager.Instance.RetainAsTexture(url);
	}
	
	public UnityEngine.AudioClip RetainAsAudioClip(bool threeD, bool streaming)
	{
		return ResourceManager.Instance.RetainAsAudioClip(url, threeD, streaming);
	}
	
	/// <summary>
	/// 0 while queued, the live WWW progress while downloading, and 1 otherwise, including after a
	/// failure or an abort.
	/// </summary>
	public float Progress
	{
		get
		{
			return ResourceManager.Instance.QueryProgress(this);
		}
	}
	
	/// <summary>
	/// Works by URL, not by handle, so every handle for the same URL decrements the same count.
	/// </summary>
	public void Release()
	{
		ResourceManager.Instance.Release(url);
	}
};

public class ResourceManager
{
	public enum EType
	{
		bytes,
		assetbundle,
		audioclip,
		text,
		texture,
	};

	/// <summary>
	/// Holds one downloaded object; only the field that matches type is filled by SetObj and
	/// cleared by Release.
	/// </summary>
	private class FetchedResourceRef
	{
		public ResourceManager.EType type;
		
		public byte[] bytes = null;
		public UnityEngine.AssetBundle assetBundle = null;
		public UnityEngine.AudioClip audioClip = null;
		public string text = null;
		public UnityEngine.Texture2D texture = null;

		private int refCount = 0;
		
		public object GetObj()
		{
			switch(type)
			{
				case ResourceManager.EType.bytes:
					return bytes;

				case ResourceManager.EType.assetbundle:
					return assetBundle;

				case ResourceManager.EType.audioclip:
					return audioClip;

				case ResourceManager.EType.text:
					return text;

				case ResourceManager.EType.texture:
					return texture;

				// Reached only for a type value outside the named members, which falls back to raw
				// bytes.
				default:
					return bytes;
			}
		}
		
		public void SetObj(UnityEngine.WWW www, bool threeD, bool streaming)
		{
			switch(type)
			{
				case ResourceManager.EType.bytes:
					bytes = www.bytes;
					break;
					
				case ResourceManager.EType.assetbundle:
					assetBundle = www.assetBundle;
					break;
					
				case ResourceManager.EType.audioclip:
					// threeD and streaming matter only for audio clips; every other type ignores
					// them.
					audioClip = www.GetAudioClip(threeD, streaming);
					break;
					
				case ResourceManager.EType.text:
					text = www.text;
					break;
					
				case ResourceManager.EType.texture:
					texture = www.texture;
					break;
					
				default:
					bytes = www.bytes;
					break;
			}
		}
		
		public int AddRef()
		{
			refCount ++;
			return refCount;
		}
		
		/// <summary>
		/// Every call at or below zero clears the object again, so extra Release calls cannot bring
		/// it back.
		/// </summary>
		public int Release()
		{
			refCount --;

			if(refCount <= 0)
			{
				switch(type)
				{
					case ResourceManager.EType.bytes:
						bytes = null;
						break;
						
					case ResourceManager.EType.assetbundle:
						if(assetBundle != null)
						{
							// Unload(true) also destroys the objects already loaded from the
							// bundle, not just the bundle data.
							assetBundle.Unload(true);
						}
						assetBundle = null;
						break;
						
					case ResourceManager.EType.audioclip:
						audioClip = null;
						break;
						
					case ResourceManager.EType.text:
						text = null;
						break;
						
					case ResourceManager.EType.texture:
						texture = null;
						break;
						
					default:
						bytes = null;
						break;
				}
			}

			return refCount;
		}

        /// <summary>
        /// 用于调试，不要在其他地方使用
        /// </summary>
        /// <returns></returns>
        public int DebugGetRefCount()
        {
            return refCount;
        }
	};
	
	private static ResourceManager sInstance = null;
	
	/// <summary>
	/// URLs retained at least once; RetainInternal moves a URL here from fetchedWWWMap on its first
	/// Retain.
	/// </summary>
	private Dictionary<string, FetchedResourceRef> fetchedResourceMap = new Dictionary<string, FetchedResourceRef>();
    /// <summary>
    /// Finished downloads not yet retained; each WWW here stays undisposed until a Retain converts
    /// it.
    /// </summary>
    private Dictionary<string, UnityEngine.WWW> fetchedWWWMap = new Dictionary<string, UnityEngine.WWW>();
	/// <summary>
	/// Pending requests in order; while a download runs its handle stays at index 0, which is why
	/// Abort and Update remove it with RemoveAt(0).
	/// </summary>
	private List<WWWRequestHandle> fetchingQueue = new List<WWWRequestHandle>();
	/// <summary>
	/// workingRequest and workingWWW are set and cleared together, so one is non-null exactly when
	/// the other is.
	/// </summary>
	private WWWRequestHandle workingRequest = null;
	private UnityEngine.WWW workingWWW = null;
	
	
	Dictionary<string, int> urlCounts = new Dictionary<string, int>();
	
	public ResourceManager ()
	{
	}
	
	/// <summary>
	/// Created lazily on first access.
	/// </summary>
	public static ResourceManager Instance
	{
		get
		{
			if(sInstance == null)
			{
				sInstance = new ResourceManager();
			}
			
			return sInstance;
		}
	}
	
	/// <summary>
	/// Reads a header giving the record count and per-record size, then loads that many T records
	/// from the buffer.
	/// </summary>
	public static T[] GetTDRData<T>(byte[] rawBytes) where T:tsf4g_csharp_interface, new()
	{
		tsf4g_tdr_csharp.TdrReadBuf _stream = new tsf4g_tdr_csharp.TdrReadBuf(ref rawBytes, rawBytes.Length);
        _stream.disableEndian();
        SSLoad.TResHeadAll _header = new SSLoad.TResHeadAll();
        _header.load(ref _stream);
		int _count = _header.mHead.iCount;
        T[] dataArray = new T[_count];
        

		byte _tmp = 0;
		for (int i = 0; i < _count; i++)
		{
			int _sizeBefore = _stream.getUsedSize();
			dataArray[i] = new T();
			dataArray[i].load(ref _stream, 0);
			// Each record takes iUint bytes in the file, and whatever load did not consume is
			// skipped. With iUint 64 and a record that read 60 bytes, 4 bytes are skipped; if load
			// read more than iUint, the result is negative and nothing is skipped.
			int _garbageBytes = _header.mHead.iUint - (_stream.getUsedSize() - _sizeBefore);
			for (int _j = 0; _j < _garbageBytes; _j++)
			{
				_stream.readUInt8(ref _tmp);
			}
		}

        return dataArray;

	}

    public static string GetTDRDataPath(string fileName)
    {
        // For example, "Item" becomes the streaming assets path followed by "/Item.bytes".
        return string.Format("{0}/{1}.{2}", UnityEngine.Application.streamingAssetsPath, fileName, "bytes");
    }

    // 取消指定回调函数注册的下载请求
	public void CancelRequest(ResManagerEventDelegate completeCallback)
	{
		int _i=0; // tricks, can't use for(i=0..) here, since "i" maybe changed in loops.
		while(_i < fetchingQueue.Count)
		{
			if(fetchingQueue[_i].completeCallback == completeCallback)
			{
				// Abort removes the handle from the list, so the next handle moves into slot _i
				// and is checked without advancing.
				fetchingQueue[_i].Abort();
			}
			else
			{
				_i++;
			}
		}
	}
	
	/************************公共接口****************************/
	public WWWRequestHandle RequestWWW(string url, ResManagerEventDelegate completeCallback, ResManagerEventDelegate errorCallback, UnityEngine.ThreadPriority priority=UnityEngine.ThreadPriority.Normal, int version=-1, params object[] requestParamArray)
	{
		if(url == null)
		{
			ssLogger.LogErrorFinalDistribution("ResourceManager::RequestWWW() url is null");
			return null;
		}
		
		WWWRequestHandle _handle = new WWWRequestHandle();
		// Only queued URLs, including the one downloading at the front, count as duplicates; an
		// already cached URL is accepted and completes at once in Update.
		if(!IsUrlInQueue(url))
		{
			_handle.version = version;
			_handle.url = url;
			_handle.completeCallback = completeCallback;
			_handle.errorCallback = errorCallback;
			_handle.priority = priority;
			_handle.paramArray = requestParamArray;
			fetchingQueue.Add(_handle);
			return _handle;
		}
		else
		{
			// The caller gets null; the temporary handle carrying the error is seen only by
			// errorCallback.
			_handle.error = "url exists";
			if(errorCallback != null)
			{
				errorCallback(_handle);
			}
		    return null;
		}
	}
	
	public bool IsUrlInQueue(string url)
	{
		foreach(WWWRequestHandle _handle in fetchingQueue)
		{
			if(_handle.url == url)
			{
				return true;
			}
		}
		return false;
	}
	
	/**************************给WWWRequestHandle调用的**************************/
	public void Abort(WWWRequestHandle handle)
	{
		if(handle == null) return;
		
		if(workingRequest == handle) // 中断当前请求
		{
			// Disposing stops the download; because the handle leaves the queue here, Update never
			// reports it and no callback fires.
			workingWWW.Dispose();
			workingWWW = null;
			workingRequest = null;
			fetchingQueue.RemoveAt(0);
		}
		else // 中断非当前请求，这样handle的complete/error就不回调了。
		{
			handle.completeCallback = null;
			handle.errorCallback = null;
			fetchingQueue.Remove(handle);
		}
	}
	
	public float QueryProgress(WWWRequestHandle handle)
	{
		if(handle == null)
		{
			return 0;
		}
		// workingWWW is non-null here because it is set together with workingRequest.
		if(workingRequest == handle)
		{
			return workingWWW.progress;
		}
		if(fetchingQueue.Contains(handle))
		{
			return 0;
		}
		return 1;
	}
	
	/**********************************retain resource*********************/
	private FetchedResourceRef RetainInternal(string url, EType type, bool threeD, bool streaming)
	{
		// Returns null when the URL has been neither retained nor downloaded. The type given on
		// the first Retain fixes which field is filled, so a later RetainAsText on a URL first
		// retained as bytes gets an entry whose text is null.
		FetchedResourceRef refData = FindFetchedRes(url);
		UnityEngine.WWW fetchedWWW = FindFetchedWWW(url);
		if(refData == null && fetchedWWW == null) // 尚未下载成功
		{
			return null;
		}
		
		if(refData != null)
		{
			refData.AddRef();
		}
		else
		{
			refData = new FetchedResourceRef();
			refData.type = type;
			refData.SetObj(fetchedWWW, threeD, streaming);
			
			refData.AddRef();
			
			fetchedResourceMap[url] = refData;
			// From here on the object is reachable only through fetchedResourceMap; the WWW is
			// gone.
			fetchedWWW.Dispose();
			fetchedWWWMap.Remove(url);
		}

		return refData;
	}
	
	public byte[] RetainAsBytes(string url)
	{
		return RetainInternal(url, EType.bytes, false, false).bytes;
	}
	
	public UnityEngine.AssetBundle RetainAsAssetBundle(string url)
	{
		return RetainInternal(url, EType.assetbundle, false, false).assetBundle;
	}
	
	public UnityEngine.AudioClip RetainAsAudioClip(string url, bool threeD, bool streaming)
	{
		return RetainInternal(url, EType.audioclip, threeD, streaming).audioClip;
	}
	
	public string RetainAsText(string url)
	{
		return RetainInternal(url, EType.text, false, false).text;
	}
	
	public UnityEngine.Texture2D RetainAsTexture(string url)
	{
		return RetainInternal(url, EType.texture, false, false).texture;
	}
	
	/*****************************release resource******************/
	public void Release(string url)
	{
		// URLs that were downloaded but never retained are not in this map, so their WWW stays in
		// fetchedWWWMap.
		FetchedResourceRef refData = FindFetchedRes(url);
		if(refData == null)
		{
			return;
		}
		
		int _refCount = refData.Release();
		if(_refCount <= 0)
		{
			fetchedResourceMap.Remove(url);
		}
	}
	
	public void ReleaseResOf(EType resType)
	{
		// Keys are collected first because Release can remove entries, which would break an
		// enumeration of the live map; each URL is released once, so only entries at a count of
		// one are freed.
		List<string> urls = new List<string>();
		foreach(string url in fetchedResourceMap.Keys)
		{
			if(fetchedResourceMap[url].type == resType)
			{
				urls.Add(url);
			}
		}
		
		foreach(string url in urls)
		{
			Release(url);
		}
	}
	
	/**************************************find resource************************/
	private FetchedResourceRef FindFetchedRes(string url)
	{
		if(url == null)
		{
			return null;
		}
		
		return fetchedResourceMap.ContainsKey(url)?fetchedResourceMap[url]:null;
	}
	
	private UnityEngine.WWW FindFetchedWWW(string url)
	{
		if(url == null)
		{
			return null;
		}
		
        return fetchedWWWMap.ContainsKey(url) ? fetchedWWWMap[url] : null;
	}
	
	/*********************主循环*************************************/
	public void Update()
	{
		// Only one download runs at a time, and an idle call handles at most one queued request.
		if(workingRequest == null)
		{
			if(fetchingQueue.Count > 0)
			{
				WWWRequestHandle _request = fetchingQueue[0];
				if(HasResource(_request.url))// 如果已经在本地了，就不会启动下载，而是直接回调。
				{
					fetchingQueue.RemoveAt(0);
					
					_request.IsDone = true;
					if(_request.completeCallback != null)
					{
						_request.completeCallback(_request);
					}
				}
				else // 没在本地，启动下载
				{
					workingRequest = _request;
					
					if(workingRequest.version < 0)
					{
						workingWWW = new UnityEngine.WWW(workingRequest.url);
					}
					else
					{
						workingWWW = UnityEngine.WWW.LoadFromCacheOrDownload(workingRequest.url, workingRequest.version);
					}
					
					workingWWW.threadPriority = workingRequest.priority;
				}
			}
		}
		else 
		{
			if(workingWWW.error != null)
			{
				// The cancellation is recognised by this substring; no callback fires, but the
				// handle's Release drops one reference if the URL is retained.
				if(workingWWW.error.Contains("WWW request was cancelled"))//工作过程中被取消掉了，就不回调了。
				{
					workingRequest.Release();
					
					workingWWW.Dispose();
					workingWWW = null;
					workingRequest = null;
					fetchingQueue.RemoveAt(0);
				}
				else
				{
					// State is cleared and the queue popped before the callback, so the callback
					// can queue or abort requests without meeting this one as the working request.
					WWWRequestHandle _temp = workingRequest;
					_temp.error = workingWWW.error;
						
					workingWWW.Dispose();
					workingWWW = null;
					workingRequest = null;
					fetchingQueue.RemoveAt(0);
						
					// 出错也回调了。
					if(_temp.errorCallback != null)
					{
						_temp.errorCallback(_temp);
					}
					else
					{
						// Without an error callback, the handle releases its URL itself.
						_temp.Release();
					}
				}
			}
			else if(workingWWW.isDone)
			{
				workingRequest.IsDone = true;
				// Only URLs beginning with "http" are counted, passing the URL length and the
				// downloaded byte size.
				if (workingRequest.url != null && workingRequest.url.StartsWith("http"))
				{
					Network.Instance.AddNetworkStatistic(workingRequest.url.Length,workingWWW.size);
				}

				// The WWW is kept rather than disposed; the first Retain for this URL converts and
				// disposes it.
				fetchedWWWMap[workingRequest.url] = workingWWW;
				workingWWW = null;
				WWWRequestHandle _temp = workingRequest;
				workingRequest = null;
				fetchingQueue.RemoveAt(0);
				if(_temp.completeCallback != null)
				{
					_temp.completeCallback(_temp);
				}
			}
		}
	}
	
	/// <summary>
	/// True when the URL is either retained or downloaded but not yet retained.
	/// </summary>
	public bool HasResource(string url)
	{
		FetchedResourceRef refData = FindFetchedRes(url);
		UnityEngine.WWW fetchedWWW = FindFetchedWWW(url);
		if(refData == null && fetchedWWW == null) // 尚未下载成功
		{
			return false;
		}	
		return true;
	}
}
