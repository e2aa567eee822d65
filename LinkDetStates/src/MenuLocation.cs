/*
 * Lists either nearby players or stranger messages in one scrolling grid, chosen by mShowType.
 * Visable activates the panel, rebuilds the rows from the shared ssNearPlayerData and ssMailData
 * stores, then requests fresh location and stranger-mail data when none was fetched yet or 600
 * seconds have passed. RebuildWidget destroys and recreates the rows; Close, OnNearMessage and the
 * clear-location response switch the mode or leave for the home view, and ResponseGetStrangerMsg
 * merges received mails into ssMailData.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;
using System;

public class MenuLocation : MonoBehaviour
{
    public enum DisplayType
    {
        NeighbourFriend = 0,
        StrangeMsg,
    }
    public UIPanel m_Panel;
    public UIGrid m_Grid;
    public GameObject mFewPeopleTip;
    public GameObject m_NearMessageNum;
    private int m_MsgNum = 0;


    /// <summary>
    /// Tracks every row created in the grid so a rebuild can destroy it: player rows are keyed by
    /// UID, message rows by a running counter starting at zero.
    /// </summary>
    Dictionary<UInt32, GameObject> m_ItemList = new Dictionary<UInt32, GameObject>();

	/// <summary>
	/// Real time of the last location fetch; zero means fetch on the next AfterVisible. Static, so
	/// it is shared by all instances and reset by each Awake.
	/// </summary>
	public static float m_GetLocationTimer = 0;

    bool bShowFew = false;

    DisplayType mShowType = DisplayType.NeighbourFriend;
    public void SetDisplayType(DisplayType type)
    {
        mShowType = type;
    }
    #region Clip Panel
	void Awake()
    {
		m_GetLocationTimer = 0;
    }
    #endregion Clip Panel

    private void FillItem(LBSPlayerDetail item)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/ItemNearPlayer"));
        go.transform.parent = m_Grid.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.GetComponent<ItemNearPlayer>().Init(item);
        // Keyed by UID, so a later row with the same UID replaces the earlier entry in the map.
        m_ItemList[item.stPlayerVisibleBaseInfoForLbsList.dwUID] = go;
    }

    public void ReduceSendCount(uint PlayerID)
    {
        foreach (LBSPlayerDetail item in ssNearPlayerData.m_NearPlayerList.Values)
        {
            if (item.stPlayerVisibleBaseInfoForLbsList.dwUID == PlayerID)
            {
                // Lowers the remaining send count of each nearby player with this UID and clamps a
                // negative result to zero.
                item.bRemainSendMsgNum--;
                if (item.bRemainSendMsgNum<0)
                {
                    item.bRemainSendMsgNum = 0;
                }
            }
        }
    }

    private void RebuildNearPlayerItem()
    {
        PlayerBaseInfo mybase = ssPlayerInfo.m_SelfPlayerBaseInfo;

        foreach (LBSPlayerDetail item in ssNearPlayerData.m_NearPlayerList.Values)
        {
            FillItem(item);
        }

        {
            // Adds a row for the local player after the nearby ones, built from its own base info.
            LBSPlayerDetail playerbase = new LBSPlayerDetail();
            playerbase.stLBSPlayerPos = new LBSPlayerPos();
            // The weekly score is 64-bit and is capped at uint.MaxValue before the cast, e.g.
            // 5,000,000,000 becomes 4,294,967,295 rather than wrapping.
            playerbase.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreThisWeek = (uint)System.Math.Min((ulong)uint.MaxValue,mybase.stVisibleInfo.ullEnlareMaxSingleGameScoreThisWeek);
            playerbase.stPlayerVisibleBaseInfoForLbsList.dwMaxSingleGameScoreVehicleThisWeek = mybase.stVisibleInfo.dwMaxSingleGameScoreVehicleThisWeek;
            playerbase.stPlayerVisibleBaseInfoForLbsList.szName = mybase.stVisibleInfo.szName;
            playerbase.stPlayerVisibleBaseInfoForLbsList.dwUID = mybase.stVisibleInfo.stID.dwUID;
            playerbase.stPlayerVisibleBaseInfoForLbsList.bGender = mybase.stVisibleInfo.bGender;
            playerbase.stPlayerVisibleBaseInfoForLbsList.bVipLevel = mybase.stVisibleInfo.bVipLevel;
            FillItem(playerbase);
        }
    }


    private void RebuildNearbyMsgItem()
    {
        UInt32 i = 0;
        foreach (var item in ssMailData.m_MailList)
        {
            // Only stranger-type mails become rows.
            if (item.Value.stContent.bType != (byte)ENMMAILTYPE.ENMMAILTYPE_STRANGER)
                continue;
            GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("UI/Normal/ItemNearMsg"));
            go.transform.parent = m_Grid.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            // Each row is named after the server time of its mail's major version number.
            go.name = ssUtil.GetServerSeconds(item.Value.stHead.stVersion.dwMajor).ToString();
            go.GetComponent<ItemNearMsg>().InitNeighbourMsg(item.Value, m_Grid, i);
            m_ItemList[i++] = go;
        }
    }

    public void Visable( bool enable )
    {
        // Rows are rebuilt from cached data before AfterVisible may request new data.
        gameObject.SetActiveRecursively(enable);
        enabled = enable;
        if (enable)
        {
            RebuildWidget();
            AfterVisible();
        }
     }


    public void RebuildWidget()
    {
        foreach (GameObject item in m_ItemList.Values)
        {
            if (item)
            {
                // Detaching before Destroy, which only takes effect at frame end, keeps dead rows
                // out of the grid's Reposition below.
                item.transform.parent = null;
                GameObject.Destroy(item);
            }
        }
        m_ItemList.Clear();

        // Player mode shows the clear-and-exit and message buttons, plus the few-people tip when
        // the last fetch found nobody; message mode hides them and shows the empty placeholder
        // when no stranger mail exists.
        if (mShowType == DisplayType.NeighbourFriend)
        {
            m_objNoMsgShow.SetActiveRecursively(false);
            m_objBackPanel.transform.FindChild("NearPlayer").FindChild("NearBottom").FindChild("ClearAndExit").gameObject.SetActiveRecursively(true);
            m_objBackPanel.transform.FindChild("NearPlayer").FindChild("NearBottom").FindChild("NearMessage").gameObject.SetActiveRecursively(true);
            RebuildNearPlayerItem();
            mFewPeopleTip.SetActiveRecursively(bShowFew);
        }
        else
        {
            mFewPeopleTip.SetActiveRecursively(false);
            m_objBackPanel.transform.FindChild("NearPlayer").FindChild("NearBottom").FindChild("ClearAndExit").gameObject.SetActiveRecursively(false);
            m_objBackPanel.transform.FindChild("NearPlayer").FindChild("NearBottom").FindChild("NearMessage").gameObject.SetActiveRecursively(false);

            RebuildNearbyMsgItem();
            if (m_ItemList.Count == 0)
            {
                m_objNoMsgShow.SetActiveRecursively(true);
            }
            else
            {
                m_objNoMsgShow.SetActiveRecursively(false);
            }
        }
        // Lays out the new rows before the clip panel is set up again.
        m_Grid.Reposition();
        m_Panel.Reposition();
        GetComponent<ClipPanelInitPos>().SetClipPanelInit();

        //刷新了玩家附近的陌生人消息数
        m_MsgNum = 0;
        foreach (MailInfo item in ssMailData.m_MailList.Values)
        {
            if (item.stContent.bType == (byte)ENMMAILTYPE.ENMMAILTYPE_STRANGER)
            {
                m_MsgNum++;
            }
        }
        // The message badge shows the stranger mail count in player mode when it is above zero;
        // message mode always hides it.
        if (m_MsgNum > 0 && mShowType == DisplayType.NeighbourFriend)
        {
            m_NearMessageNum.SetActiveRecursively(true);
            m_NearMessageNum.GetComponentInChildren<UILabel>().text = m_MsgNum.ToString();
        }
        else
        {
            m_NearMessageNum.SetActiveRecursively(false);
        }

    }
    public GameObject m_objBackPanel;
    public GameObject m_objNoMsgShow;


    protected void AfterVisible()
    {
        // Fetches when nothing was fetched yet (timer zero) or more than 600 seconds have passed;
        // otherwise the cached lists stay as they are.
        if (m_GetLocationTimer == 0 || Time.realtimeSinceStartup - m_GetLocationTimer > 600f)
        {
            bShowFew = false;
            mFewPeopleTip.SetActiveRecursively(false);
            ssNearPlayerData.StartGetLocation();
            ssMailData.RequestGetMail(ENMMAILTYPE.ENMMAILTYPE_STRANGER, ResponseGetStrangerMsg,false);
        }

    }
    public void StartGetLocation()
    {
        ssNearPlayerData.StartGetLocation();
    }

    public void OnGetNearPlayerSuccess()
    {
        // Only records the flag; the tip appears on the next RebuildWidget in player mode.
        bShowFew = ssNearPlayerData.m_NearPlayerList.Count == 0;
    }

    public void OnGetNearPlayerFailed()
    {
        
    }


    void Close()
    {
        // From message mode, closing returns to the player list; from the player list it leaves
        // for the home view.
        if (mShowType == DisplayType.StrangeMsg)
        {
            mShowType = DisplayType.NeighbourFriend;
            RebuildWidget();
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
        }
    }

    void OnClearAndExit()
    {
        // Asks the server to delete this player's position and shows a text-less overlay, with its
        // label and background hidden, until the response arrives.
        CSMsg msg = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CSMSGID_REQ_DEL_PLAYER_POSITION );
        Network.Instance.SendCSMsg( ref msg, OnResponseDelPlayerPosition, null );

        MenuLoading.Create( string.Empty );
    }

    void OnResponseDelPlayerPosition( CSMsgResult result, CSMsg msg )
    {
        // Releasing first removes the overlay on every result path.
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.CSMSGRESULT_OK)
        {
            CSResDelPlayerPositionPara para = msg.stMsgPara.stResDelPlayerPositionPara;
            if( ssUtil.IsSuccessfulResponse( para.stResultInfo ) )
            {
                foreach (GameObject item in m_ItemList.Values)
                {
                    item.transform.parent = null;
                    GameObject.Destroy(item);
                }
                m_ItemList.Clear();
				// Resetting the timer makes the next AfterVisible fetch locations again.
				MenuLocation.m_GetLocationTimer = 0;

                ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("ClearLocationError"));
            }
        }
        else
        {
            // Transport-level failures go to the shared network error handler.
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    void OnNearMessage()
    {
        mShowType = DisplayType.StrangeMsg;
        RebuildWidget();
    }

    public void ResponseGetStrangerMsg(CSMsgResult result, CSMsg msg)
    {

        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.CSMSGRESULT_OK)
        {
            CSResGetMailPara para = msg.stMsgPara.stResGetMailPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                for (int i = 0; i < para.wNum; i++)
                {
                    // Mails are keyed by "major,minor" version, e.g. 12 and 3 give "12,3", so a
                    // mail received again overwrites its entry.
                    ssMailData.m_MailList[para.astMailInfo[i].stHead.stVersion.dwMajor.ToString() + "," + para.astMailInfo[i].stHead.stVersion.dwMinor.ToString()] = para.astMailInfo[i];

                }
                // Stores the latest version for this mail type.
                ssMailData.m_MailVersions[(int)para.bType] = para.stCurVersion;
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }
}
