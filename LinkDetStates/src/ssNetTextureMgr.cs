/*
 * Downloads, decodes and caches portrait images fetched by URL, and serves them to UI textures,
 * callbacks or callers that poll. Each request path first normalizes the URL with convertURL. It
 * then checks the failed list, the in-flight list and the in-memory cache, then a file under Pic
 * named by getTempFileName whose age limit depends on the network type. Only after that does it
 * start a request through ResourceManager. Completion handlers decode the bytes with
 * RetainTexture, write them back to disk, store them in mNetTextures and deliver them to
 * UITextures registered by player id or to stored callbacks.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

public class ssNetTextureMgr
{
    /// <summary>
    /// Maps a player id to its converted portrait URL; GetIDByURL reverses this and GetTextureByID
    /// follows it into mNetTextures.
    /// </summary>
    protected Dictionary<UInt32,string> mPlayerURLs = new Dictionary<UInt32,string>();
    /// <summary>
    /// Decoded textures keyed by converted URL; once a key is present the URL counts as done, even
    /// when decoding produced null.
    /// </summary>
    protected Dictionary<string, Texture2D> mNetTextures = new Dictionary<string, Texture2D>();
    /// <summary>
    /// URLs with a download in flight; entries are added before RequestWWW and removed by the
    /// success handlers, and the request methods return early while a URL is listed.
    /// </summary>
    protected List<string>requesting = new List<string>();
	/// <summary>
	/// URLs whose download failed; every request method returns early for them, and nothing in this
	/// class removes entries, not even ReleaseAllTextures.
	/// </summary>
	protected List<string>failedUrls = new List<string>();
    /// <summary>
    /// UITextures waiting for a download, keyed by player id; because the comparer never reports
    /// equality, one id can appear many times and key lookups never find an entry, so the handlers
    /// scan Keys by index.
    /// </summary>
    private SortedList<UInt32,UITexture>m_RefTextures = new SortedList<UInt32, UITexture>(new comparer<UInt32>());
    /// <summary>
    /// Callbacks waiting for a download; GetPortraitByUrl and DownloadByUrl key them by cache file
    /// name, while GetPortraitTextureByID and IeodDownloadByID key them by URL.
    /// </summary>
    protected Dictionary<string, OnFinishDownloadTexture> mTextureCallbacks = new Dictionary<string, OnFinishDownloadTexture>();
	private const string WeChatUrlBase = "http://wx.qlogo.cn/mmopen";
    private const string LanmezaUrlBase = "http://share.api.lanmeza.com/";
    /// <summary>
    /// Capture group 1 is the object_id value, which getTempFileName uses directly as the cache
    /// file name.
    /// </summary>
    private const string LanmezaUrlRegex = @"http://share\.api\.lanmeza\.com/[0-9]{0,5}/photo_download\?object_id=([0-9a-f-]{2,128})";

    /// <summary>
    /// Always returns 1, so SortedList never sees two keys as equal, and assigning through its
    /// indexer inserts a new entry instead of replacing one.
    /// </summary>
    class comparer<K> :IComparer<K>
    {
        public int Compare (K x,K y)
        {
            return 1;
        }
    }

    public static ssNetTextureMgr Instance
    {
        get
        {
            // Returns the manager held by ssGame, not an instance stored in this class.
            return ssGame.NetTextureMgr;
        }
    }
	
	/// <summary>
	/// Linear scan that returns the first id whose stored URL equals url, or 0 when none does; when
	/// several ids share one URL, only one of them is returned.
	/// </summary>
	public UInt32 GetIDByURL(string url )
	{
        foreach( KeyValuePair<UInt32,string> pair in mPlayerURLs )
        {
            if( pair.Value.CompareTo(url)==0)
                return pair.Key;

        }

		return 0;

	}

    
	/// <summary>
	/// Toggles enabled off and on to make the widget redraw now, then repeats after one second if
	/// the UITexture has not been destroyed in the meantime.
	/// </summary>
	private static IEnumerator ShowTextureCo(UITexture tex)
    {
        tex.enabled = false;
        tex.enabled = true;
        yield return new WaitForSeconds(1.0f);
        if (tex!=null) 
        {
            tex.enabled = false;
            tex.enabled = true;
        }
    }
    /// <summary>
    /// In game mode the delayed second refresh runs as a coroutine on ssGame; otherwise only the
    /// immediate toggle is done.
    /// </summary>
    public static void ShowTexture(UITexture tex) 
    {
        if (ssGame.Instance.InGameMode) 
        {
            ssGame.Instance.StartCoroutine(ShowTextureCo(tex));
        }
        else 
        {
            tex.enabled = false;
            tex.enabled = true;
        }
    }
    bool _bRejectPortraitShow = false;
    bool _bCheckPortraitShowDevice = false;
    /// <summary>
    /// Computed once: reads the comma-separated ShieldPortraitList entry from Localization and
    /// rejects portraits if the device model contains any entry, compared case-insensitively; an
    /// empty entry, for example from a trailing comma, matches every model.
    /// </summary>
    bool bRejectPortraitShow 
    {
        get
        {
            if (!_bCheckPortraitShowDevice) 
            {
                string device = Localization.instance.Get("ShieldPortraitList");
                string[] aDevices = device.Split(',');
                for (int i=0,endi=aDevices.Length;i<endi;++i) 
                {
                    if(SystemInfo.deviceModel.ToLower().Contains(aDevices[i].ToLower())) 
                    {
                        _bRejectPortraitShow = true;
                        break;
                    }
                }
                _bCheckPortraitShowDevice = true;
            }
            return _bRejectPortraitShow;
        }
    }

    /// <summary>
    /// Polling variant: returns a texture from memory or the disk cache right away, otherwise
    /// starts a download and returns null; the caller picks up the result later through
    /// GetTextureByID or the indexer once DownloadComplete has stored it.
    /// </summary>
    public Texture2D GetPortrait(string url, UInt32 id)
    {
        if (bRejectPortraitShow)
            return null;

        if( string.IsNullOrEmpty(url) )
            return null;

        if (!url.StartsWith("http"))
            return null;

        url = convertURL(url);

		if (failedUrls.Contains(url))
			return null;

        if (requesting.Contains(url))
            return null;

        string LocalFile = getTempFileName(url);
        if (mNetTextures.ContainsKey(url))
		{
           return mNetTextures[url];
		}
        byte[] data = null;
        // Disk cache freshness: off LAN a file written less than 5 days ago is reused, while on
        // LAN only a recent file is, so LAN connections refresh portraits more often.
        if( Application.internetReachability !=  NetworkReachability.ReachableViaLocalAreaNetwork )
        {
            if( Utility.GetFileWriteAge( "Pic", LocalFile ).Days < 5 )
                data = Utility.ReadFile( "Pic", LocalFile ); 
        }
        else
        {
            if( Utility.GetFileWriteAge( "Pic", LocalFile ).Hours < 1 )	// 1小时之内的可以用
                data = Utility.ReadFile( "Pic", LocalFile );
        }
        
        if (data != null)
        {
            Texture2D tex2 = RetainTexture(ref data);
            if (id > 0)
            {
                mPlayerURLs[id] = url;
            }

			mNetTextures[ url ] = tex2;

            return tex2;
        }
        else
        {

            if (id > 0)
            {
                mPlayerURLs[id] = url;
            }
            // Marking the URL as requesting before RequestWWW blocks duplicate downloads until
            // DownloadComplete removes it.
            requesting.Add(url);
            ResourceManager.Instance.RequestWWW(url, DownloadComplete, DownloadByIDError, ThreadPriority.Normal, -1);
        }
        return null;
    }

    // 异步获取头像图片用OnFinishDownloadTexture

    private void DownloadComplete(WWWRequestHandle response)
    {
        // Removed first so the URL can be requested again after this handler runs, even when the
        // texture is already cached.
        requesting.Remove(response.url);
        // we might have already a texture in the cache, if so do nothing here
        if (!mNetTextures.ContainsKey(response.url))
        {
            byte[] data = response.RetainAsBytes();
            Texture2D tex2 = RetainTexture(ref data);

            string LocalFile = response.url;

            // 下载完成后保存在Pic目录
            LocalFile = convertURL(LocalFile);
            // getTempFileName drops the WeChat size segment, so this name matches the one
            // GetPortrait read, whichever size convertURL picks here.
            string localFileName = getTempFileName(LocalFile);
            Utility.SaveFile("/Pic", localFileName, data);

            //Add new texture
            mNetTextures[response.url] = tex2;
           

            // Only UITextures registered under the id found for this URL get the new texture;
            // entries under other ids stay for their own downloads.
            uint id = GetIDByURL(response.url);
            foreach( KeyValuePair<UInt32,UITexture> pair in m_RefTextures )
            {
                if( pair.Key == id && pair.Value!=null )
                {                    
                    pair.Value.mainTexture = tex2;
                    pair.Value.enabled = false;
                    pair.Value.enabled = true;

                }
            }
            
						
			// 清理临时引用
	        for( int i=0; i<m_RefTextures.Count;  )
	        {
	            // The index advances only when nothing is removed, because RemoveAt shifts later
	            // entries down; every entry for this id is dropped since it has now been served.
	            if(m_RefTextures.Keys[i] == id ) 	// 正在申请的纹理没有变化
	            {
	                m_RefTextures.RemoveAt(i);
                }
                else 	// 已经被替换
                {
	                i ++;
                }
            }
        }
        response.Release();
    }



    /// <summary>
    /// Callback variant: on a memory or disk hit it calls back synchronously with (true, texture,
    /// url, 0); otherwise it stores the callback under the cache file name and downloads, and
    /// DownloadByUrl calls it later. It returns silently with no callback for empty, non-http,
    /// failed or in-flight URLs and for a null callback.
    /// </summary>
    public void GetPortraitByUrl(string url, OnFinishDownloadTexture callback)
    {
        if( string.IsNullOrEmpty(url) )
            return;

        if (!url.StartsWith("http"))
            return;
		
		url = convertURL(url);

        if (callback == null)
            return;
		
		if (failedUrls.Contains(url))
			return;

        if (requesting.Contains(url))
            return;

        if (mNetTextures.ContainsKey(url))
        {
            callback(true, mNetTextures[url], url, 0);
            return;
        }

        string LocalFile = getTempFileName(url);
        byte[] data = null;
        if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            if (Utility.GetFileWriteAge("Pic", LocalFile).Days < 5)
                data = Utility.ReadFile("Pic", LocalFile);
        }
        else
        {
            if (Utility.GetFileWriteAge("Pic", LocalFile).Hours < 1)	// 1小时之内的可以用
                data = Utility.ReadFile("Pic", LocalFile);
        }

        if (data != null)
        {
            Texture2D tex2 = RetainTexture(ref data);
            mNetTextures[url] = tex2;
            callback(true, tex2, url, 0);
            return;
        }
        else
        {
            // no callback set?
            bool storeCallback = false;
            // A callback is stored and a download started only when none is pending for this file
            // name; otherwise the request is dropped and the earlier caller keeps the slot.
            if (!mTextureCallbacks.ContainsKey(LocalFile))
            {
                storeCallback = true;
            }
            else
            {
                if (mTextureCallbacks[LocalFile] == null)
                {
                    storeCallback = true;
                }
            }
            if (storeCallback)
            {
                mTextureCallbacks[LocalFile] = callback;
                requesting.Add(url);
                ResourceManager.Instance.RequestWWW(url, DownloadByUrl, DownloadByIDError, ThreadPriority.Normal, -1);
            }
        }
        return;
    }

    /// <summary>
    /// UITexture variant: a memory or disk hit is assigned to tex at once; otherwise tex is
    /// registered under id and DownloadByID fills it in later. With inGame set, any existing disk
    /// file is reused whatever its age.
    /// </summary>
    public void GetPortraitByUrl(string url, UInt32 id, ref UITexture tex, bool inGame=false)
    {
        if (failedUrls.Contains(url))
            return;

        if (bRejectPortraitShow)
            return;

        if( string.IsNullOrEmpty(url) )
            return;

        if (!url.StartsWith("http"))
            return;
		
        url = url.Replace("&amp;","&");
        url = url.Replace("amp;",string.Empty);
		url = convertURL(url);

        // Registering here lets another widget showing the same player receive the texture from
        // the download already running.
        if (requesting.Contains(url))
        {
            mPlayerURLs[id] = url;
            m_RefTextures[id] = tex;
            return;
        }

        string LocalFile = getTempFileName(url);
        if (mNetTextures.ContainsKey(url))
        {
            tex.mainTexture = mNetTextures[url];
            ShowTexture(tex);
            return;
        }
        byte[] data = null;
        if( Application.internetReachability !=  NetworkReachability.ReachableViaLocalAreaNetwork )
        {
            if (Utility.GetFileWriteAge("Pic", LocalFile).Days < 5 || inGame)
                data = Utility.ReadFile( "Pic", LocalFile ); 
        }
        else
        {
            if (Utility.GetFileWriteAge("Pic", LocalFile).Hours < 1 || inGame)	// 1小时之内的可以用
                data = Utility.ReadFile( "Pic", LocalFile );
        }
        
        if (data != null)
        {
            Texture2D tex2 = RetainTexture(ref data);
            tex.mainTexture = tex2;
            ShowTexture(tex);
            if (id > 0)
            {
                mPlayerURLs[id] = url;
            }

			mNetTextures[ url ] = tex2;
            return;
        }
        else
        {

            mPlayerURLs[id] = url;
            m_RefTextures[id] = tex;
            requesting.Add(url);
			
            	ResourceManager.Instance.RequestWWW(url, DownloadByID, DownloadByIDError, ThreadPriority.Normal, -1);
        }
    }

    /// <summary>
    /// Looks the URL up in ssFriendData.m_PotraitURL and returns without effect if the id has no
    /// entry.
    /// </summary>
    public void GetPortraitByID(uint id, ref UITexture tex, bool inGame=false)
    {
        if (!ssFriendData.m_PotraitURL.ContainsKey(id))
            return;

        string url = ssFriendData.m_PotraitURL[id];
        GetPortraitByUrl(url, id, ref tex, inGame);
    }

    /// <summary>
    /// Tries GIF first, then BMP when the data starts with the "BM" signature, otherwise
    /// Texture2D.LoadImage; returns null for fewer than two bytes or for data no decoder accepts.
    /// </summary>
    private Texture2D RetainTexture(ref byte[] data)
    {
        Texture2D tex2 = null;
        if (data.Length >= 2)
        {
            tex2 = GIFDecoder.Decode(data);
            if (tex2 == null)
            {
                if (data[0] == 'B' && data[1] == 'M')
                {
                    tex2 = BmpParser.ParseBmpDataToTexture2D(data);
                }
                else
                {
                    // The 4x4 size is only a starting point; a successful LoadImage resizes the
                    // texture to the image.
                    Texture2D tex = new Texture2D(4, 4, TextureFormat.RGB24, false);
                    if (tex.LoadImage(data))
                        tex2 = tex;
                    tex.name = "Net Texture";
                }
            }
        }
        return tex2;
    }

	/// <summary>
	/// Completes requests from the callback variant of GetPortraitByUrl: the pending callback is
	/// found by cache file name, called once and removed. When the URL is already cached, the
	/// cached texture is delivered and the downloaded bytes are not saved.
	/// </summary>
	private void DownloadByUrl(WWWRequestHandle handler)
	{
        requesting.Remove(handler.url);

		string localFileName = getTempFileName(handler.url);
        // we might have already a texture in the cache, if so do nothing here
        if (!mNetTextures.ContainsKey(handler.url))
        {
            byte[] data = handler.RetainAsBytes();
            Texture2D tex2 = RetainTexture(ref data);
            Utility.SaveFile("/Pic", localFileName, data);
            //Add new texture
            mNetTextures[handler.url] = tex2;
            if (mTextureCallbacks.ContainsKey(localFileName) && mTextureCallbacks[localFileName] != null)
            {
                mTextureCallbacks[localFileName](true, tex2, handler.url, 0);
                mTextureCallbacks.Remove(localFileName);
            }
        }
        else
        {
            if (mTextureCallbacks.ContainsKey(localFileName) && mTextureCallbacks[localFileName] != null)
            {
                mTextureCallbacks[localFileName](true, mNetTextures[handler.url], handler.url, 0);
                mTextureCallbacks.Remove(localFileName);
            }
        }
        handler.Release();
	}

    /// <summary>
    /// Completes UITexture requests with the same flow as DownloadComplete, except that the cache
    /// file name comes from handler.url without running convertURL again.
    /// </summary>
    private void DownloadByID(WWWRequestHandle handler)
    {
        requesting.Remove(handler.url);
        // we might have already a texture in the cache, if so do nothing here
        if (!mNetTextures.ContainsKey(handler.url))
        {
            byte[] data = handler.RetainAsBytes();
            Texture2D tex2 = RetainTexture(ref data);

            string LocalFile = handler.url;
            // 下载完成后保存在Pic目录
            string localFileName = getTempFileName(LocalFile);
            Utility.SaveFile("/Pic", localFileName, data);

            //Add new texture
            mNetTextures[handler.url] = tex2;

            uint id = GetIDByURL(handler.url);
            foreach( KeyValuePair<UInt32,UITexture> pair in m_RefTextures )
            {
                if( pair.Key == id && pair.Value!=null )
                {                    
                    pair.Value.mainTexture = tex2;
                    pair.Value.enabled = false;
                    pair.Value.enabled = true;
                }
            }
			
			// 清理临时引用
	        for( int i=0; i<m_RefTextures.Count; )
	        {
	            if(m_RefTextures.Keys[i] == id ) 	// 正在申请的纹理没有变化
	            {
	                m_RefTextures.RemoveAt(i);
                }
                else 	// 已经被替换
                {
	                i ++;
                }
            }
        }
        handler.Release();
    }

    /// <summary>
    /// Shared error handler for every download path: it lists the URL as failed, toggles and drops
    /// each UITexture waiting under the URL's id, and reports failure to a callback stored under
    /// the cache file name.
    /// </summary>
    private void DownloadByIDError(WWWRequestHandle handler)
    {
        if (failedUrls != null)
            failedUrls.Add(handler.url);

        uint id = GetIDByURL(handler.url);
		
		for( int i=0; i<m_RefTextures.Count;  )
        {
            if(m_RefTextures.Keys[i] == id ) 	// 正在申请的纹理没有变化
            {
                UITexture tex = m_RefTextures.Values[i];
                // 下载失败也通知重置UITexture的状态，有时texture依然会遗留
                if (tex!=null)
                {
                    tex.enabled = false;
                    tex.enabled = true;
                }
                m_RefTextures.RemoveAt(i);
            }
            else 	// 已经被替换
            {
                i ++;
            }
        }

        // 通知脚本注册有问题
        string LocalFile = getTempFileName(handler.url);
        // Only callbacks keyed by file name are found here; those stored by URL in
        // GetPortraitTextureByID use a different key.
        if (mTextureCallbacks.ContainsKey(LocalFile))
        {
            mTextureCallbacks[LocalFile](false, null, null, 0);
        }
        handler.Release();
    }

    /// <summary>
    /// Drops references from the id, texture and waiting-widget maps; the requesting list, the
    /// failed list and the callbacks are kept.
    /// </summary>
    public void ReleaseAllTextures()
    {
        mPlayerURLs.Clear();
        mNetTextures.Clear();
        m_RefTextures.Clear();
    }

    public Texture2D this[UInt32 index]
    {
        get{ return GetTextureByID(index); }
    }

    /// <summary>
    /// Resolves the id to a URL, then the URL to a texture; returns null if either step is missing,
    /// which includes the time while the download is in flight.
    /// </summary>
    public Texture2D GetTextureByID(UInt32 index)
    {
        if (mPlayerURLs.ContainsKey(index))
        {
            string url = mPlayerURLs[index];
            if (mNetTextures.ContainsKey(url))
            {
                return mNetTextures[url];
            }
        }
        return null;
    }

    /// <summary>
    /// 整理头像地址，微信头像按网络和内存情况换成对应尺寸的URL
    /// </summary>
    private string convertURL(string url)
    {
        // 没有这个URL就没啥可搞的
        if (string.IsNullOrEmpty(url))
        {
            return string.Empty;
        }
        // Undoes HTML escaping, first "&amp;" and then any leftover "amp;"; for example
        // "a&amp;amp;b" becomes "a&amp;b" and then "a&b".
        url = url.Replace("&amp;", "&");
        url = url.Replace("amp;", string.Empty);

        string appendingStr = string.Empty;

        // 请求微信头像，增加尺寸要求
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork
            && SystemInfo.systemMemorySize + SystemInfo.graphicsMemorySize > 256)
        {
            // On LAN with more than 256 MB of system plus graphics memory, the WeChat size segment
            // becomes 96, otherwise 46; for example ".../mmopen/xyz/0" turns into
            // ".../mmopen/xyz/96".
            if (url.StartsWith(WeChatUrlBase))
            {
                int lastSlashIndex = url.LastIndexOf('/', url.Length - 1);
                url = url.Substring(0, lastSlashIndex);
                appendingStr = "/96";
            }
        }
        else
        {
            if (url.StartsWith(WeChatUrlBase))
            {
                int lastSlashIndex = url.LastIndexOf('/', url.Length - 1);
                url = url.Substring(0, lastSlashIndex);
                appendingStr = "/46";
            }
        }

        // Non-WeChat URLs get an empty suffix, so apart from the unescaping they pass through
        // unchanged.
        url += appendingStr;
        return url;
    }
    /// <summary>
    /// 根据地址获取缓存文件名
    /// </summary>
    private string getTempFileName(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return string.Empty;
        }

        // WeChat names hash the URL up to and including the last slash, so ".../xyz/96" and
        // ".../xyz/46" share one file and a size change does not force a new download.
        if (url.StartsWith(WeChatUrlBase))
        {
            int lastSlashIndex = url.LastIndexOf('/', url.Length - 1);
            string urlWithoutFileName = url.Substring(0, lastSlashIndex + 1);
            return Utility.MD5(urlWithoutFileName);
        }

        if (url.StartsWith(LanmezaUrlBase))
        {
            string[] result = null;
            try
            {
                // Regex.Split puts the captured group between the pieces, so one match gives three
                // elements with the object_id at index 1; no match gives one element, which falls
                // back to an MD5 of the whole URL.
                result = System.Text.RegularExpressions.Regex.Split(url, LanmezaUrlRegex, System.Text.RegularExpressions.RegexOptions.Singleline);
            }
            catch (ArgumentException)
            {
                // nop
            }

            if (result == null)
            {
                return Utility.MD5(url);
            }

            if (result.Length < 3)
            {
                return Utility.MD5(url);
            }

            return result[1];
        }

        url = url.Replace("https://", "http://"); // 走https的话，我们ios会小概率卡死当前网络连接

        // The query string is dropped before hashing, so URLs that differ only in their query map
        // to the same file.
        int lastQuestionIndex = url.LastIndexOf('?');
        string requestUrl = lastQuestionIndex == -1 ? url : url.Substring(0, lastQuestionIndex);
        requestUrl = Utility.MD5(requestUrl);
        return requestUrl;
    }

    /// <summary>
    /// Returns a memory or disk hit directly without calling the callback; otherwise it downloads
    /// through IeodDownloadByID, which calls the callback with the id after success. An empty URL
    /// or file name reports failure to the callback at once. The callback is stored by URL before
    /// the cache check, replacing any earlier one for that URL.
    /// </summary>
    public UnityEngine.Texture2D GetPortraitTextureByID(UInt32 id, OnFinishDownloadTexture callback, bool inGame = false)
    {
        if (!ssFriendData.m_PotraitURL.ContainsKey(id))
            return null;

        if (!ssFriendData.m_PotraitURL[id].StartsWith("http"))
            return null;

        string url = convertURL(ssFriendData.m_PotraitURL[id]);
        string LocalFile = getTempFileName(url);

        if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(LocalFile))
        {
            if (callback != null)
                callback(false, null, string.Empty, id);
            return null;
        }

        if (requesting.Contains(url))
        {
            return null;
        }

        mTextureCallbacks[url] = callback;

        if (mNetTextures.ContainsKey(url))
        {
            return mNetTextures[url];
        }
        byte[] data = null;
        if( Application.internetReachability !=  NetworkReachability.ReachableViaLocalAreaNetwork )
        {
            if (Utility.GetFileWriteAge("Pic", LocalFile).Days < 5 || inGame)
                data = Utility.ReadFile( "Pic", LocalFile );
        }
        else
        {
            if (Utility.GetFileWriteAge("Pic", LocalFile).Hours < 1 || inGame)	// 1小时之内的可以用
                data = Utility.ReadFile( "Pic", LocalFile );
        }
        if (data != null)
        {
            Texture2D tex2 = RetainTexture(ref data);
            if (id > 0)
            {
                mPlayerURLs[id] = url;
            }
            mNetTextures[url] = tex2;
            return tex2;
        }
        else
        {
            mPlayerURLs[id] = url;
            requesting.Add(url);
			
			ResourceManager.Instance.RequestWWW(url, IeodDownloadByID, DownloadByIDError, ThreadPriority.Normal, -1);
        }
        return null;
    }
	
	/// <summary>
	/// Success handler for GetPortraitTextureByID: it updates widgets waiting under the URL's id as
	/// DownloadByID does, then calls the URL-keyed callback, which stays stored afterwards.
	/// </summary>
	void IeodDownloadByID(WWWRequestHandle handler)
    {
        requesting.Remove(handler.url);
        // we might have already a texture in the cache, if so do nothing here
        if (!mNetTextures.ContainsKey(handler.url))
        {
            byte[] data = handler.RetainAsBytes();
            Texture2D tex2 = RetainTexture(ref data);

            string LocalFile = handler.url;
            {
                // The file name is built here by stripping the query and hashing the rest; this
                // equals getTempFileName only for http URLs outside the WeChat and Lanmeza
                // branches.
                int pos = LocalFile.LastIndexOf('/', LocalFile.Length - 1);
                string path = LocalFile.Substring(pos, LocalFile.Length - pos);
                pos = LocalFile.LastIndexOf('?');
                if (pos == -1)
                    LocalFile = LocalFile;
                else
                    LocalFile = LocalFile.Substring(0, pos);
                LocalFile = Utility.MD5(LocalFile);
            }
			
            // 下载完成后保存在Pic目录
            Utility.SaveFile("/Pic", LocalFile, data);

            //Add new texture
            mNetTextures[handler.url] = tex2;

            uint id = GetIDByURL(handler.url);
            foreach( KeyValuePair<UInt32,UITexture> pair in m_RefTextures )
            {
                if( pair.Key == id && pair.Value!=null )
                {                    
                    pair.Value.mainTexture = tex2;
                    pair.Value.enabled = false;
                    pair.Value.enabled = true;
                }
            }
			
			// 清理临时引用
	        for( int i=0; i<m_RefTextures.Count;  )
	        {
	            if(m_RefTextures.Keys[i] == id ) 	// 正在申请的纹理没有变化
	            {
                    m_RefTextures.RemoveAt(i);
                }
                else 	// 已经被替换
                {
	                i ++;
                }
            }

            if (mTextureCallbacks.ContainsKey(handler.url) && mTextureCallbacks[handler.url] != null)
            {
                mTextureCallbacks[handler.url](true, tex2, handler.url, id);
            }
        }
        handler.Release();
    }
}
