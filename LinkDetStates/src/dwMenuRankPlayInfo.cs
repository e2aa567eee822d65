/*
 * Pop-up with one ranked player's details. Create replaces any open pop-up, stores the friend-list
 * entry and rank index, then OnPreShowPlyaerInfo fills the name, portrait and rank at once. The
 * car team comes straight from local data for the local player, or for anyone else from a server
 * request whose reply ResponseGetPlayerInfo passes to OnShowPlayerInfo. The IsInShowPlayerInfo
 * flag pairs each show request with one OnShowPlayerInfo call, and OnClickItem opens a car tip for
 * a filled slot.
 */
using UnityEngine;
using System;

public class dwMenuRankPlayInfo : MonoBehaviour
{
    public static dwMenuRankPlayInfo m_Current = null;
    public UILabel m_PlayerName = null;
    public UILabel m_PlayerRank = null;
    public UILabel m_PlayerCarTeamLV = null;
    public UITexture m_Portrait = null;
    public GameObject m_CarTeam = null;

    private Protocol.PlayerVisibleBaseInfoForFriendList m_info;
    private int m_RankIndex;
    private Protocol.DriftWorldCombatInfo m_driftWorldCarInfo;
    /// <summary>
    /// True from OnPreShowPlyaerInfo until the matching OnShowPlayerInfo call.
    /// </summary>
    private bool IsInShowPlayerInfo = false;

    public static void Create(Protocol.PlayerVisibleBaseInfoForFriendList info, int RankIndex)
    {
        // This also clears dwMenuRank.isLockPlayerInfo before the new pop-up is set up.
        ReleaseObject(0);

        // 创建Object
        GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwMenuRank_Playinfo")) as GameObject;
        // 挂载到针机的下面
        GameObject objUICamera = ssGame.UICamera.gameObject;
        if (objUICamera != null)
        {
            go.transform.parent = objUICamera.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, -20.0f);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }
        // 初始化
        dwMenuRankPlayInfo item = go.GetComponent<dwMenuRankPlayInfo>();

        m_Current = item;

        // With a null info the object is still created, but it is left unfilled.
        if (m_Current != null && info != null)
        {
            m_Current.m_info = info;
            m_Current.m_RankIndex = RankIndex;
            m_Current.OnPreShowPlyaerInfo();
        }
    }

    public void OnPreShowPlyaerInfo()
    {
        // A second call while a show is pending returns without sending another request.
        if (IsInShowPlayerInfo)
        {
            return;
        }
        IsInShowPlayerInfo = true;

        if ( m_CarTeam )
        {
            // The car team group stays hidden until combat info arrives.
            m_CarTeam.SetActiveRecursively(false);
        }

        // 设置头像
        if (m_Portrait)
        {
            ssNetTextureMgr.Instance.GetPortraitByID(m_info.dwUID, ref m_Portrait, false);
        }

        // 玩家姓名
        if (m_PlayerName)
        {
            m_PlayerName.text = ssUtil.ShortName(ref m_info.szName, 6);
        }
        // 玩家排名
        if (m_PlayerRank)
        {
            // m_RankIndex is zero-based, so index 0 is shown as rank 1.
            m_PlayerRank.text = string.Format(Localization.instance.Get("dwRankIndex"), m_RankIndex + 1);
        }

        // The local player's data is already held locally, so no request is sent, and the level
        // comes from ssPlayerInfo.dwCarTeamLv.
        if (m_info.dwUID == ssPlayerInfo.ID)
        {
            if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
            {
                OnShowPlayerInfo(ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stDriftWorldCombatInfo);

                // 赛车队等级
                if (m_PlayerCarTeamLV)
                {
                    m_PlayerCarTeamLV.text = String.Format(Localization.instance.Get("dwRankCarTeamLV"), ssPlayerInfo.dwCarTeamLv);
                }
            }
        }
        else
        {
            RequestGetPlayerInfo(m_info.dwUID);
        }
    }

    public void OnShowPlayerInfo(Protocol.DriftWorldCombatInfo m_driftWorldCombatInfo)
    {
        // Runs only once per pending show, and a call with no pending show is ignored. The flag is
        // cleared before the null checks below, so a null reply still ends the pending state.
        if (IsInShowPlayerInfo)
        {
            IsInShowPlayerInfo = false;
        }
        else
        {
            return;
        }

        if (m_Current == null)
        {
            return;
        }

        if (m_driftWorldCombatInfo == null)
        {
            return;
        }

        m_driftWorldCarInfo = m_driftWorldCombatInfo;

        if (m_CarTeam)
        {
            m_CarTeam.SetActiveRecursively(true);
        }
        // Slots are children of m_CarTeam named "1" to "5"; at most five cars are drawn even if
        // bDriftCarNum is larger.
        for (int i = 0; i < m_driftWorldCombatInfo.bDriftCarNum && i < 5; i++ )
        {
            string panelName = (i + 1).ToString();

            GameObject evo_item = ((Transform)m_CarTeam.transform.Find(panelName)).gameObject;
            dwItem item = evo_item.GetComponent<dwItem>();

            Protocol.DriftCarRankInfo info = m_driftWorldCombatInfo.astDriftCarRankInfoArray[i];
            if (m_driftWorldCarInfo != null)
            {
                UIButtonMessage[] info_buttonMessage = evo_item.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage o in info_buttonMessage)
                {
                    // Slot clicks are routed here so that OnClickItem receives the slot object as
                    // sender.
                    o.target = this.gameObject;
                }
                item.InitItem(info.dwDriftCarID, SSRes.THINGTYPE.TYPE_DRIFT_CHECI, 0, 0, false, info.bDriftCarQuality, false, false, false, false);
            }
        }
        // Example: with 3 cars, slots "1" to "3" are filled and "4" and "5" are hidden.
        if (m_driftWorldCombatInfo.bDriftCarNum < 5)
        {
            for (int i = m_driftWorldCombatInfo.bDriftCarNum; i < 5; i++ )
            {
                string panelName = (i + 1).ToString();

                GameObject evo_item = ((Transform)m_CarTeam.transform.Find(panelName)).gameObject;
                if (evo_item)
                {
                    evo_item.SetActiveRecursively(false);
                }
            }
        }
    }

    public void RequestGetPlayerInfo(uint m_playerID)
    {
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.ID_CS_REQ_GET_PLAYER_VISIBLE_INFO);
        Protocol.CSReqGetPlayerVisibleInfoPara para = msg.stMsgPara.stReqGetPlayerVisibleInfoPara;
        para.dwUID = m_playerID;
        // ResponseGetPlayerInfo handles the reply; a loading overlay is shown until it arrives.
        Network.Instance.SendCSMsg(ref msg, ResponseGetPlayerInfo, null);

        MenuLoading.Create(string.Empty);
    }

    private void ResponseGetPlayerInfo(CSMsgResult result, Protocol.CSMsg msg)
    {
        // The overlay is removed before the result is checked, so every reply path clears it.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Ret_Success)
        {
            Protocol.CSResGetPlayerVisibleInfoPara para = msg.stMsgPara.stResGetPlayerVisibleInfoPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (para.stInfo != null)
                {
                    // 赛车队等级
                    int iCarTeamLv = dwCarTeamGradeData.GetCarTeamLvByExp(para.stInfo.ullDriftExp);
                    if (m_PlayerCarTeamLV)
                    {
                        m_PlayerCarTeamLV.text = String.Format(Localization.instance.Get("dwRankCarTeamLV"), iCarTeamLv);
                    }
                    if (m_Current != null)
                    {
                        OnShowPlayerInfo(para.stInfo.stDriftWorldCombatInfo);
                    }
                }
                else
                {
                    ssLogger.LogWarning("para.stResultInfo error!");
                }
            }
            else
            {
                // A server-side failure shows a pop-up with the tip text for the result.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            }
        }
        else
        {
            // A transport failure goes to the network's default error handling.
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    void OnClose()
    {
        ReleaseObject(0);
    }

    public static void ReleaseObject(float delay = 0)
    {
        // Cleared even when no pop-up exists, so the ranking list can open details again.
        dwMenuRank.isLockPlayerInfo = false;
        if (m_Current != null)
        {
            // The object is destroyed after delay seconds, but m_Current is cleared at once.
            Destroy(m_Current.gameObject, delay);
            m_Current = null;
        }
    }

    void OnClickItem(GameObject sender)
    {
        // The sender's name is the 1-based slot number; for example, slot "2" reads
        // astDriftCarRankInfoArray[1].
        uint Index = uint.Parse(sender.name);
        if (m_driftWorldCarInfo != null && Index > 0 && Index <= m_driftWorldCarInfo.bDriftCarNum)
        {
            GameObject go = Instantiate(Resources.Load("UI/DriftWorld/dwCarTips")) as GameObject;
            go.transform.parent = transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, -5.0f);
            Protocol.DriftCarRankInfo desc = m_driftWorldCarInfo.astDriftCarRankInfoArray[Index - 1];
            uint thingID = m_driftWorldCarInfo.astDriftCarRankInfoArray[Index - 1].dwDriftCarID;
            // The tip's thing type comes from the profile's thing table for that car ID, not from
            // the rank info.
            sbyte thingType = ssPlayerProfile.Instance.m_ThingData[thingID].chType;
            go.GetComponent<dwCarTips>().Init(thingID, (SSRes.THINGTYPE)thingType, 0, desc.bDriftCarQuality);
        }
    }
}
