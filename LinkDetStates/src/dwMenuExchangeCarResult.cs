/*
 * Shows a single popup on the UI camera announcing a car obtained by exchange, with an OK button
 * and an optional Share button. Create destroys any earlier popup through ReleaseObject,
 * instantiates the prefab, passes the car item ID to ShowInfo and stores the caller's callbacks on
 * the new instance. The static m_Instance is the handle that Create, ReleaseObject and both button
 * handlers share. OK runs its callback and, by default, releases the popup. Share runs its
 * callback, releases the popup, then switches the garage view to the car-share state carrying the
 * car ID.
 */
using UnityEngine;

public class dwMenuExchangeCarResult : MonoBehaviour {
	public UILabel m_Title;
    public GameObject m_goCar;
    public AudioClip m_audioClip;
	
	public GameObject m_BGShare;
	public GameObject m_BGOK;

    [HideInInspector]
    public static dwMenuExchangeCarResult m_Instance = null;

    public delegate void OnClickButton();
    private OnClickButton onClickButtonOk;
    private OnClickButton onClickButtonShare;
	
	private uint m_carItemID;
    /// <summary>
    /// When false, OK still runs its callback but leaves the popup open, so the caller must close
    /// it with ReleaseObject.
    /// </summary>
    private bool releaseObjWhenClickOk = true;
	
	/// <summary>
	/// Any previous popup is released first. If the UI camera is missing, the method returns with
	/// no popup at all. The callbacks are assigned after ShowInfo, which does not use them.
	/// </summary>
	public static void Create(uint _carItemID, bool _releaseObjWhenClickOk = true, OnClickButton _onClickButtonOk = null, OnClickButton _onClickButtonShare = null)
    {
        ReleaseObject();
        Camera camera = ssGame.UICamera;
        if (null == camera)
        {
            return;
        }
        GameObject uiCamera = camera.gameObject;
        if (null != uiCamera)
        {
            GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwMenuExchangeCarResult")) as GameObject;
            go.transform.parent = uiCamera.transform;
            go.transform.localPosition = new Vector3(0, 0, -40);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;


            m_Instance = go.GetComponent<dwMenuExchangeCarResult>();
            if (null != m_Instance)
            {
                m_Instance.ShowInfo(_carItemID);
                m_Instance.onClickButtonOk = _onClickButtonOk;
                m_Instance.onClickButtonShare = _onClickButtonShare;
                m_Instance.releaseObjWhenClickOk = _releaseObjWhenClickOk;
            }
        }
    }
	
	public void ShowInfo(uint _carItemID)
    {
        NGUITools.PlaySound(m_audioClip);
		
		m_carItemID = _carItemID;
		
		m_Title.text = Localization.instance.Get("dwExchangeDirtfCarResult");

        // If the share tag is not closed, both backgrounds are shown. Otherwise the share
        // background is hidden and OK is moved to x = 0, keeping its y and z, so it sits centred
        // alone.
        if (!ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_SHARE))
        {
		    if(m_BGShare)
		    {
		        m_BGShare.SetActiveRecursively(true);
		    }
		    if(m_BGOK)
		    {
		        m_BGOK.SetActiveRecursively(true);
		    }
        }
        else
        {
            if (m_BGShare)
            {
                m_BGShare.SetActiveRecursively(false);
            }
            if (m_BGOK)
            {
                m_BGOK.transform.localPosition = new Vector3(0, m_BGOK.transform.localPosition.y, m_BGOK.transform.localPosition.z);
            }
        }
		
        dwItem item = m_goCar.GetComponent<dwItem>();
        if (null != item)
        {
            item.InitItem(m_carItemID, SSRes.THINGTYPE.ENMTHINGTYPE_CAR, 0, 1, false, (byte)ATTRTYPE.ENMATTRTYPE_NONE, false, false, true, false);
        }
	}
	
	public static void ReleaseObject()
	{
		if (null != m_Instance)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }

        // This runs even when no popup existed, so every Create also refreshes the lineup's car
        // list if that menu is enabled.
        if (MenuLineup.IsEnabled)
        {
            MenuLineup.Instance.ReflashCarList();
        }
	}

    private void OnButtonOk()
	{
		if( this == m_Instance )
		{
			// The callback runs before the release, while m_Instance still points at this popup.
			if (onClickButtonOk != null)
            {
                onClickButtonOk();
            }

            if (releaseObjWhenClickOk)
            {
			    ReleaseObject();
            }

            if (ViewGarage.Instance.dwTutoMgr.TryTriggerTutorial(ssPlayerInfo.OptionFlagType.DriftWorldTaskTutorial, ViewGarage.UIState.DRIFTWORLD_HOME, false))
            {
                return;
            }
		}
	}
	
	private void OnButtonShare()
	{
		if( this == m_Instance )
		{
			if (onClickButtonShare != null)
            {
                onClickButtonShare();
            }
			ReleaseObject();
		}
		
		// This block runs whether or not this popup was the tracked one. m_carItemID is still
		// readable after ReleaseObject because Unity's Destroy takes effect at the end of the
		// frame.
		dwMenuShareDriftCar.m_carItemID = m_carItemID;
		
		if(Garage.Instance)
		{
			Garage.Instance.LoadAtlasCarPrefab(m_carItemID);
		}
		
		// The current state is recorded before SetUIState changes it, so the share menu knows
		// where it came from.
		dwMenuShareDriftCar.fromState = ViewGarage.m_CurrentUIState;
		
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SHARE_DRIFT_CAR);
	}

    public void ClearCallBack()
    {
        onClickButtonOk = null;
        onClickButtonShare = null;
    }
}
