using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// Friend challenge (PVP) state: the challenge list from the server and the two sides of the
/// challenge being raced.
/// </summary>
public class ssPvpData
{
    /// <summary>
    /// Both sides of the current challenge.
    /// </summary>
    public class PvpInfo
    {
        public uint m_SelfID;
        public string m_SelfName;
        public string m_SelfURL;
        public uint m_SelfCarID;
        public uint m_SelfRacerID;
        public long m_SelfScore;
        public uint m_SelfAwardGold;
        public uint m_OthorID;
        public string m_OthorName;
        public long m_OthorScore;
        public uint m_OthorCarID;
        public uint m_OthorRacerID;
        public uint m_OthorAwardGold;
        public bool m_Win;
    }

    public static PvpInfo m_PvpInfo = new PvpInfo();
    public static List<STFriendChallengeInfo> m_FriendChallengeList = new List<STFriendChallengeInfo>();
    /// <summary>
    /// Time (realtimeSinceStartup) of the last challenge list; -1 before the first.
    /// </summary>
    public static float lastRefreshChallengeListTime = -1f;

    /// <summary>
    /// The challenge entry of that friend and type, or null.
    /// </summary>
    public static STFriendChallengeInfo GetChallengeInfo(uint friendUID, FRIEND_CHALLENGE_INFO_TYPE type)
    {
        for (int i = 0; i < m_FriendChallengeList.Count; ++i)
        {
            STFriendChallengeInfo info = m_FriendChallengeList[i];
            if (info != null && info.dwFriendUID == friendUID && info.bInfoType == (byte)type)
            {
                return info;
            }
        }
        return null;
    }

    /// <summary>
    /// Sets the race mode and the rival side of the challenge from the friend's info; the rival's
    /// score is the one of a challenge already sent to the player, else the friend's best of the
    /// week.
    /// </summary>
    public static void SetPvpInfo(GameMode mode, PlayerVisibleBaseInfoForFriendList friend)
    {
        ssPlayerInfo.m_RaceMode = mode;
        m_PvpInfo.m_Win = false;
        m_PvpInfo.m_SelfScore = 0;
        m_PvpInfo.m_SelfAwardGold = 0;
        m_PvpInfo.m_OthorAwardGold = 0;
        if (friend == null)
        {
            return;
        }
        m_PvpInfo.m_OthorID = friend.dwUID;
        m_PvpInfo.m_OthorName = StringUtility.UTF8BytesToString(ref friend.szName);
        m_PvpInfo.m_OthorCarID = friend.dwMaxSingleGameScoreVehicleThisWeek;
        m_PvpInfo.m_OthorRacerID = friend.dwCurRacerID;
        m_PvpInfo.m_OthorScore = (long)friend.ullEnlareMaxSingleGameScoreThisWeek;
        for (int i = 0; i < m_FriendChallengeList.Count; ++i)
        {
            STFriendChallengeInfo info = m_FriendChallengeList[i];
            if (info != null && info.dwFriendUID == friend.dwUID && info.stData.stFriendData.dwScore > 0)
            {
                m_PvpInfo.m_OthorScore = info.stData.stFriendData.dwScore;
                m_PvpInfo.m_OthorCarID = info.stData.stFriendData.dwVehicleID;
                break;
            }
        }
    }

    /// <summary>
    /// Fetches the challenge list; part of the player info task queue.
    /// </summary>
    public static void RequestGetFriendChallengeInfo()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETFRIENDCHALLENGEINFO);
        Network.Instance.SendCSMsg(ref msg, ResponseGetFriendChallengeInfo);
    }

    static void ResponseGetFriendChallengeInfo(CSMsgResult result, CSMsg msg)
    {
        ssPlayerInfo.Instance.FinishCurrentTask();
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResGetFriendChallengeInfoPara para = msg.stMsgPara.stResGetFriendChallengeInfoPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            return;
        }
        m_FriendChallengeList.Clear();
        for (int i = 0; i < para.bInfoNum; ++i)
        {
            m_FriendChallengeList.Add(para.astChallengeInfo[i]);
        }
        lastRefreshChallengeListTime = Time.realtimeSinceStartup;
        MenuComponent<MenuPVP>.Refresh();
    }

    /// <summary>
    /// Asks the server to delete the entry at that index of the challenge list.
    /// </summary>
    public static void RequestDeleteChallengeInfo(int index)
    {
        if (index < 0 || index >= m_FriendChallengeList.Count)
        {
            return;
        }
        STFriendChallengeInfo info = m_FriendChallengeList[index];
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQDELFRIENDCHALLENGEINFO);
        CSReqDelFriendChallengeInfoPara para = msg.stMsgPara.stReqDelFriendChallengeInfoPara;
        para.dwFriendUID = info.dwFriendUID;
        para.bInfoType = info.bInfoType;
        Network.Instance.SendCSMsg(ref msg, ResponseDeleteChallengeInfo);
        MenuLoading.Create(string.Empty);
    }

    static void ResponseDeleteChallengeInfo(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.NoError || msg == null)
        {
            return;
        }
        CSResDelFriendChallengeInfoPara para = msg.stMsgPara.stResDelFriendChallengeInfoPara;
        if (!ssUtil.IsSuccessfulResponse(para.stResultInfo))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(para.stResultInfo));
            return;
        }
        STFriendChallengeInfo info = GetChallengeInfo(para.dwFriendUID, (FRIEND_CHALLENGE_INFO_TYPE)para.bInfoType);
        if (info != null)
        {
            m_FriendChallengeList.Remove(info);
        }
        MenuComponent<MenuPVP>.Refresh();
    }
}
