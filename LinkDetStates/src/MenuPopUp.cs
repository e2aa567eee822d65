/*
 * Builds and drives the single modal popup of the UI. Each static Create call destroys any current
 * popup, instantiates the prefab under the UI camera, stores the message and reply targets, and
 * sets up the buttons by style. Start then fills the message label, and Update runs the retry
 * countdown for the ExitWait style. The click handlers send the answer either by SendMessage to a
 * sender object or to the OK/CANCEL delegates, then release the popup. currentPopup is the shared
 * state that IsShow, OnBack and ReleaseObject act on.
 */
using UnityEngine;


public class MenuPopUp : MonoBehaviour
{
	public enum eStyle
	{
		Done = 0,
		OkCancel = 1,
		Exit = 2,
		None = 3,
		YesNo = 4,
		ExitWait = 5,
		Upgrade = 6,
	};

	/// <summary>
	/// Each value is an index into m_Button, so the prefab's button array must be ordered Ok,
	/// Cancel, Done, Exit.
	/// </summary>
	public enum eButtonType
	{
		Ok = 0,
		Cancel = 1,
		Done = 2,
		Exit = 3,
		MAX_COUNT_BUTTON_TYPE
	};

	// Localization keys of button labels; OverrideBtnKey takes them by name.
	public enum Key
	{
		Retry,
	};
	
	public delegate void DelegateOKCancelCallBack();
	
    public UIButton[] m_Button;
	[HideInInspector]public UILabel[] m_Label;

    /// <summary>
    /// At most one popup is tracked at a time: every Create replaces it and ReleaseObject clears
    /// it.
    /// </summary>
    [HideInInspector]private static MenuPopUp currentPopup;

	[HideInInspector]public string				m_CancelMethod;
	[HideInInspector]public string				m_OkMethod;
	[HideInInspector]public GameObject			m_Sender;
	[HideInInspector]public string				m_Key;
	[HideInInspector]public object[]			m_Param;
	
	/// <summary>
	/// These delegates are used only when no sender and method pair is set, and the sender-based
	/// Create does not assign them.
	/// </summary>
	[HideInInspector]public DelegateOKCancelCallBack				OK;
	[HideInInspector]public DelegateOKCancelCallBack				CANCEL;

    public UIStretch m_Mask;
	public UILabel m_MsgCenterLanmeza;
	public UILabel m_MsgCenterOther;
	public UILabel m_MsgLeftLanmeza;
	public UILabel m_MsgLeftOther;
	
	/// <summary>
	/// Both message accessors return the Lanmeza labels, so SetMsg never touches the Other labels.
	/// </summary>
	public UILabel m_MsgCenter { get { return m_MsgCenterLanmeza; } }
	public UILabel m_MsgLeft { get { return m_MsgLeftLanmeza; } }

    public static bool IsShow
    {
        get
        {
            return currentPopup != null;
        }
    }

	private void SetMsg( string msg)
	{
		if( ! string.IsNullOrEmpty(msg) )
		{
			// Messages longer than 14 characters go to the left-aligned label and shorter ones to
			// the centred label, so a 20-character text uses m_MsgLeft. A null or empty message
			// hides both labels.
			if(msg.Length > 14)
			{
				m_MsgLeft.enabled = true;
				m_MsgCenter.enabled = false;
				m_MsgLeft.text = msg;
			}
			else
			{
				m_MsgLeft.enabled = false;
				m_MsgCenter.enabled = true;
				m_MsgCenter.text = msg;
			}				
		}
		else
		{
			m_MsgLeft.enabled = false;
			m_MsgCenter.enabled = false;
		}
	}
	
	/// <summary>
	/// Overrides stay in effect for later popups until OverrideBtnKey is called again. They apply
	/// only to the Done and OkCancel styles.
	/// </summary>
	static string okBtnKey = null;
	static string cancelBtnKey = null;
	public static void OverrideBtnKey(string ok=null,string cancel=null)
	{
		okBtnKey=ok;cancelBtnKey=cancel;
	}
	
	public static MenuPopUp Create( eStyle type,DelegateOKCancelCallBack ok, DelegateOKCancelCallBack cancel, string commentKey, params object[] param )
	{
		// Any open popup is destroyed first, so opening a new one drops the old popup's callbacks
		// without calling them.
		ReleaseObject();

		Camera cm = ssGame.UICamera;
		if( cm == null ) return null;

		GameObject uiRoot = cm.gameObject;
		
		GameObject obj = null ;

		if( uiRoot != null)
        {
			// The popup is parented to the UI camera object and placed at z -30. Both the anchor
			// and the mask get that camera, so they position and stretch against it.
			obj = MonoBehaviour.Instantiate( Resources.Load("UI/Normal/MenuPopUp") ) as GameObject ;
			
			obj.transform.parent=uiRoot.transform;
			obj.transform.localPosition=new Vector3(0.0f,0.0f,-30.0f);
			obj.transform.localRotation=Quaternion.identity;
			obj.transform.localScale=Vector3.one;
			UIAnchor aa=obj.GetComponent<UIAnchor>();
			aa.uiCamera=uiRoot.camera;
			MenuPopUp mm=obj.GetComponent<MenuPopUp>();
			mm.m_Mask.uiCamera=uiRoot.camera;
		}

		MenuPopUp ret = obj.GetComponent<MenuPopUp>();
		
		ret.m_Key = commentKey;
		ret.m_Param = param;
		ret.m_Sender = null;
		ret.m_OkMethod=string.Empty;
		ret.m_CancelMethod=string.Empty;
		ret.OK = ok ;
		ret.CANCEL = cancel ;
	
		// SetType runs now, but the message is applied only in Start, which runs after Create has
		// returned and every field is set.
		ret.SetType(type);
		currentPopup = ret;
		
	
		return ret;
	}
	public static MenuPopUp Create( eStyle type, string commentKey, params object[] param )
	{
			// Goes through the sender-based overload with no sender and no method names, so its
			// buttons only close the popup.
			return Create( type, (GameObject)null, string.Empty, string.Empty, commentKey, param );
	}
	public static MenuPopUp CreateExitWait( DelegateOKCancelCallBack ok, int RetryTime,DelegateOKCancelCallBack cancel, string commentkey, params object[] param )
	{
		ReleaseObject();
		eStyle type = eStyle.ExitWait;

		Camera cm = ssGame.UICamera;
		if( cm == null ) return null;
				
		GameObject uiRoot = cm.gameObject;
		
		GameObject obj = null ;
		if( uiRoot != null)
        {
			obj = MonoBehaviour.Instantiate( Resources.Load("UI/Normal/MenuPopUp") ) as GameObject ;
			
			obj.transform.parent=uiRoot.transform;
			obj.transform.localPosition=new Vector3(0.0f,0.0f,-30.0f);
			obj.transform.localRotation=Quaternion.identity;
			obj.transform.localScale=Vector3.one;
			UIAnchor aa=obj.GetComponent<UIAnchor>();
			aa.uiCamera=uiRoot.camera;
			MenuPopUp mm=obj.GetComponent<MenuPopUp>();
			mm.m_Mask.uiCamera=uiRoot.camera;
		}

		MenuPopUp ret = obj.GetComponent<MenuPopUp>();
		
		// This is set before SetType so the first OK label reads Retry(N) with the full wait.
		ret.maxWaitTime = RetryTime;
		// Real time keeps the countdown running even when Time.timeScale is zero.
		ret.startWaitRealTime = Time.realtimeSinceStartup;
		
		ret.m_Key = commentkey;
		ret.m_Param = param;
		ret.m_Sender = null;
		ret.m_OkMethod = string.Empty;
		ret.m_CancelMethod = string.Empty;
		ret.OK = ok ;
		ret.CANCEL = cancel ;
		ret.SetType(type);
		currentPopup = ret;
		return ret;
	}

    private int maxWaitTime = 0;
    private float startWaitRealTime = 0;
    private eStyle style;

    void Update()
    {
        if (style == eStyle.ExitWait)
        {
            // For example, maxWaitTime 5 with 2.3 s elapsed gives 2.7, shown as Retry(2) with the
            // button disabled. Once the wait reaches zero, the button is enabled and shows plain
            // Retry.
            float waittime = maxWaitTime - (Time.realtimeSinceStartup - startWaitRealTime);

            if (waittime > 0)
            {
                m_Button[0].GetComponent<UIButton>().isEnabled = false;
                m_Button[0].GetComponentInChildren<UILabel>().text = Localization.instance.Get("Retry") + "(" + (int)waittime + ")";
            }
            else
            {
                m_Button[0].GetComponent<UIButton>().isEnabled = true;
                VisibleButton(eButtonType.Ok, true, Localization.instance.Get("Retry"));
                // With maxWaitTime at zero, later frames stay in this branch and keep the button
                // enabled.
                maxWaitTime = 0;
            }
        }
    }
	
    /// <summary>
    /// Replies go by SendMessage of the named methods to sender, and the OK and CANCEL delegates
    /// are not assigned here.
    /// </summary>
    public static MenuPopUp Create( eStyle type, GameObject sender, string ok, string cancel, string commentKey, params object[] param )
    {
        ReleaseObject();

        Camera cm = ssGame.UICamera;
        if (cm == null) return null;

        GameObject uiRoot = cm.gameObject;

        GameObject obj = null;

        if (uiRoot != null)
        {
            obj = MonoBehaviour.Instantiate(Resources.Load("UI/Normal/MenuPopUp")) as GameObject;

            obj.transform.parent = uiRoot.transform;
            obj.transform.localPosition = new Vector3(0.0f, 0.0f, -30.0f);
            obj.transform.localRotation = Quaternion.identity;
            obj.transform.localScale = Vector3.one;
            UIAnchor aa = obj.GetComponent<UIAnchor>();
            aa.uiCamera = uiRoot.camera;
            MenuPopUp mm = obj.GetComponent<MenuPopUp>();
            mm.m_Mask.uiCamera = uiRoot.camera;
        }
        else
        {
            return null;
        }
		
        MenuPopUp ret = obj.GetComponent<MenuPopUp>();

        ret.m_Key = commentKey;
        ret.m_Param = param;
        ret.m_Sender = sender;
        ret.m_OkMethod = ok;
        ret.m_CancelMethod = cancel;
        ret.SetType(type);
        currentPopup = ret;
		
        return ret;
    }

    /// <summary>
    /// currentPopup is cleared at once, so IsShow turns false and a following Create starts clean,
    /// even though Destroy takes effect only later in the frame.
    /// </summary>
    public static void ReleaseObject()
    {
        if (currentPopup != null)
        {
            currentPopup.maxWaitTime = 0;
            currentPopup.startWaitRealTime = 0;
            Destroy(currentPopup.gameObject);
            currentPopup = null;
        }
    }

	private void OnDoneClick()
	{
		// A sender with a method name takes priority, and the OK delegate is tried only when
		// either is missing.
		if(m_Sender!=null && !string.IsNullOrEmpty(m_OkMethod))
		{
			m_Sender.SendMessage(m_OkMethod, SendMessageOptions.DontRequireReceiver);
		}
		else if(OK!=null)
		{
			OK();
		}
		
		// This check runs after the callback because the callback may have opened a new popup,
		// which must not be destroyed here.
		if(this==currentPopup){
			ReleaseObject();
		}
	}
	
	private void OnOkClick()
	{
			if(m_Sender!=null && !string.IsNullOrEmpty(m_OkMethod))
			{
				m_Sender.SendMessage(m_OkMethod, SendMessageOptions.DontRequireReceiver);
			}
			else if(OK!=null)
			{
				OK();
			}
			
			if(this==currentPopup){
				ReleaseObject();
			}
	}

	private void OnCancelClick()
	{
		// Releasing before the callback means a popup opened by the cancel callback stays as
		// currentPopup.
		ReleaseObject();
		if(m_Sender!=null && !string.IsNullOrEmpty(m_CancelMethod))
		{
			m_Sender.SendMessage(m_CancelMethod, SendMessageOptions.DontRequireReceiver);
		}
		else if(CANCEL!=null)
		{
			CANCEL();
		}
	}
	
	private void OnFinishEvent()
	{
		Enable (true);
	}

	public void Enable( bool flag )
	{
		foreach (UIButton btn in m_Button) {
			btn.isEnabled = flag;	
		}
	}

	private void SetType( eStyle type )
	{
		style = type;
		UnVisibleButton ();

		
		switch( type )
		{
        case eStyle.Done:
			VisibleButton(eButtonType.Done, true, okBtnKey!=null?Localization.instance.Get(okBtnKey):Localization.instance.Get("Done") );
			break;
		case eStyle.OkCancel:
			VisibleButton(eButtonType.Ok, true, okBtnKey!=null?Localization.instance.Get(okBtnKey):Localization.instance.Get("OK") );
			VisibleButton(eButtonType.Cancel, true, cancelBtnKey!=null?Localization.instance.Get(cancelBtnKey):Localization.instance.Get("Cancel") );
			break;
		case eStyle.Exit:
					VisibleButton(eButtonType.Exit, true, string.Empty );			
					break;
        case eStyle.YesNo:
			VisibleButton(eButtonType.Ok, true, Localization.instance.Get("OK") );
			VisibleButton(eButtonType.Cancel, true, Localization.instance.Get("Cancel") );
			break;
        case eStyle.ExitWait:
			VisibleButton(eButtonType.Ok, true, Localization.instance.Get("Retry") + "(" + maxWaitTime + ")" );
			VisibleButton(eButtonType.Cancel, true, Localization.instance.Get("Cancel"));
			break;
        case eStyle.Upgrade:
			VisibleButton(eButtonType.Ok, true, Localization.instance.Get("Upgrade") );
			VisibleButton(eButtonType.Cancel, true, Localization.instance.Get("UpgradeLater") );
			break;
		}
	}

	private void UnVisibleButton()
	{
		foreach (UIButton btns in m_Button) {
			btns.gameObject.SetActiveRecursively(false);
		}
	}
	
	private void VisibleButton(eButtonType type, bool flag, string stringKey )
	{

		// The button type's value selects the button, and a false flag hides it. The label is set
		// only when the button has a child UILabel.
		m_Button[(int)type].gameObject.SetActiveRecursively(flag);
		UILabel label = m_Button[(int)type].GetComponentInChildren<UILabel>();
		
		if(label != null)
			label.text = stringKey;
		

	}
	

	void Start () 
	{
		if(m_Key==null )
		{
			SetMsg(string.Empty);
		}
		else 
		if( m_Param != null )
		{
			// m_Key is used directly as the text or as a String.Format pattern filled from
			// m_Param; it is not looked up in Localization here. The params overloads always pass
			// an array, even an empty one, so this is the usual branch.
			SetMsg(System.String.Format( m_Key, m_Param )); 
		}
		else
		{
			SetMsg( m_Key); 
		}
	}
	
	
	private void Visable( bool flag )
	{
	}
	
	public UIButton GetButton( eButtonType type )
	{
		return m_Button[(int)type].GetComponent<UIButton>() ;
	}

    /// <summary>
    /// Maps a back action onto each style. Done acts as Done; OkCancel, YesNo and Upgrade act as
    /// Cancel; Exit just closes; None does nothing; ExitWait presses OK only once the countdown has
    /// enabled it.
    /// </summary>
    public static void OnBack()
    {
        if (currentPopup != null)
        {
            switch (currentPopup.style)
            {
            case eStyle.Done:
                    currentPopup.OnDoneClick();
                break;
            case eStyle.OkCancel:
                    currentPopup.OnCancelClick();
                break;
            case eStyle.Exit:
                    ReleaseObject();
                break;
            case eStyle.YesNo:
                    currentPopup.OnCancelClick();
                    break;
            case eStyle.ExitWait:
                if (currentPopup.GetButton(MenuPopUp.eButtonType.Ok).isEnabled) currentPopup.OnOkClick();
                break;
            case eStyle.Upgrade:
                currentPopup.OnCancelClick();
                break;
            }
        }
    }
};
