/*
 * Shows one friend in a relay list. Init resets the portrait, stores the friend info, destroys any
 * UIPanel on the object and calls Reflesh, which fills score, car icon, class badge, relay gold
 * cost and name, then requests the portrait. The score comes from the defence-mode record when in
 * defence mode with a positive weekly high score, otherwise from the weekly enlarge score when
 * positive; with neither, score, object name and car are left as they were. Awake caches the
 * default texture that Reset restores.
 */
using UnityEngine;
using Protocol;

public class ItemRelay : MonoBehaviour {

    /// <summary>
    /// 包含玩家头像
    /// </summary>
	public Protocol.PlayerVisibleBaseInfoForFriendList m_VisibleInfo;
    public UITexture uiPortrait;
    /// <summary>
    /// 发送助力消息等用到
    /// </summary>
    [HideInInspector]
    public uint UID;
    private Transform selfTrans;
    private Texture defaultPortrait;
	
	/// <summary>
	/// One-shot guard: RequestDownloadPortrait proceeds only from PortraitNone, and only Reset sets
	/// it back.
	/// </summary>
	private ssUtil.PortraitStatus portraitStatus;
	
    void Awake()
    {
        if (null != uiPortrait)
        {
            // Kept so Reset can put the placeholder back before a new download.
            defaultPortrait = uiPortrait.mainTexture;
        }
        selfTrans = this.transform;
    }

	/// <summary>
	/// 保持graphy兼容
	/// </summary>
	public void Init(PlayerVisibleBaseInfoForFriendList info)
	{
		Reset();
		m_VisibleInfo = info;
		var panel = GetComponent<UIPanel>();
		if(panel != null)
		{
			NGUITools.Destroy(panel);	
		}
		Reflesh();
	}

    public void Reflesh()
    {
        // Set first because RequestDownloadPortrait, called at the end, requests the portrait by
        // UID.
        UID = m_VisibleInfo.dwUID;
        if (ssPlayerInfo.m_RaceMode == GameMode.GAMEMODE_DEFENCE &&
            m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore > 0)
        {//德法模式
            selfTrans.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum((long)m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore);
            // The object name becomes the score times ten as text, e.g. a high score of 1234 names
            // it 12340.
            name = ((int)m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore * 10).ToString();

            RefreshFighterGameModeCar();
        }
        else if (m_VisibleInfo.ullEnlareMaxSingleGameScoreThisWeek > 0)
        {//庞大模式
            selfTrans.FindChild("Score").GetComponent<UILabel>().text = ssUtil.FmtNum((long)m_VisibleInfo.ullEnlareMaxSingleGameScoreThisWeek); ;
            // Same naming as the defence branch, computed on the unsigned weekly score.
            name = (m_VisibleInfo.ullEnlareMaxSingleGameScoreThisWeek * 10).ToString();
            RefreshNormalGameModeCar();
        }


        selfTrans.FindChild("BackGround").gameObject.GetComponent<UISlicedSprite>().spriteName = "InsidePanelBG2";
        // With a zero cost the label keeps its previous text.
        if (ssFriendRelayInfo.wRelayGoldConsume > 0)
        {
            selfTrans.FindChild("GoldConsume").GetComponent<UILabel>().text = ssUtil.FmtNum(ssFriendRelayInfo.wRelayGoldConsume);
        }

        //股子名称
        selfTrans.FindChild("Name").GetComponent<UILabel>().text = ssUtil.ShortName(ref m_VisibleInfo.szName, 6);

        //头像
        RequestDownloadPortrait();
    }

    /// <summary>
    /// 请求下载头像
    /// </summary>
    public void RequestDownloadPortrait()
    {
        if (uiPortrait != null && portraitStatus == ssUtil.PortraitStatus.PortraitNone)
        {
			// Marked done before the request so repeated Reflesh calls do not request again until
			// Reset.
			portraitStatus = ssUtil.PortraitStatus.PortraitDone;
            ssNetTextureMgr.Instance.GetPortraitByID(UID, ref uiPortrait);
        }
    }

    public void Reset()
    {
        if (null != uiPortrait)
        {
            uiPortrait.mainTexture = defaultPortrait;
        }
		portraitStatus = ssUtil.PortraitStatus.PortraitNone;
    }

    /// <summary>
    /// 暂时就用最高分的车辆就好了
    /// </summary>
    private void RefreshNormalGameModeCar()
    {
        // The car icon sprite is named by the vehicle ID and is set only when that ID is in the
        // player's thing data.
        if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek))
        {//更新车辆缩略图
            selfTrans.FindChild("CarIcon").GetComponent<UISprite>().spriteName = m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek.ToString();
            selfTrans.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
        }


        if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek))
        {
            sbyte rate = ssPlayerProfile.Instance.m_VehicleData[m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek].chRate;
            VEHICLE_TYPE type = (VEHICLE_TYPE)ssPlayerProfile.Instance.m_VehicleData[m_VisibleInfo.dwMaxSingleGameScoreVehicleThisWeek].bVehicleType;
            // The class badge is FriendClass plus the rate, with R or T inserted for those vehicle
            // types; rate 3 on an R vehicle gives FriendClassR3.
            string spriteName = "FriendClass" + rate;
            if (type == VEHICLE_TYPE.VEHICLE_R)
            {
                spriteName = "FriendClassR" + rate;
            }
            else if (type == VEHICLE_TYPE.VEHICLE_T)
            {
                spriteName = "FriendClassT" + rate;
            }
            selfTrans.FindChild("Class").GetComponent<UISprite>().spriteName = spriteName;
        }
    }

    /// <summary>
    /// Same steps as RefreshNormalGameModeCar, keyed by the defence-mode car ID instead of the
    /// weekly top-score vehicle.
    /// </summary>
    private void RefreshFighterGameModeCar()
    {
        if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID))
        {//更新车辆缩略图
            selfTrans.FindChild("CarIcon").GetComponent<UISprite>().spriteName = m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID.ToString();
            selfTrans.FindChild("CarIcon").GetComponent<UISprite>().MakePixelPerfect();
        }

        if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID))
        {
            sbyte rate = ssPlayerProfile.Instance.m_VehicleData[m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID].chRate;
            VEHICLE_TYPE type = (VEHICLE_TYPE)ssPlayerProfile.Instance.m_VehicleData[m_VisibleInfo.stThisWeekDFModeVisibleInfo.dwCarID].bVehicleType;
            string spriteName = "FriendClass" + rate;
            if (type == VEHICLE_TYPE.VEHICLE_R)
            {
                spriteName = "FriendClassR" + rate;
            }
            else if (type == VEHICLE_TYPE.VEHICLE_T)
            {
                spriteName = "FriendClassT" + rate;
            }
            selfTrans.FindChild("Class").GetComponent<UISprite>().spriteName = spriteName;
        }
    }
}
