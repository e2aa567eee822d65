/*
 * Shows an in-race tracker of the next score to beat. On Start it picks a mode. PK modes compare
 * against one opponent's score. Relay and the remaining modes build mScoreList from the player's
 * own weekly best plus every friend with a positive weekly best, sorted by ascending score. World
 * PVP shows the rival handed over in ssWorldPVPData. Each frame Update advances curCompareIndex as
 * GameDataStaticMgr.Score passes entries and shows the remaining gap, and in non-relay list modes
 * it feeds upcoming entries to the NPC vehicle manager. Once every entry is passed, it shows the
 * player's own portrait and the raw score.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

public class MenuGameRecord : MonoBehaviour
{
    public UILabel scoreLabel;
    /// <summary>
    /// Last score written to scoreLabel, used so the label text is only rebuilt when the score
    /// changes.
    /// </summary>
    private long curScore;

    public UITexture OpponentPic;
    /// <summary>
    /// Captured in Start from OpponentPic's initial texture, and restored before each portrait
    /// request so an old face is not left showing.
    /// </summary>
    private Texture defaultPortrait;
    public UILabel OpponentName;
    public UILabel Rank;
    public UILabel TitleNext;

    public UISlicedSprite TitleNextBG;
    public GameObject m_Effect1;

    public class OpponentInfoCompare : IComparer<OpponentInfo>
    {
        /// <summary>
        /// Orders by score alone and returns only -1, 0 or 1, so List.Sort gives ascending scores.
        /// Entries with equal scores have no guaranteed order, because List.Sort is not stable.
        /// </summary>
        public int Compare(OpponentInfo x, OpponentInfo y)
        {
            int dRank = x.score.CompareTo(y.score);
            if (dRank > 0)
                return 1;
            else if (dRank == 0)
                return 0;
            else
                return -1;
        }
    }
    /// <summary>
    /// Start and InitRelayGameRecord assign all five fields before use, as C# requires for a local
    /// struct.
    /// </summary>
    public struct OpponentInfo
    {
        public uint id;
        public long score;
        public uint carID;
        public string name;
        public int rank;
    }
    /// <summary>
    /// Index in mScoreList of the entry currently shown as the target. When it equals
    /// opponentCount, every entry has been passed.
    /// </summary>
    int curCompareIndex;
    int opponentCount;

    private ssScoreMgr scoreMgr;
    private ssNetTextureMgr nettextureMgr;

    private bool bFirstOne = false;
    private Localization local;

    List<OpponentInfo> mScoreList;
    /// <summary>
    /// Index of the last entry handed to the NPC vehicle manager. It starts at -1, so the first
    /// entry checked is index 0.
    /// </summary>
    int nextOpponentNPCIndex = -1;

    /// <summary>
    /// In GM_DF mode the weekly main-weapon high score is used; in the other modes it is the weekly
    /// best single-game score. Both are cast to long.
    /// </summary>
    long GetScore(bool bDFMode)
    {
        if (bDFMode)
        {
            return (long)ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore;
        }
        else
        {
            return (long)ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullEnlareMaxSingleGameScoreThisWeek;
        }
    }

    long GetScore(bool bDFMode, PlayerVisibleBaseInfoForFriendList info)
    {
        if (bDFMode)
        {
            return (long)info.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore;
        }
        else
        {
            return (long)info.ullEnlareMaxSingleGameScoreThisWeek;
        }
    }

    /// <summary>
    /// Delegates to the DF or normal ranking in ssFriendData. The friend info returned through out
    /// is not used by the callers in this file.
    /// </summary>
    int GetScoreRank(long score, out PlayerVisibleBaseInfoForFriendList info, bool bDFMode)
    {
        if (bDFMode)
        {
            return ssFriendData.GetScoreRankDF(score, out info);
        }
        else
        {
            return ssFriendData.GetScoreRank(score, out info);
        }
    }

    void Awake()
    {
        if (m_Effect1 != null)
        {
            m_Effect1.SetActiveRecursively(false);
            // Hides the effect and stops its animation until ShowPVPOpponentResult turns it on.
            m_Effect1.animation.Stop();
        }
        if (scoreLabel)
        {
            scoreLabel.text = "0";
        }
    }

    void Start()
    {
        // Without a friend list, or during the tutorial, the whole tracker is switched off and
        // Update never runs.
        if (!ssFriendData.m_HasGotFriendList || ssGame.bTutorial)
        {
            gameObject.SetActiveRecursively(false);
            return;
        }
        local = Localization.instance;
        nettextureMgr = ssNetTextureMgr.Instance;
        defaultPortrait = OpponentPic.mainTexture;
        scoreMgr = ssScoreMgr.Instance;

        Rank.enabled = false;

        if (ssPlayerInfo.m_RaceMode == GameMode.GM_PK_START || ssPlayerInfo.m_RaceMode == GameMode.GM_PK_DOUBLE)
        {
            // PK modes show only the opponent's portrait and a mode-specific title. Update then
            // handles the score gap.
            nettextureMgr.GetPortraitByID(ssPvpData.m_PvpInfo.m_OthorID, ref OpponentPic, true);
            if (GameMode.GM_PK_START == ssPlayerInfo.m_RaceMode)
            {
                TitleNext.text = Localization.instance.Get("PVPSelf");
            }
            else
            {
                TitleNext.text = Localization.instance.Get("PVPUnderOther");
            }
        }
        else if (ssPlayerInfo.m_RaceMode == GameMode.GM_RELAY)
        {
            InitRelayGameRecord();
        }
        else
        {            
            bool bDFMode = ssPlayerInfo.m_RaceMode == GameMode.GM_DF;
            
            mScoreList = new List<OpponentInfo>();

            OpponentInfo self;
            self.id = ssPlayerInfo.ID;
            self.name = ssPlayerInfo.NickName;
            self.carID = ssPlayerInfo.CurVehicleID;
            self.score = GetScore(bDFMode);
            PlayerVisibleBaseInfoForFriendList tempInfo;
            // The player's own rank is stored as ranked, while friends below store one less than
            // the rank returned.
            self.rank = GetScoreRank((long)GetScore(bDFMode), out tempInfo, bDFMode);
            mScoreList.Add(self);

            Dictionary<uint, PlayerVisibleBaseInfoForFriendList> m_FriendList = ssFriendData.m_FriendList;
            foreach (KeyValuePair<uint, PlayerVisibleBaseInfoForFriendList> item in m_FriendList)
            {
                // Friends with no positive score in the current mode are left out, so
                // opponentCount is 1 when no friend has played.
                if (GetScore(bDFMode, item.Value) > 0)
                {
                    OpponentInfo other;
                    other.id = item.Key;
                    other.score = GetScore(bDFMode, item.Value);
                    other.carID = item.Value.dwMaxSingleGameScoreVehicleThisWeek;
                    other.name = StringUtility.UTF8BytesToString(ref item.Value.szName);
                    other.rank = GetScoreRank(GetScore(bDFMode, item.Value), out tempInfo, bDFMode) - 1;

                    mScoreList.Add(other);
                }
            }

            OpponentName.enabled = false;
            TitleNext.text = local.Get("NextTarget");
            if (mScoreList.Count == 0)
            {
                Rank.text = self.rank.ToString();
                OpponentPic.mainTexture = defaultPortrait;
                ssNetTextureMgr.ShowTexture(OpponentPic);
                nettextureMgr.GetPortraitByID(self.id, ref OpponentPic, true);
            }

            mScoreList.Sort(new OpponentInfoCompare());

            opponentCount = mScoreList.Count;
            curCompareIndex = 0;
            // Picks the first entry that beats the smaller of the player's weekly best and 1000.
            // For a weekly best of 300 and sorted scores 200, 300, 800, this picks 800 at index 2.
            // For 5000 the threshold is 1000. If nothing exceeds the threshold, the index stays 0.
            for (int i = 0; i < opponentCount; i++)
            {
                if (mScoreList[i].score > Mathf.Min((float)self.score, 1000.0f))
                {
                    curCompareIndex = i;
                    break;
                }
            }
            // No target is shown unless at least one friend entry exists beside the player's own.
            if (opponentCount > 1)
            {
                UpdateOpponent(mScoreList[curCompareIndex]);
            }
        }
    }

    void UpdateOpponent(OpponentInfo info)
    {
        Rank.text = info.rank.ToString();
        OpponentPic.mainTexture = defaultPortrait;
        ssNetTextureMgr.ShowTexture(OpponentPic);
        nettextureMgr.GetPortraitByID(info.id, ref OpponentPic, true);
    }

    void UpdatePlayerNPC()
    {
        long selfScore = (long)GameDataStaticMgr.Score;
        // Looks only at the next unassigned entry and advances at most one entry per frame. An
        // entry is handed over once the live score is less than 1000 below it: a 3000 entry goes
        // out at 2001, since 2001 - 3000 = -999. The player's own entry is skipped, but the index
        // still advances.
        int i = nextOpponentNPCIndex + 1;
        OpponentInfo info = mScoreList[i];
        long d = selfScore - info.score;
        if (d > -1000)
        {
            if (ssNPCVehicleManager.Instance != null && info.id != ssPlayerInfo.ID)
            {
                ssNPCVehicleManager.Instance.SetPlayerOpponentInfo(info);
            }
            ++nextOpponentNPCIndex;
        }
    }

   public void ShowPVPOpponentResult(MailInfo info)
    {        
        if (info != null)
        {
            if (m_Effect1 != null)
            {
                m_Effect1.SetActiveRecursively(true);
            }
            TitleNext.text = Localization.instance.Get("OpponentOverGame");
            scoreLabel.gameObject.SetActiveRecursively(true);
            // The rival score is shown only when the rival result is present; otherwise the label
            // keeps its text and a log line is written.
            if(info.stContent.stData.stPVPMatchMailInfo.stInfo.stRivalResultInfo != null)
            scoreLabel.text = info.stContent.stData.stPVPMatchMailInfo.stInfo.stRivalResultInfo.ullEnlareScore.ToString();
            else
                ssLogger.Log("stRivalResultInfo is null in WorldPVP");
        }
    }

    void Update()
    {
        if (ssPlayerInfo.m_RaceMode == GameMode.GM_PK_START || ssPlayerInfo.m_RaceMode == GameMode.GM_PK_DOUBLE)
        {
            if (ssPlayerInfo.m_RaceMode ==  GameMode.GM_PK_DOUBLE)
            {
                // In GM_PK_DOUBLE the label shows the gap while behind. Once level or ahead, it
                // shows the lead and switches the title and its background tint.
                if (ssPvpData.m_PvpInfo.m_OthorScore > GameDataStaticMgr.Score)
                {
                    scoreLabel.text = (ssPvpData.m_PvpInfo.m_OthorScore - GameDataStaticMgr.Score).ToString();
                }
                else
                {
                    scoreLabel.text = (GameDataStaticMgr.Score - ssPvpData.m_PvpInfo.m_OthorScore).ToString();
                    TitleNext.text = Localization.instance.Get("PVPOverOther");
                    TitleNextBG.color = new Color(0.3764706f, 0.6784314f, 0);
                }
            }
            else
            {
                // GM_PK_START shows no score at all.
                if (scoreLabel.gameObject.activeSelf)
                {
                    scoreLabel.gameObject.SetActive(false);
                }
            }
        }
        else if (ssPlayerInfo.m_RaceMode == GameMode.GM_RELAY)
        {
            UpdateRelayGameRecord();
            return;
        }
        else if (ssGameData.m_StartGameMode == ssGameData.StartGameMode.WorldPVP)
        {
            Protocol.PlayerVisibleBaseInfoForPVPMatch pvp_rival = ssWorldPVPData.p_info;

            if (pvp_rival != null)
            {
                string url = StringUtility.UTF8BytesToString(ref pvp_rival.szPlayerPotraitURL);
                ssNetTextureMgr.Instance.GetPortraitByUrl(url, pvp_rival.dwUID, ref OpponentPic, false);
                TitleNext.text = Localization.instance.Get("OpponentInGame");
                scoreLabel.gameObject.SetActiveRecursively(false);
                Rank.gameObject.SetActiveRecursively(false);
            }
            // p_info is cleared after use, so the portrait is requested once per rival handed
            // over, not every frame.
            ssWorldPVPData.p_info = null;
            return;
        }
        else
        {
            if (mScoreList == null)
            {
                return;
            }

            // NPC hand-off runs before the target check, so it only depends on the live score and
            // the next unassigned entry.
            if (nextOpponentNPCIndex < opponentCount - 1)
            {
                UpdatePlayerNPC();
            }

            if (curCompareIndex < opponentCount)
            {
                // Only one entry is passed per frame, even when the score jumps past several at
                // once.
                if (GameDataStaticMgr.Score >= mScoreList[curCompareIndex].score)
                {
                    curCompareIndex++;
                    // Passing the last entry means the player now leads the list. The tracker
                    // switches to the player's own portrait and the new-record title, and
                    // bFirstOne turns the label into the plain score.
                    if (curCompareIndex >= opponentCount)
                    {
                        bFirstOne = true;
                        OpponentPic.mainTexture = defaultPortrait;
                        ssNetTextureMgr.ShowTexture(OpponentPic);
                        nettextureMgr.GetPortraitByID(ssPlayerInfo.ID, ref OpponentPic, true);
                        TitleNext.text = local.Get("CreateNewScore");
                    }
                    else
                    {
                        UpdateOpponent(mScoreList[curCompareIndex]);
                        if (curCompareIndex > 0)
                        {
                            // Records the id of the entry just passed. This can be the player's
                            // own entry, since it is in the list too.
                            ssPlayerInfo.Instance.m_LastPassPlayerID = mScoreList[curCompareIndex - 1].id;
                        }
                    }
                }
            }

            if (bFirstOne)
            {
                if (curScore != GameDataStaticMgr.Score)
                {
                    curScore = GameDataStaticMgr.Score;
                    scoreLabel.text = curScore.ToString();
                }
            }
            else
            {
                if (curScore != GameDataStaticMgr.Score)
                {
                    curScore = GameDataStaticMgr.Score;
                    // Shows the remaining gap to the target: target 1500 with score 900 displays
                    // "600".
                    scoreLabel.text = (mScoreList[curCompareIndex].score - curScore).ToString();
                }
            }
        }


    }

    //------------------------
    // relay
    //------------------------
    long GetSelfRelayScore()
    {
        return (long)ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek;
    }

    long GetFriendRelayScore(PlayerVisibleBaseInfoForFriendList info)
    {
        return (long)info.stRelayModeRecord.ullEnlareMaxScoreValueThisWeek;
    }
    
    /// <summary>
    /// Same build as the non-relay path in Start, but it uses weekly relay bests, the relay leader
    /// car and relay ranking. As there, friends store one less than the rank returned.
    /// </summary>
    private void InitRelayGameRecord()
    {
        mScoreList = new List<OpponentInfo>();

        OpponentInfo self;
        self.id = ssPlayerInfo.ID;
        self.name = ssPlayerInfo.NickName;
        self.carID = ssVehicleRelayData.m_LeaderCar;
        self.score = GetSelfRelayScore();
        PlayerVisibleBaseInfoForFriendList tempInfo;
        self.rank = ssFriendData.GetScoreRankRelay(self.score, out tempInfo);
        mScoreList.Add(self);

        Dictionary<uint, PlayerVisibleBaseInfoForFriendList> m_FriendList = ssFriendData.m_FriendList;
        foreach (KeyValuePair<uint, PlayerVisibleBaseInfoForFriendList> item in m_FriendList)
        {
            if (GetFriendRelayScore(item.Value) > 0)
            {
                OpponentInfo other;
                other.id = item.Key;
                other.score = GetFriendRelayScore(item.Value);
                other.carID = item.Value.stRelayModeRecord.dwMaxScoreVehicleThisWeek;
                other.name = StringUtility.UTF8BytesToString(ref item.Value.szName);
                other.rank = ssFriendData.GetScoreRankRelay(other.score, out tempInfo) - 1;

                mScoreList.Add(other);
            }
        }

        OpponentName.enabled = false;
        TitleNext.text = local.Get("NextTarget");
        if (mScoreList.Count == 0)
        {
            Rank.text = self.rank.ToString();
            OpponentPic.mainTexture = defaultPortrait;
            ssNetTextureMgr.ShowTexture(OpponentPic);
            nettextureMgr.GetPortraitByID(self.id, ref OpponentPic, true);
        }

        mScoreList.Sort(new OpponentInfoCompare());

        opponentCount = mScoreList.Count;
        curCompareIndex = 0;
        for (int i = 0; i < opponentCount; i++)
        {
            if (mScoreList[i].score > Mathf.Min((float)self.score, 1000.0f))
            {
                curCompareIndex = i;
                break;
            }
        }
        if (opponentCount > 1)
        {
            UpdateOpponent(mScoreList[curCompareIndex]);
        }
    }

    /// <summary>
    /// Mirrors the list-mode branch of Update without the NPC hand-off or recording the last passed
    /// player.
    /// </summary>
    private void UpdateRelayGameRecord()
    {
        if (mScoreList == null)
        {
            return;
        }

        if (curCompareIndex < opponentCount)
        {
            if (GameDataStaticMgr.Score >= mScoreList[curCompareIndex].score)
            {
                curCompareIndex++;
                if (curCompareIndex >= opponentCount)
                {
                    bFirstOne = true;
                    OpponentPic.mainTexture = defaultPortrait;
                    ssNetTextureMgr.ShowTexture(OpponentPic);
                    nettextureMgr.GetPortraitByID(ssPlayerInfo.ID, ref OpponentPic, true);
                    TitleNext.text = local.Get("CreateNewScore");
                }
                else
                {
                    UpdateOpponent(mScoreList[curCompareIndex]);
                }
            }
        }

        if (bFirstOne)
        {
            if (curScore != GameDataStaticMgr.Score)
            {
                curScore = GameDataStaticMgr.Score;
                scoreLabel.text = curScore.ToString();
            }
        }
        else
        {
            if (curScore != GameDataStaticMgr.Score)
            {
                curScore = GameDataStaticMgr.Score;
                scoreLabel.text = (mScoreList[curCompareIndex].score - curScore).ToString();
            }
        }
    }
}
