/*
 * Caches the local player's guild (motorcade) state in static fields and wraps each guild server
 * call as a request/response pair. Every Req method builds a CSMsg through
 * ssProtocolUtility.BuildCSMsg, fills its parameter block and sends it through Network.Instance
 * with the matching Res method as callback. Each Res method checks the transport result, then the
 * server result info, then writes the static caches and refreshes whichever guild menus exist; on
 * failure it shows a pop-up instead. Member, applicant, log and chat UIDs feed
 * ReqGetBatchNamePortrait, which fills the shared name/portrait cache, and Reset clears most of
 * the state on leaving a guild.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Protocol;
using UnityEngine;

// 车队系统相关 0720

public class ssMotorcadeData
{
    public ssMotorcadeData()
    {
    }

    public static uint m_dwVersion = 0;
    /// <summary>
    /// Backing field for m_GuildCfg. The getter swaps null for an empty GuildCfg, so reading the
    /// property never yields null, even after the setter has been given null.
    /// </summary>
    static Protocol.GuildCfg _GuildCfg = null;
    public static GuildCfg m_GuildCfg
    {
        get
        {
            if (_GuildCfg == null) _GuildCfg = new GuildCfg();
            return _GuildCfg;
        }
        set
        {
            _GuildCfg = value;
        }
    }

    /// <summary>
    /// Cached full info of the player's own guild, replaced wholesale by ResGetMyGuildInfo and
    /// ResCreateGuild. Reading it never yields null; an empty GuildInfo is returned before the
    /// first reply arrives.
    /// </summary>
    static Protocol.GuildInfo _MyGuildInfo = null;
    public static Protocol.GuildInfo m_MyGuildInfo
    {
        get
        {
            if (_MyGuildInfo == null) _MyGuildInfo = new GuildInfo();
            return _MyGuildInfo;
        }
        set
        {
            _MyGuildInfo = value;
        }
    }

    /// <summary>
    /// The player's own entry among the guild members. It is picked out by matching ssPlayerInfo.ID
    /// while the member list is rebuilt, and its title is also patched locally in ResMemberAppoint.
    /// </summary>
    static Protocol.GuildMember _SelfMemberInfo = null;
    public static Protocol.GuildMember m_SelfMemberInfo
    {
        get 
        {
            if (_SelfMemberInfo == null) _SelfMemberInfo = new GuildMember();
            return _SelfMemberInfo; 
        }
        set 
        {
            _SelfMemberInfo = value;
        }
    }

    /// <summary>
    /// Result of the last guild search. Null means nothing was found or the search failed, and both
    /// ResFindGuild and ResJoinGuild branch on that.
    /// </summary>
    public static Protocol.GuildBriefInfo m_FindResult = null;

    /// <summary>
    /// Filled only from GUILD_LIST_RECOMMEND replies; ResJoinGuild searches it by guild ID to find
    /// the row to update.
    /// </summary>
    public static List<Protocol.GuildBriefInfo> m_RecommendList = new List<Protocol.GuildBriefInfo>();

    /// <summary>
    /// Filled only from GUILD_LIST_WORLD replies, together with m_MyGuildRank and m_MyGuildRankInfo
    /// taken from the same message.
    /// </summary>
    public static List<Protocol.GuildBriefInfo> m_GuildListWorld = new List<Protocol.GuildBriefInfo>();

    /// <summary>
    /// The player's guild rank from the world list reply, cast from an unsigned value; Reset sets
    /// it back to 0.
    /// </summary>
    public static int m_MyGuildRank = 0;
    static Protocol.GuildBriefInfo _MyGuildRankInfo = null;
    public static Protocol.GuildBriefInfo m_MyGuildRankInfo
    {
        get
        {
            if (_MyGuildRankInfo == null) _MyGuildRankInfo = new GuildBriefInfo();
            return _MyGuildRankInfo;
        }
        set
        {
            _MyGuildRankInfo = value;
        }
    }

    /// <summary>
    /// Pending join applications keyed by applicant UID, so a UID that appears twice in a reply
    /// keeps only its last entry.
    /// </summary>
    public static Dictionary<uint, Protocol.GuildApplyItem> m_GuildApplyArray = new Dictionary<uint, Protocol.GuildApplyItem>();

    public static List<Protocol.GuildMember> m_GuildMember = new List<Protocol.GuildMember>();

    /// <summary>
    /// Guild chat, newest first after sorting by descending dwSeq, and capped at 50 entries by
    /// ProcessMsg.
    /// </summary>
    public static List<Protocol.GuildChatMsg> m_ChatMsg = new List<Protocol.GuildChatMsg>();

    /// <summary>
    /// Name and portrait cache keyed by UID. ResGetBatchNamePortrait fills it and
    /// ReqGetBatchNamePortrait consults it to skip known UIDs. Reset does not clear it, so entries
    /// persist across guilds.
    /// </summary>
    public static Dictionary<uint, Protocol.UserNamePortrait> m_UserNamePortrait = new Dictionary<uint, UserNamePortrait>();

    /// <summary>
    /// IDs already acted on in this session. ResJoinGuild appends the guild ID it applied to, and
    /// Reset clears all three lists.
    /// </summary>
    public static List<uint> m_AlreadyApplyList = new List<uint>();
    public static List<uint> m_AlreadyAddFriendList = new List<uint>();
    public static List<uint> m_AlreadyInviteList = new List<uint>();

    /// <summary>
    /// Unread guild chat count, read live from the chat data's per-channel counter for the guild
    /// channel rather than stored here.
    /// </summary>
    public static int m_MsgNumTips
    {
        get
        {
            return ssChatData.m_NewMsgCntDict[Protocol.CHAT_CHANNEL_TYPE.CHAT_CHANNEL_GUILD];
        }
    }
    /// <summary>
    /// Cleared by Reset along with the rest of the guild state.
    /// </summary>
    public static bool m_AgreeJoinGuildRedPoint = false;

    /// <summary>
    /// Returns the guild state to its no-guild form. The player's visible guild ID goes to 0 when
    /// base info exists, the single-object caches become fresh empty objects, and the lists, rank
    /// and flag are cleared. The config and the name/portrait cache are left untouched.
    /// </summary>
    public static void Reset()
    {
        if (ssPlayerInfo.m_SelfPlayerBaseInfo != null)
        {
            ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID = 0;
        }
        m_MyGuildInfo = new GuildInfo();
        m_SelfMemberInfo = new GuildMember();
        m_FindResult = null;
        m_RecommendList.Clear();
        m_GuildListWorld.Clear();
        m_MyGuildRank = 0;
        m_MyGuildRankInfo = new GuildBriefInfo();
        m_GuildApplyArray.Clear();
        m_GuildMember.Clear();
        m_ChatMsg.Clear();
        m_AlreadyApplyList.Clear();
        m_AlreadyAddFriendList.Clear();
        m_AlreadyInviteList.Clear();
        m_AgreeJoinGuildRedPoint = false;
    }

    /// <summary>
    /// Comparison for List.Sort that orders members descending by dwVitality, then ullMaxScore64,
    /// then dwLastLogin; returning 1 when A is smaller places A after B. Example: vitality 10
    /// against 20 returns 1, so the member with 20 sorts first. Equal vitality falls through to
    /// score, and equal values on all three keys return 0.
    /// </summary>
    public static int SortByMember(Protocol.GuildMember A, Protocol.GuildMember B)
    {
        if (A.dwVitality < B.dwVitality)
        {
            return 1;
        }
        else if (A.dwVitality > B.dwVitality)
        {
            return -1;
        }

        // Ties on vitality are broken by placing the higher maximum score first.
        if (A.ullMaxScore64 < B.ullMaxScore64)
        {
            return 1;
        }
        else if (A.ullMaxScore64 > B.ullMaxScore64)
        {
            return -1;
        }

        // The last tie-break places the larger dwLastLogin value first.
        if (A.dwLastLogin < B.dwLastLogin)
        {
            return 1;
        }
        else if (A.dwLastLogin > B.dwLastLogin)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Requests the full info of the player's own guild with no parameters. ResGetMyGuildInfo
    /// rebuilds members, applications and names from the reply, and several other handlers call
    /// this to resynchronise after a change.
    /// </summary>
    public static void ReqGetMyGuildInfo()
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_GETMYGUILDINFO);
        CSReqGetMyGuildInfo req = cs.stMsgPara.stReqGetMyGuildInfo;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResGetMyGuildInfo));
    }

    /// <summary>
    /// Handles the full guild info reply. On success it overwrites the cached info and the player's
    /// visible guild ID. A guild ID of 0 means no guild and sends the UI home. Otherwise it
    /// rebuilds the apply map, the sorted member list and the set of UIDs for name lookup, then
    /// refreshes the open motorcade menus.
    /// </summary>
    public static void ResGetMyGuildInfo(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResGetMyGuildInfo res = msg.stMsgPara.stResGetMyGuildInfo;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                m_MyGuildInfo = res.stGuildInfo;
                // The visible guild ID mirrors the reply, so a 0 here both signals no guild and
                // clears the player's shown membership.
                ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID = m_MyGuildInfo.stBriefInfo.dwGuildID;
                if (ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID == 0)
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
                }
                else
                {
                    // Collects every UID whose name or portrait the guild screens may show;
                    // ReqGetBatchNamePortrait later filters out repeats between applicants and
                    // members.
                    List<uint> nameportraitUID = new List<uint>();
                    // Cleared before the refill, so applicants handled elsewhere disappear. Only
                    // the first bApplyNum entries of the reply array are read.
                    m_GuildApplyArray.Clear();
                    for (int i = 0; i < res.stGuildInfo.bApplyNum; ++i)
                    {
                        m_GuildApplyArray[res.stGuildInfo.astApplyList[i].dwUID] = res.stGuildInfo.astApplyList[i];
                        nameportraitUID.Add(res.stGuildInfo.astApplyList[i].dwUID);
                    }

                    m_GuildMember.Clear();
                    for (int i = 0; i < res.stGuildInfo.bMemberNum; ++i)
                    {
                        m_GuildMember.Add(res.stGuildInfo.astMember[i]);
                        nameportraitUID.Add(res.stGuildInfo.astMember[i].dwUID);
                        // The member whose UID equals the local player's ID becomes
                        // m_SelfMemberInfo; if none matches, the previous value stays.
                        if (ssPlayerInfo.ID == res.stGuildInfo.astMember[i].dwUID)
                        {
                            m_SelfMemberInfo = res.stGuildInfo.astMember[i];
                        }
                    }
                    // Sorted after the whole list is filled, so the menus show members ordered by
                    // vitality, score and last login.
                    m_GuildMember.Sort(SortByMember);

                    // Each log entry can name up to two players, in dwLogParam1 and dwLogParam2.
                    // Weekly rank logs are skipped, so their params are never looked up as UIDs.
                    for (int i = 0; i < res.stGuildInfo.bLogNum; ++i)
                    {
                        GuildLog log = res.stGuildInfo.astGuildLog[i];
                        if (log.bLogType == (byte)GUILD_LOG_TYPE.GUILD_LOG_WEEKLYRANK)
                        {
                            continue;
                        }

                        // A param of 0 counts as empty, and the Contains check keeps each UID once
                        // in the collected list.
                        if (log.dwLogParam1 != 0 &&
                            !nameportraitUID.Contains(log.dwLogParam1))
                        {
                            nameportraitUID.Add(log.dwLogParam1);
                        }

                        if (log.dwLogParam2 != 0 &&
                            !nameportraitUID.Contains(log.dwLogParam2))
                        {
                            nameportraitUID.Add(log.dwLogParam2);
                        }
                    }

                    // The name lookup is only sent here, so the menus refreshed below may draw
                    // before the names arrive in m_UserNamePortrait.
                    ReqGetBatchNamePortrait(nameportraitUID);
                    // Only the menu matching the current garage UI state is rebuilt, and only if
                    // an instance of it exists.
                    if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_RAID)
                    {
                        if (MenuComponent<MenuMotorcadeRaid>.HasInstance)
                        {
                            MenuComponent<MenuMotorcadeRaid>.Instance.RebuildWidget();
                        }
                    }
                    if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MOTORCADE_HOME)
                    {
                        if (MenuComponent<MenuMotorcadeHome>.HasInstance)
                        {
                            MenuComponent<MenuMotorcadeHome>.Refresh();
                        }
                    }
                    // The manager menu is refreshed whenever it exists, whatever the UI state, so
                    // its member count, offer tab and member tab reflect the new lists.
                    if (MenuComponent<MenuMotorcadeMgr>.HasInstance)
                    {
                        MenuComponent<MenuMotorcadeMgr>.Instance.RefreshMemberNum();
                        MenuComponent<MenuMotorcadeMgr>.Instance.m_MenuOffer.Refresh();
                        MenuComponent<MenuMotorcadeMgr>.Instance.m_MenuMember.Refresh();
                    }
                }
            }
            else
            {
                // GUILD_ERROR_KICOUT clears the cached guild ID and shows a pop-up whose confirm
                // callback is the top menu's OnBackToGarage. Other errors show the server's tip
                // text.
                if (res.stResultInfo.wID == (ushort)GuildError.GUILD_ERROR_KICOUT)
                {
                    if (m_MyGuildInfo != null)
                    {
                        m_MyGuildInfo.stBriefInfo.dwGuildID = 0;
                    }
                    MenuPopUp.Create(MenuPopUp.eStyle.Done,
                        MenuComponent<MenuMotorcadeTop>.Instance.OnBackToGarage, null, Localization.instance.Get("QuitGuildSuccess"));
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done,
                        null, string.Empty, string.Empty,
                        ssUtil.GetTipsString(res.stResultInfo));
                }
            }
        }
        else
        {
            // A failed transport result is shown as the localized text keyed by the result's enum
            // name.
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Asks for one guild list. The type is sent as a byte and echoed back in bListType, which
    /// decides which cache ResGetGuildList fills.
    /// </summary>
    public static void ReqGetGuildList(GUILD_LIST_TYPE type)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_GETGUILDLIST);
        CSReqGetGuildList req = cs.stMsgPara.stReqGetGuildList;
        req.bListType = (byte)type;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResGetGuildList));
    }

    /// <summary>
    /// Handles a guild list reply. A recommend list replaces m_RecommendList and refreshes the join
    /// menu. A world list replaces m_GuildListWorld and also stores the player's own guild entry
    /// and rank before refreshing the rank menu. Any other list type is accepted and ignored.
    /// </summary>
    public static void ResGetGuildList(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResGetGuildList res = msg.stMsgPara.stResGetGuildList;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                if (res.bListType == (byte)GUILD_LIST_TYPE.GUILD_LIST_RECOMMEND)
                {
                    m_RecommendList.Clear();
                    for (int i = 0; i < res.bGuildNum; ++i)
                    {
                        m_RecommendList.Add(res.astBriefInfo[i]);
                    }
                    if (MenuComponent<MenuMotorcadeJoin>.HasInstance)
                    {
                        MenuComponent<MenuMotorcadeJoin>.Refresh();
                    }
                }
                else if (res.bListType == (byte)GUILD_LIST_TYPE.GUILD_LIST_WORLD)
                {
                    m_GuildListWorld.Clear();
                    for (int i = 0; i < res.bGuildNum; ++i)
                    {
                        m_GuildListWorld.Add(res.astBriefInfo[i]);
                    }
                    // The player's own guild rank data arrives only with the world list, so it is
                    // updated only on this branch.
                    m_MyGuildRankInfo = res.stMyInfo;
                    m_MyGuildRank = (int)res.dwMyRank;
                    if (MenuComponent<MenuMotorcadeRank>.HasInstance)
                    {
                        MenuComponent<MenuMotorcadeRank>.Refresh();
                    }
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Sends a create request with the icon, the trophy cost and the guild name converted into the
    /// request's UTF-8 byte buffer. It then shows a loading overlay, which ResCreateGuild releases
    /// first.
    /// </summary>
    public static void ReqCreateGuild(byte iconID, UInt16 cost, string guildName)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_CREATGUILD);
        CSReqCreateGuild req = cs.stMsgPara.stReqCreateGuild;
        req.bIconID = iconID;
        req.wTrophy = cost;
        StringUtility.StringToUTF8Bytes(guildName, ref req.szGuildName);
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResCreateGuild));

        MenuLoading.Create(string.Empty);
    }

    public static void ResCreateGuild(CSMsgResult result, CSMsg msg)
    {
        // The overlay is released before any branch, so it comes down whatever the result.
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.Success)
        {
            CSResCreateGuild res = msg.stMsgPara.stResCreateGuild;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                // The money-use array is indexed by cost type. Trophies are overwritten only when
                // some were spent, and then with the server's remaining value. Example: dwUseValue
                // 500 and dwRemainValue 1200 set Trophy to 1200; a use of 0 leaves Trophy
                // unchanged.
                if (res.stMoneyUseInfoArray.astMoneyUseInfo[(int)CostType.TYPE_TROPHY].dwUseValue > 0)
                {
                    ssPlayerInfo.Trophy = (int)res.stMoneyUseInfoArray.astMoneyUseInfo[(int)CostType.TYPE_TROPHY].dwRemainValue;
                }

                m_MyGuildInfo = res.stGuildInfo;
                ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID = m_MyGuildInfo.stBriefInfo.dwGuildID;

                // Same member rebuild as in ResGetMyGuildInfo, but applications and logs are not
                // read from this reply.
                List<uint> nameportraitUID = new List<uint>();
                m_GuildMember.Clear();
                for (int i = 0; i < res.stGuildInfo.bMemberNum; ++i)
                {
                    m_GuildMember.Add(res.stGuildInfo.astMember[i]);
                    nameportraitUID.Add(res.stGuildInfo.astMember[i].dwUID);
                    if (ssPlayerInfo.ID == res.stGuildInfo.astMember[i].dwUID)
                    {
                        m_SelfMemberInfo = res.stGuildInfo.astMember[i];
                    }
                }
                m_GuildMember.Sort(SortByMember);
                ReqGetBatchNamePortrait(nameportraitUID);

                // The create menu switches to its done view only after the caches above are
                // filled.
                if (MenuComponent<MenuMotorcadeCreate>.HasInstance)
                {
                    MenuComponent<MenuMotorcadeCreate>.Instance.ShowCreateDone();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Searches by guild ID and name together, both sent as given; the reply is stored in
    /// m_FindResult.
    /// </summary>
    public static void ReqFindGuild(uint guildID, string guildName)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_FINDGUILD);
        CSReqFindGuild req = cs.stMsgPara.stReqFindGuild;
        req.dwGuildID = guildID;
        StringUtility.StringToUTF8Bytes(guildName, ref req.szGuildName);
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResFindGuild));

        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// On success a null brief info is shown as not found. On failure the result is cleared, so
    /// later checks of m_FindResult, such as the one in ResJoinGuild, do not act on a stale guild.
    /// </summary>
    public static void ResFindGuild(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.Success)
        {
            CSResFindGuild res = msg.stMsgPara.stResFindGuild;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                m_FindResult = res.stBriefInfo;
                if (MenuComponent<MenuMotorcadeFind>.HasInstance)
                {
                    if (m_FindResult == null)
                    {
                        MenuComponent<MenuMotorcadeFind>.Instance.ShowNotFindResult();
                    }
                    else
                    {
                        MenuComponent<MenuMotorcadeFind>.Instance.ShowResult();
                    }
                }
            }
            else
            {
                m_FindResult = null;
                if (MenuComponent<MenuMotorcadeFind>.HasInstance)
                {
                    MenuComponent<MenuMotorcadeFind>.Instance.ShowNotFindResult();
                }
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Sends the guild ID in both dwGuildID and dwIndex; ResJoinGuild reads dwIndex back from the
    /// reply to know which guild the answer is for.
    /// </summary>
    public static void ReqJoinGuild(uint guildID)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_JOINGUILD);
        CSReqJoinGuild req = cs.stMsgPara.stReqJoinGuild;
        req.dwGuildID = guildID;
        req.dwIndex = guildID;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResJoinGuild));

        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// Handles a join reply and records the applied guild ID in m_AlreadyApplyList. A nonzero
    /// dwGuildID in the reply is treated as membership and switches to the guild home. A 0 leaves
    /// the request pending and only updates the join and find rows.
    /// </summary>
    public static void ResJoinGuild(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.Success)
        {
            CSResJoinGuild res = msg.stMsgPara.stResJoinGuild;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                // Finds the row of the applied guild in the recommend list. If the guild is
                // absent, the loop ends with index equal to m_RecommendList.Count (for example 10
                // for a 10-entry list), and that value is what SetItemState receives.
                int index = 0;
                for (; index < m_RecommendList.Count; ++index)
                {
                    if (m_RecommendList[index].dwGuildID == res.dwIndex)
                    {
                        break;
                    }
                }
                m_AlreadyApplyList.Add(res.dwIndex);
                if(res.dwGuildID != 0)
                {
                    // Sets the visible guild ID before the follow-up requests, which load the
                    // guild info, fetch chat from sequence 0 and enable chat push.
                    ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwGuildID = res.dwGuildID;

                    ReqGetMyGuildInfo();
                    ReqGetChatMsg(0);
                    ReqEnableMsgPush(GUILD_MSGPUSH_TYPE.GUILD_MSGPUSH_CHAT);
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
                }
                else
                {
                    if (MenuComponent<MenuMotorcadeJoin>.HasInstance)
                    {
                        MenuComponent<MenuMotorcadeJoin>.Instance.SetItemState(index);
                    }
                    if (m_FindResult != null && MenuComponent<MenuMotorcadeFind>.HasInstance)
                    {
                        MenuComponent<MenuMotorcadeFind>.Instance.SetItemState();
                    }
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Sends a leader's decision on an applicant; the bool maps to the agree or refuse flag byte.
    /// </summary>
    public static void ReqAgreeJoinGuild(uint uid, bool agree)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_AGREEJOINGUILD);
        CSReqAgreeJoinGuild req = cs.stMsgPara.stReqAgreeJoinGuild;
        req.dwUID = uid;
        req.bResult = agree ? ((byte)GuildAgreeFlag.AGREEJOINGUILD) : ((byte)GuildAgreeFlag.REFUSEJOINGUILD);
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResAgreeJoinGuild));

        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// On success it refetches the full guild info, which rebuilds both the apply map and the
    /// member list. On failure it refreshes the offer tab from the existing cache and shows the
    /// error.
    /// </summary>
    public static void ResAgreeJoinGuild(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();

        if (result == CSMsgResult.Success)
        {
            CSResAgreeJoinGuild res = msg.stMsgPara.stResAgreeJoinGuild;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                ReqGetMyGuildInfo();
            }
            else
            {
                if (MenuComponent<MenuMotorcadeMgr>.HasInstance)
                {
                    MenuComponent<MenuMotorcadeMgr>.Instance.m_MenuOffer.Refresh();
                }
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Requests a new title for a member; the duty enum is sent as a byte.
    /// </summary>
    public static void ReqMemberAppoint(uint uid, GUILD_DUTY_TYPE type)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_MEMBERAPPOINT);
        CSReqMemberAppoint req = cs.stMsgPara.stReqMemberAppoint;
        req.dwUID = uid;
        req.bTitle = (byte)type;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResMemberAppoint));
    }

    /// <summary>
    /// Applies an appointment locally instead of refetching. If another UID gets the chairman
    /// title, the local player's entry and m_SelfMemberInfo are demoted to team leader. The
    /// target's entry takes the new title, except that GUILD_DUTY_MEMBER removes it from the list
    /// and lowers the member count. On failure the error is shown and the full info is refetched to
    /// resynchronise.
    /// </summary>
    public static void ResMemberAppoint(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResMemberAppoint res = msg.stMsgPara.stResMemberAppoint;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                for (int i = 0; i < m_GuildMember.Count; ++i)
                {
                    if (m_GuildMember[i].dwUID == ssPlayerInfo.ID && 
                        res.dwUID != ssPlayerInfo.ID && res.bTitle == (byte)GUILD_DUTY_TYPE.GUILD_DUTY_CHAIRMAN)
                    {
                        m_GuildMember[i].bTitle = (byte)GUILD_DUTY_TYPE.GUILD_DUTY_TEAMLEADER;
                        ssMotorcadeData.m_SelfMemberInfo.bTitle = (byte)GUILD_DUTY_TYPE.GUILD_DUTY_TEAMLEADER;
                    }

                    if (m_GuildMember[i].dwUID == res.dwUID)
                    {
                        if (res.bTitle == (byte)GUILD_DUTY_TYPE.GUILD_DUTY_MEMBER)
                        {
                            // Removing an entry shifts the later ones, so the loop stops at once.
                            // No other entry needs changing in this case, because the demotion
                            // above applies only to a chairman title.
                            m_GuildMember.RemoveAt(i);
                            m_MyGuildInfo.stBriefInfo.bMemberNum -= 1;
                            if (MenuComponent<MenuMotorcadeMgr>.HasInstance)
                            {
                                MenuComponent<MenuMotorcadeMgr>.Instance.RefreshMemberNum();
                            }
                            break;
                        }
                        else
                        {
                            m_GuildMember[i].bTitle = res.bTitle;
                        }
                    }
                }

                // The member tab is refreshed on every success, whether an entry changed, was
                // removed or no UID matched.
                if (MenuComponent<MenuMotorcadeMgr>.HasInstance)
                {
                    MenuComponent<MenuMotorcadeMgr>.Instance.m_MenuMember.Refresh();
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
                ReqGetMyGuildInfo();
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Leaves the guild; the request carries no parameters.
    /// </summary>
    public static void ReqQuitGuild()
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_QUITGUILD);
        CSReqQuitGuild req = cs.stMsgPara.stReqQuitGuild;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResQuitGuild));
    }

    /// <summary>
    /// On success it wipes the local guild state through Reset before returning to the garage home.
    /// GUILD_ERROR_KICOUT is handled the same way as in ResGetMyGuildInfo.
    /// </summary>
    public static void ResQuitGuild(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResQuitGuild res = msg.stMsgPara.stResQuitGuild;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                Reset();
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
            }
            else
            {
                if(res.stResultInfo.wID == (ushort)GuildError.GUILD_ERROR_KICOUT)
                {
                    if (m_MyGuildInfo != null)
                    {
                        m_MyGuildInfo.stBriefInfo.dwGuildID = 0;
                    }
                    MenuPopUp.Create(MenuPopUp.eStyle.Done,
                        MenuComponent<MenuMotorcadeTop>.Instance.OnBackToGarage, null, Localization.instance.Get("QuitGuildSuccess"));
                }
                else
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.Done,
                        null, string.Empty, string.Empty,
                        ssUtil.GetTipsString(res.stResultInfo));
                }
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Sends the guild settings: icon, join flag, minimum level, minimum score, and the notice text
    /// converted into the request's UTF-8 buffer.
    /// </summary>
    public static void ReqSetGuildInfo(byte iconID, byte joinType, byte joinLevel, uint joinScore, string notice)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_SETGUILDINFO);
        CSReqSetGuildInfo req = cs.stMsgPara.stReqSetGuildInfo;
        req.bIconID = iconID;
        req.bJoinFlag = joinType;
        req.bJoinLevel = joinLevel;
        req.dwJoinScore = joinScore;
        StringUtility.StringToUTF8Bytes(notice, ref req.szNotice);
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResSetGuildInfo));
    }

    /// <summary>
    /// On success the settings tab confirms its edited values and a done pop-up is shown. On
    /// failure the error pop-up is shown and the UI is sent back to the guild home.
    /// </summary>
    public static void ResSetGuildInfo(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResSetGuildInfo res = msg.stMsgPara.stResSetGuildInfo;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                if (MenuComponent<MenuMotorcadeMgr>.HasInstance)
                {
                    MenuComponent<MenuMotorcadeMgr>.Instance.m_MenuSetting.ConfrimSetting();
                }
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty, Localization.instance.Get("GuildSettingDone"));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));

                ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Posts a chat line. The reply does nothing on success, so the line reaches m_ChatMsg only
    /// through a later push or chat fetch.
    /// </summary>
    public static void ReqSendChatMsg(string str)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_SENDCHATMSG);
        CSReqSendChatMsg req = cs.stMsgPara.stReqSendChatMsg;
        StringUtility.StringToUTF8Bytes(str, ref req.szChatMsg);
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResSendChatMsg));
    }

    public static void ResSendChatMsg(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResSendChatMsg res = msg.stMsgPara.stResSendChatMsg;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Adds one notify entry to the chat cache; only GUILD_NTY_CHAT is handled and other types are
    /// dropped. The entry goes to the front, and once the count passes 50 the last element is
    /// removed, so at most 50 remain. Example: with 50 entries, a new one makes 51 and index 50 is
    /// removed. The home menu's chat count is refreshed after each message.
    /// </summary>
    public static void ProcessMsg(GuildNtyMsg msg)
    {
        if (msg.bNtyType == (byte)GUILD_NTY_TYPE.GUILD_NTY_CHAT)
        {
            m_ChatMsg.Insert(0, msg.stNtyMsg.stGuildChatMsg);
            if (m_ChatMsg.Count > 50)
            {
                m_ChatMsg.RemoveAt(m_ChatMsg.Count - 1);
            }
            if (MenuComponent<MenuMotorcadeHome>.HasInstance)
            {
                MenuComponent<MenuMotorcadeHome>.Instance.RefreshChatNum();
            }
        }
    }

    /// <summary>
    /// Comparison for chat that orders by descending dwSeq, so the highest sequence sorts first.
    /// </summary>
    public static int SortByChatMsg(GuildChatMsg A, GuildChatMsg B)
    {
        if (A.dwSeq < B.dwSeq)
        {
            return 1;
        }
        else if (A.dwSeq > B.dwSeq)
        {
            return -1;
        }

        return 0;
    }

    /// <summary>
    /// Handles server-pushed guild messages. Each one passes through ProcessMsg, then the whole
    /// cache is sorted by sequence, because front insertion matches sequence order only when
    /// messages arrive oldest first. The chat tab is refreshed afterwards.
    /// </summary>
    public static void HandleNtyGuildMsg(CSMsgResult result, CSMsg msg)
    {
        CSNtyGuildMsg res = msg.stMsgPara.stNtyGuildMsg;
        if (result == CSMsgResult.Success)
        {
            for (int i = 0; i < res.bMsgNum; ++i)
            {
                ProcessMsg(res.astGuildNtyMsg[i]);
            }
            m_ChatMsg.Sort(SortByChatMsg);
            if (MenuComponent<MenuMotorcadeHome>.HasInstance)
            {
                MenuComponent<MenuMotorcadeHome>.Instance.m_MenuChat.Refresh();
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Asks for chat starting from the given sequence number; ResJoinGuild passes 0 right after
    /// joining.
    /// </summary>
    public static void ReqGetChatMsg(uint dwSeq)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_GETCHATMSG);
        CSReqGetChatMsg req = cs.stMsgPara.stReqGetChatMsg;
        req.dwSeq = dwSeq;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResGetChatMsg));
    }

    /// <summary>
    /// Rebuilds the chat cache from scratch. The list is cleared and each entry passes through
    /// ProcessMsg, so the 50-entry cap keeps the last 50 inserted. The result is then sorted by
    /// sequence, and the sender UIDs of all returned entries go to the name lookup.
    /// </summary>
    public static void ResGetChatMsg(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResGetChatMsg res = msg.stMsgPara.stResGetChatMsg;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                List<uint> nameportraitUID = new List<uint>();

                m_ChatMsg.Clear();
                for (int i = 0; i < res.bMsgNum; ++i)
                {
                    nameportraitUID.Add(res.astGuildNtyMsg[i].stNtyMsg.stGuildChatMsg.dwSendUID);
                    ProcessMsg(res.astGuildNtyMsg[i]);
                }
                m_ChatMsg.Sort(SortByChatMsg);
                ReqGetBatchNamePortrait(nameportraitUID);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Sends a friend request to the given UID; the reply only reports errors.
    /// </summary>
    public static void ReqAddInGameFriend(uint uid)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_ADD_INGAMEFRIEND);
        CSReqAddInGameFriendPara req = cs.stMsgPara.stCSReqAddInGameFriendPara;
        req.dwFriendUID = uid;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResAddInGameFriend));
    }

    public static void ResAddInGameFriend(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResAddInGameFriendPara res = msg.stMsgPara.stCSResAddInGameFriendPara;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Answers another player's friend request, sending agreement as 1 or 0.
    /// </summary>
    public static void ReqFeedBackAddInGameFriend(PlayerID pid, bool isAgree)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_FEEDBACK_ADD_INGAMEFRIEND);
        CSReqFeedBackAddInGameFriendPara req = cs.stMsgPara.stCSReqFeedBackAddInGameFriendPara;
        req.stSrcUID = pid;
        req.bIsAgree = isAgree ? (byte)1 : (byte)0;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResFeedBackAddInGameFriend));
    }

    public static void ResFeedBackAddInGameFriend(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResFeedBackAddInGameFriendPara res = msg.stMsgPara.stCSResFeedBackAddInGameFriendPara;
            // Success and result ID 10228 both end silently; any other result shows the tip
            // pop-up.
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
            }
            else if (res.stResultInfo.wID == 10228)
            {
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Invites a player into the guild; on success a pop-up shows the localized already-invited
    /// text.
    /// </summary>
    public static void ReqInviteJoinGuild(uint uid)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_INVITEJOINGUILD);
        CSReqInviteJoinGuild req = cs.stMsgPara.stCSReqInviteJoinGuild;
        req.dwUID = uid;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResInviteJoinGuild));
    }

    public static void ResInviteJoinGuild(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResInviteJoinGuild res = msg.stMsgPara.stCSResInviteJoinGuild;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, null, Localization.instance.Get("GuildAlreadyInvite"));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Drops the local friend flag for the UID before sending, so the local map changes whether or
    /// not the server later reports success.
    /// </summary>
    public static void ReqDeleteInGameFriend(uint uid)
    {
        if (ssFriendData.m_InGameFriendFlag.Keys.Contains(uid))
        {
            ssFriendData.m_InGameFriendFlag.Remove(uid);
        }
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_DELETE_INGAMEFRIEND);
        CSReqDeleteInGameFriendPara req = cs.stMsgPara.stCSReqDeleteInGameFriendPara;
        req.dwFriendUID = uid;
        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResDeleteInGameFriend));
    }

    public static void ResDeleteInGameFriend(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResDeleteInGameFriendPara res = msg.stMsgPara.stCSResDeleteInGameFriendPara;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Fetches names and portraits for unknown UIDs in one message. Only the first 120 entries of
    /// uidList are examined, and UIDs that are already cached, already queued or equal to 0 are
    /// skipped. Example: 130 UIDs, 20 of them cached among the first 120, gives at most 100
    /// requested, and the last 10 UIDs are not examined in this call. Nothing is sent when no UID
    /// remains.
    /// </summary>
    public static void ReqGetBatchNamePortrait(List<uint> uidList)
    {
        List<uint> reqUidlist = new List<uint>();
        // The cap of 120 keeps the count below 256, so the byte cast of bUIDNum below cannot wrap.
        int lenght = uidList.Count < 120 ? uidList.Count : 120;

        for (int i = 0; i < lenght; ++i)
        {
            if (m_UserNamePortrait.Keys.Contains(uidList[i]) ||
                reqUidlist.Contains(uidList[i]) ||
                uidList[i] == 0)
            {
                continue;
            }
            reqUidlist.Add(uidList[i]);
        }

        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_GET_BATCH_NAMEPORTRAIT);
        CSReqGetBatchNamePortrait req = cs.stMsgPara.stReqGetBatchNamePortrait;
        req.bUIDNum = (byte)reqUidlist.Count;

        for (int i = 0; i < reqUidlist.Count; ++i)
        {
            req.UIDList[i] = reqUidlist[i];
        }
        if (reqUidlist.Count > 0)
        {
            Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResGetBatchNamePortrait));
        }
    }

    /// <summary>
    /// Stores each returned entry under its UID, overwriting any entry already cached for that UID.
    /// </summary>
    public static void ResGetBatchNamePortrait(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResGetBatchNamePortrait res = msg.stMsgPara.stResGetBatchNamePortrait;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                for (int i = 0; i < res.bUIDNum; ++i)
                {
                    m_UserNamePortrait[res.astUserNamePortrait[i].dwUID] = res.astUserNamePortrait[i];
                }
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Turns on server push for one guild message type; ResJoinGuild enables GUILD_MSGPUSH_CHAT
    /// after joining.
    /// </summary>
    public static void ReqEnableMsgPush(GUILD_MSGPUSH_TYPE type)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_ENABLEMSGPUSH);
        CSReqEnableMsgPush req = cs.stMsgPara.stReqEnableMsgPush;
        req.bMsgType = (byte)type;

        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResEnableMsgPush));
    }

    public static void ResEnableMsgPush(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResEnableMsgPush res = msg.stMsgPara.stResEnableMsgPush;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }

    /// <summary>
    /// Turns off server push for one message type; the reply only reports errors.
    /// </summary>
    public static void ReqDisableMsgPush(GUILD_MSGPUSH_TYPE type)
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSID_DISABLEMSGPUSH);
        CSReqDisableMsgPush req = cs.stMsgPara.stReqDisableMsgPush;
        req.bMsgType = (byte)type;

        Network.Instance.SendCSMsg(ref cs, new CSMsgDelegate(ResDisableMsgPush));
    }

    public static void ResDisableMsgPush(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Success)
        {
            CSResDisableMsgPush res = msg.stMsgPara.stResDisableMsgPush;
            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                    null, string.Empty, string.Empty,
                    ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done,
                Localization.instance.Get(result.ToString()));
        }
    }
}
