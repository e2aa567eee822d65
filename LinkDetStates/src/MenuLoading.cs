/*
 * Shows one shared loading overlay under the UI camera and counts references so several callers
 * can hold it at once. Create builds the prefab on first use and raises the count, ReleaseObject
 * lowers it and destroys the overlay at zero, and ForceDeleteObject or an expired timeout removes
 * it at once. The id of the latest Create decides whether an id-based release or SetTimeOut
 * applies, and Update both checks that timeout and spins the sprite in 30-degree steps.
 */
using UnityEngine;

public class MenuLoading : MonoBehaviour
{
	/// <summary>
	/// The single live overlay; static so every Create and release call shares it.
	/// </summary>
	static MenuLoading currentLoading;
    UILabel label;
    float rot = 0;

	//在哪个Z轴后面显示loading
	static float _Layer = -15f;
    UISprite sprite = null;
    UISlicedSprite bg = null;
    private void Awake()
    {
        label = GetComponentInChildren<UILabel>();
        sprite = GetComponentInChildren<UISprite>();
        bg = GetComponentInChildren<UISlicedSprite>();
    }

    //real begin time
    float loadingBeginTime = 0f;
    string id;
    float maxLoadingTime = 0;
    float lastRecordedTime = 0;

	public static bool HasInstance()
	{
        return currentLoading != null;
	}

	/// <summary>
	/// Count of outstanding Create calls against the current overlay; reset to zero whenever a new
	/// overlay is built or it is force-deleted.
	/// </summary>
	static int Reference{ get; set; }

	public static int CountRef
	{
		get { return Reference; }
	}

    public static float Layer
	{
		get { return _Layer; }
		set { _Layer = value; }
	}

    public static bool ForceCreate { get; set; }

	public static void Create( string text,params object[] list)
	{
        Create(ssUtil.EmptyName, text, list);
	}

    /// <summary>
    /// Does nothing without a UI camera, or in game mode unless ForceCreate is set. Every call,
    /// first or repeated, restarts the timer, clears any timeout and replaces the id, so an earlier
    /// caller's id no longer matches.
    /// </summary>
    public static void Create(string id, string text, params object[] list)
    {
        if (ssGame.UICamera == null)
		    return;

        if ( ssGame.Instance.InGameMode && !ForceCreate )
        {
            return;
        }

		if(!currentLoading)
		{
            GameObject go = (GameObject)Object.Instantiate(Resources.Load("UI/Normal/MenuLoading"));

            GameObject uiCamera = ssGame.UICamera.gameObject;
            if (uiCamera != null)
            {
                go.transform.parent = uiCamera.transform;
                go.transform.localPosition = new Vector3(0f, 0f, _Layer);
                go.transform.localScale = Vector3.one;
            }
			
			currentLoading = go.GetComponent<MenuLoading>();

            // Seeds the spin clock so the first Update measures its delta from creation rather
            // than from startup.
            currentLoading.lastRecordedTime = Time.realtimeSinceStartup;
			Reference = 0;
		}

        currentLoading.loadingBeginTime = Time.realtimeSinceStartup;
        currentLoading.maxLoadingTime = 0f;
        currentLoading.id = id;
        Reference++;

        string content = text;

        currentLoading.SetLabel(content, list);
	}

	public static void ReleaseObject()
	{
		if( currentLoading )
		{
			Reference--;
		
			if( Reference == 0 )
			{
				NGUITools.Destroy(currentLoading.gameObject);
				currentLoading = null;			
			}
		}
	}

    /// <summary>
    /// Releases only when id equals the id passed to the most recent Create.
    /// </summary>
    public static void ReleaseObject(string id)
    {
        if (currentLoading != null)
        {
            if (currentLoading.id == id)
            {
                ReleaseObject();
            }
        }
    }

    /// <summary>
    /// if target id has not been released, restart the loading's timer with the given timeout.
    /// </summary>
    /// <param name="id"></param>
    /// <param name="timeOut"></param>
    public static void SetTimeOut(string id, float timeOut)
    {
        if (currentLoading != null)
        {
            if (currentLoading.id == id)
            {
                currentLoading.loadingBeginTime = Time.realtimeSinceStartup;
                currentLoading.maxLoadingTime = timeOut;
            }
        }
    }

	/// <summary>
	/// For destroying root object. ex. leaving game.
	/// </summary>
	public static void ForceDeleteObject()
	{
        if (currentLoading != null)
        {
            Reference = 0;
            NGUITools.Destroy(currentLoading.gameObject);
            currentLoading = null;
        }
	}

    public void SetLabel(string text,params object[] param)
    {
        Localization local = Localization.instance;
        if(string.IsNullOrEmpty(text))
        {
            label.enabled = false;
            bg.enabled = false;
        }
        else
        {
            bg.enabled = true;
            label.enabled = true;
            label.text = string.Format(local.Get(text), param);
        }
    }

    void Update()
    {
        float currentTime = Time.realtimeSinceStartup;
        // A maxLoadingTime of zero means no timeout; once the set time has passed the overlay is
        // removed whatever the reference count is.
        if (maxLoadingTime > 0 && currentTime - this.loadingBeginTime >= maxLoadingTime)
        {
			maxLoadingTime=0;
            if (id == "ProcessAuth" && ViewSplash.Instance != null)
            {
                ViewSplash.Instance.handleShowLogin(3f);
            }
            ForceDeleteObject();
            return;
        }
        
		float delta = currentTime - this.lastRecordedTime;
		this.lastRecordedTime = currentTime;
		// Clamping the frame gap to 0.1 s keeps a stall from jumping the spinner; at 0.05 s per
		// frame rot goes to -18, then -36, which turns the sprite 30 degrees and leaves -6.
		delta = Mathf.Clamp( delta, 0f, .1f);
        rot += -360f * delta;
        if (rot <= -30f && sprite != null)
        {
            sprite.cachedTransform.Rotate(new Vector3(0, 0, -30f));
            rot += 30f;
        }
    }

    public void Visible( bool flag )
	{
        NGUITools.SetActive(this.gameObject, flag);
	}

}
