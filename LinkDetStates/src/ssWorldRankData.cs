/*
 * Caches two server leaderboards as static state: a world board and a country ("area") board. For
 * each it keeps the timing base info, a dictionary of entries keyed by 1-based rank, the player's
 * own entry, and friends' previous-round places. Every request is a CS_PERFORM_WORLD_RANK message.
 * Requests differ in flag bits, timestamp, range and country (0 for world, the player's country
 * for area). Each response handler processes base info, then the board, then the own entry, in
 * that order. Check*Rank, Load*RankList and RequestGet*RankInfo then drive the lobby menu, a
 * range-load callback or the player-rank menu. Phase properties derive the update, freeze and
 * reset windows from base info plus a client-to-server clock offset. Clearing Has*RankBaseInfo
 * wipes that board's cache.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// 世界排行榜（世界总排行和大区排行）
/// </summary>
public class ssWorldRankData
{
    #region Constants
    /// <summary>
    /// Default page length for first requests and for the page-one refetches in CheckWorldRank and
    /// CheckAreaRank.
    /// </summary>
    private const uint PAGE_SIZE = 30;                               // 每页数量
    /// <summary>
    /// Upper cap for the "bottom" rank that HasWorldRankListMax and HasAreaRankListMax accept as
    /// proof that the tail of the board is cached.
    /// </summary>
    private const uint MAX_SIZE = 200;                               // 前多少名
    /// <summary>
    /// Batch size for friend requests. 2500 UIDs give (2500 + 999) / 1000 = 3 messages carrying
    /// 1000, 1000 and 500 UIDs.
    /// </summary>
    private const int FRIEND_MAX_NUM = 1000;                         // 每次请求的好友数量
    /// <summary>
    /// Values are single bits so they can be OR-ed together. Base | Rank | Player = 7, which is the
    /// literal 7 passed by CheckWorldRank and CheckAreaRank.
    /// </summary>
    public enum RequestType                                          // 查询内容的类别
    {
        Base        = 1,                                             // 请求保存的Last_world_rank
        Rank        = 2,                                             // 请求一页排行榜 参数是offset和length
        Player      = 4,                                             // 需要请求玩家本轮排行榜数据
    }
    public enum RequestScope                                         // 合法值，请求的世界排行还是大区排行
    {
        World       = 0,
        Region      = 1,
    }

    /// <summary>
    /// Added to both begin times and to the computed last-update times, so every phase boundary and
    /// the elapsed-time check shift by the same 6 seconds.
    /// </summary>
    private const uint TIME_OFFSET = 6;                              // 服务器时间偏移, 因有前6秒停止更新, CS 需偏移 6 秒
    #endregion

    /// <summary>
    /// Linear scan of the cached world board comparing dwUID. Only entries already fetched can
    /// match. result is nulled first, so a false return always leaves it null.
    /// </summary>
    public static bool GetWorldRankByID(uint openId, ref WRankItem result)
    {
        result = null;
        foreach (WRankItem item in worldRankBoard.Values)
        {
            if (item.dwUID == openId)
            {
                result = item;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same scan as GetWorldRankByID, over the cached area board.
    /// </summary>
    public static bool GetAreaRankByID(uint openId, ref WRankItem result)
    {
        result = null;
        foreach (WRankItem item in areaRankBoard.Values)
        {
            if (item.dwUID == openId)
            {
                result = item;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Country text of the most recently received area board. areaRankCountry is only set by
    /// ProcessAreaRankInfo. Returns an empty string while no area base info is held.
    /// </summary>
    public static string Area
    {
        get
        {
            if(HasAreaRankBaseInfo)
                return ssUtil.GetCountryStr(areaRankCountry);
            return string.Empty;
        }
    }

    /// <summary>
    /// 世界排行榜信息是否存在
    /// </summary>
    public static bool HasWorldRankBaseInfo
    {
        get { return hasWorldRankBaseInfo; }
        // Setting true only raises the flag. Setting false also runs ResetWorldRank, which
        // discards the board, own entry, base info and friend data.
        set
        {
            hasWorldRankBaseInfo = value;
            if (hasWorldRankBaseInfo == false)
                ResetWorldRank();
        }
    }

    /// <summary>
    /// 大区排行榜信息是否存在
    /// </summary>
    public static bool HasAreaRankBaseInfo
    {
        get { return hasAreaRankBaseInfo; }
        // Setting false also runs ResetAreaRank. CheckAreaRank uses this to drop the whole area
        // cache before a full refetch.
        set
        {
            hasAreaRankBaseInfo = value;
            if (hasAreaRankBaseInfo == false)
                ResetAreaRank();
        }
    }
    /// <summary>
    /// 当前世界排行的最大个数
    /// </summary>
    public static uint WorldRankMaxLength
    {
        // The board's dwMaxLimitIdx from the latest board payload. 0 means an empty board, and the
        // Has* range checks then treat every range as present.
        get { return worldRankMaxLength; }
    }
    /// <summary>
    /// 当前大区排行的最大个数
    /// </summary>
    public static uint AreaRankMaxLength
    {
        get { return areaRankMaxLength; }
    }
    /// <summary>
    /// 世界排行基本信息
    /// </summary>
    public static STClientWRBaseInfo WorldRankBaseInfo
    {
        // Zeroed after a reset. All phase times are then computed from begin time 0 plus
        // TIME_OFFSET.
        get { return worldRankBaseInfo; }
    }

    /// <summary>
    /// 大区排行基本信息
    /// </summary>
    public static STClientWRBaseInfo AreaRankBaseInfo
    {
        get { return areaRankBaseInfo; }
    }

    /// <summary>
    /// 我的世界排行信息
    /// </summary>
    public static WRankItem MyWorldRank
    {
        // Replaced whole by each response that sets bFlag2. After a reset it is a fresh empty
        // item, not null.
        get { return myWorldRankInfo; }
    }

    /// <summary>
    /// 我的大区排行信息
    /// </summary>
    public static WRankItem MyAreaRank
    {
        get { return myAreaRankInfo; }
    }

    /// <summary>
    /// [0, offset]的世界排行榜是否已经存在
    /// </summary>
    public static bool HasWorldRankList(uint offset, uint length)
    {
        bool hasRank = false;
        // An empty board has nothing to fetch, so the range counts as present.
        if (WorldRankMaxLength == 0)
        {
            hasRank = true;
        }
        else
        {
            // Offset is 0-based and rank keys are 1-based. Offset 30, length 30, max 45 gives
            // start 31 and end 45, so keys 31..45 must all be cached.
            uint start = (uint)Mathf.Min(offset + 1, (int)WorldRankMaxLength);
            uint end = (uint)Mathf.Min(offset + length, WorldRankMaxLength);
            uint bottom = (uint)Mathf.Min(WorldRankMaxLength, MAX_SIZE);

            // start == end happens when the offset reaches the end of the board. For example,
            // offset 45 with max 45 gives start = end = 45, which counts as present without
            // checking the key.
            hasRank = IsConsistent(worldRankBoard, start, end)
                || start == end;
        }
        // Without base info the answer is false even for an empty board, so callers always
        // request.
        return HasWorldRankBaseInfo && hasRank;
    }

    /// <summary>
    /// Inclusive check that every key from min to max is cached. When min &gt; max the loop does
    /// not run and the result is true.
    /// </summary>
    public static bool IsConsistent(Dictionary<uint, WRankItem> dic, uint min, uint max)
    {
        for (uint i = min; i <= max; ++i)
        {
            if (!dic.ContainsKey(i))
                return false;
        }
        return true;
    }
    /// <summary>
    /// [0, offset]的大区排行榜是否已经存在
    /// </summary>
    public static bool HasAreaRankList(uint offset, uint length)
    {
        // Same clamping and checks as HasWorldRankList, applied to the area board and area base
        // info.
        bool hasRank = false;
        if (AreaRankMaxLength == 0)
        {
            hasRank = true;
        }
        else
        {
            uint start = (uint)Mathf.Min(offset + 1, (int)AreaRankMaxLength);
            uint end = (uint)Mathf.Min(offset + length, AreaRankMaxLength);
            uint bottom = (uint)Mathf.Min(AreaRankMaxLength, MAX_SIZE);

            hasRank = IsConsistent(areaRankBoard, start, end)
                || start == end;
        }
        return HasAreaRankBaseInfo && hasRank;
    }
    /// <summary>
    /// [offset, offset + length]的世界排行数据是否已经存在
    /// </summary>
    public static bool HasWorldRankListMax(uint offset, uint length)
    {
        // A looser test than HasWorldRankList that only looks at endpoints. RequestWorldRankList
        // and LoadWorldRankList use it to decide whether to force a timestamp-0 fetch.
        bool hasRank = false;
        if (WorldRankMaxLength == 0)
        {
            hasRank = true;
        }
        else
        {
            uint start = (uint)Mathf.Min(offset + 1, (int)WorldRankMaxLength);
            uint end = (uint)Mathf.Min(offset + length, WorldRankMaxLength);
            uint bottom = (uint)Mathf.Min(WorldRankMaxLength, MAX_SIZE);

            // Passes when both endpoint ranks are cached and the range stops short of the last
            // rank. Otherwise it passes only if the bottom rank, min(max, 200), is cached.
            // Example: max 45, offset 30, length 30 gives end 45 = max, so only key 45 decides.
            hasRank = (worldRankBoard.ContainsKey(start) && worldRankBoard.ContainsKey(end) && end != WorldRankMaxLength)
                || (worldRankBoard.ContainsKey(bottom));
        }
        return HasWorldRankBaseInfo && hasRank;
    }

    /// <summary>
    /// [offset, offset + length]的大区排行数据是否已经存在
    /// </summary>
    public static bool HasAreaRankListMax(uint offset, uint length)
    {
        bool hasRank = false;
        if (AreaRankMaxLength == 0)
        {
            hasRank = true;
        }
        else
        {
            uint start = (uint)Mathf.Min(offset + 1, (int)AreaRankMaxLength);
            uint end = (uint)Mathf.Min(offset + length, AreaRankMaxLength);
            uint bottom = (uint)Mathf.Min(AreaRankMaxLength, MAX_SIZE);

            // The area test omits the end != max condition and also accepts start == end. So here
            // a range reaching the last rank passes on its two endpoints alone.
            hasRank = (areaRankBoard.ContainsKey(start) && areaRankBoard.ContainsKey(end)) || start == end
                || (areaRankBoard.ContainsKey(bottom));
        }
        return HasAreaRankBaseInfo && hasRank;
    }

    /// <summary>
    /// 根据名次获取本地世界排行数据
    /// </summary>
    public static WRankItem GetWorldRankItem(uint index)
    {
        // index is the 1-based rank key. Returns null for a rank not yet fetched or removed by a
        // round change.
        if (worldRankBoard.ContainsKey(index))
            return worldRankBoard[index];

        return null;
    }

    /// <summary>
    /// 根据名次的本地大区排行数据
    /// </summary>
    public static WRankItem GetAreaRankItem(uint index)
    {
        if (areaRankBoard.ContainsKey(index))
            return areaRankBoard[index];

        return null;
    }
    /// <summary>
    /// 是否需要重置世界排行数据
    /// </summary>
    public static bool needResetWorldRank
    {
        get
        {
            // Reset is needed without base info, or once server time passes worldRankEndTime, the
            // end of the last phase of the round.
            return !HasWorldRankBaseInfo || GetCurrentServerTime() > worldRankEndTime;
        }
    }

    /// <summary>
    /// 是否需要重置大区排行数据
    /// </summary>
    public static bool needResetAreaRank
    {
        get
        {
            return !HasAreaRankBaseInfo || GetCurrentServerTime() > areaRankEndTime;
        }
    }

    /// <summary>
    /// 是否需要更新世界排行数据
    /// </summary>
    public static bool needUpdateWorldRank
    {
        get
        {
            // Update is needed only while the cached board predates the freeze and more than one
            // update cycle has passed since the last update. Example: cycle 300, last update 1000,
            // now 1301 gives elapsed 301 > 300, so update.
            return !HasWorldRankBaseInfo || ((WorldRankLocalTimestamp < worldRankFreezeBeginTime) && worldRankTimeElapsed > worldRankBaseInfo.dwUpdateCycle);
        }
    }

    /// <summary>
    /// 是否需要更新大区排行数据
    /// </summary>
    public static bool needUpdateAreaRank
    {
        get
        {
            // Same rule as needUpdateWorldRank. With no board yet, the local timestamp is 0 and
            // elapsed is 0, so only the missing-base-info clause can trigger.
            return !HasAreaRankBaseInfo || (AreaRankLocalTimestamp < areaRankFreezeBeginTime && areaRankTimeElasped > areaRankBaseInfo.dwUpdateCycle);
        }
    }

    /// <summary>
    /// Returns the live dictionary. ResetWorldRank replaces it with a new instance, so a reference
    /// kept elsewhere stops seeing later updates.
    /// </summary>
    public static Dictionary<uint, WRankItem> WorldRankDict
    {
        get { return worldRankBoard; }
    }

    public static Dictionary<uint, WRankItem> AreaRankDict
    {
        get { return areaRankBoard; }
    }

    /// <summary>
    /// 根据[offset, length]获取本地的世界排行榜数据
    /// </summary>
    public static List<WRankItem> GetWorldRankList(uint offset, uint length)
    {
        // Reads keys offset+1 through offset+length. Missing ranks are skipped silently, so the
        // list can be shorter than length and gives no sign of where the gaps were.
        List<WRankItem> result = new List<WRankItem>();
        uint index = offset + 1;
        for (uint i = 0; i < length; ++i)
        {
            if (worldRankBoard.ContainsKey(index))
            {
                result.Add(worldRankBoard[index]);
            }
            ++index;
        }
        return result;
    }

    /// <summary>
    /// 玩家上周的世界排名
    /// </summary>
    public static long GetPlayerWorldRankLastWeek(uint UID)
    {
        // Reads the friend data filled by ResponeGetPlayerLastWorldRankInfo. Returns -1 when the
        // UID has no entry, including after a world reset.
        long place = -1;
        if (friendWorldRankData.ContainsKey(UID))
        {
            place = friendWorldRankData[UID].dwPlace;
        }
        return place;
    }

    /// <summary>
    /// 世界排行数据的本地时间戳
    /// </summary>
    public static uint WorldRankLocalTimestamp
    {
        get { return worldRankLocalTimestamp; }
    }

    /// <summary>
    /// 大区排行数据的本地时间戳
    /// </summary>
    public static uint AreaRankLocalTimestamp
    {
        get { return areaRankLocalTimestamp; }
    }

    /// <summary>
    /// 距离上轮更新的世界排行榜的时间
    /// </summary>
    public static uint worldRankTimeElapsed
    {
        get
        {
            // Returns 0 until a board has set the local timestamp, and when server time has not
            // passed the last update. This keeps the unsigned subtraction from wrapping.
            uint serverTime = (uint)GetCurrentServerTime();
            return ((WorldRankLocalTimestamp != 0) && serverTime > worldRankLastUpdateTime) ? (serverTime - worldRankLastUpdateTime) : 0;
        }
    }

    /// <summary>
    /// 距离上轮更新的大区排行榜的时间
    /// </summary>
    public static uint areaRankTimeElasped
    {
        get
        {
            // Same guard as worldRankTimeElapsed, for the area board.
            uint serverTime = (uint)GetCurrentServerTime();
            return (AreaRankLocalTimestamp != 0 && serverTime > areaRankLastUpdateTime) ? (serverTime - areaRankLastUpdateTime) : 0;
        }
    }

    /// <summary>
    /// 世界排行榜开始的时间
    /// </summary>
    public static uint worldRankBeginTime
    {
        // Phases run in a fixed chain. Begin 1000 becomes 1006. Adding phase1 3600 gives freeze
        // 4606. Adding phase2 600 gives reset 5206. Adding phase3 300 gives end 5506.
        get { return worldRankBaseInfo.dwBeginTime + TIME_OFFSET; }
    }

    /// <summary>
    /// 大区排行榜开始的时间
    /// </summary>
    public static uint areaRankBeginTime
    {
        // Area board uses the same phase chain, built from areaRankBaseInfo.
        get { return areaRankBaseInfo.dwBeginTime + TIME_OFFSET; }
    }

    /// <summary>
    /// 世界排行榜冻结的开始时间
    /// </summary>
    public static uint worldRankFreezeBeginTime
    {
        // End of the update phase and start of the freeze. needUpdateWorldRank stops requesting
        // once the board timestamp reaches it.
        get { return worldRankBeginTime + worldRankBaseInfo.dwPhase1Len; }
    }

    /// <summary>
    /// 大区排行榜冻结的开始时间
    /// </summary>
    public static uint areaRankFreezeBeginTime
    {
        get { return areaRankBeginTime + areaRankBaseInfo.dwPhase1Len; }
    }

    /// <summary>
    /// 世界排行榜重置的开始时间
    /// </summary>
    public static uint worldRankResetBeginTime
    {
        // End of the freeze phase. The reset phase runs from here to worldRankEndTime.
        get { return worldRankFreezeBeginTime + worldRankBaseInfo.dwPhase2Len; }
    }

    /// <summary>
    /// 大区排行榜重置的开始时间
    /// </summary>
    public static uint areaRankResetBeginTime
    {
        get { return areaRankFreezeBeginTime + areaRankBaseInfo.dwPhase2Len; }
    }

    /// <summary>
    /// 世界排行榜结束的时间
    /// </summary>
    public static uint worldRankEndTime
    {
        // Passing this time makes needResetWorldRank true, which triggers a full refetch on the
        // next CheckWorldRank.
        get { return worldRankResetBeginTime + worldRankBaseInfo.dwPhase3Len; }
    }

    /// <summary>
    /// 大区排行榜结束的时间
    /// </summary>
    public static uint areaRankEndTime
    {
        // The phase3 length is read from areaRankBaseInfo here.
        get { return areaRankResetBeginTime + areaRankBaseInfo.dwPhase3Len; }
    }

    /// <summary>
    /// 判断是否处于世界排行榜更新
    /// </summary>
    public static bool IsWorldRankInUpdateCycle
    {
        get
        {
            uint currTime = (uint)GetCurrentServerTime();
            // Half-open window [begin, freeze). The freeze and reset checks use the same shape, so
            // at any moment at most one of the three is true.
            return (HasWorldRankBaseInfo && currTime >= worldRankBeginTime && currTime < worldRankFreezeBeginTime);
        }
    }

    /// <summary>
    /// 判断是否处于大区排行榜更新
    /// </summary>
    public static bool IsAreaRankInUpdateCycle
    {
        get
        {
            uint currTime = (uint)GetCurrentServerTime();
            return (HasAreaRankBaseInfo && currTime >= areaRankBeginTime && currTime < areaRankFreezeBeginTime);
        }
    }

    /// <summary>
    /// 判断是否处于世界排行榜冻结时间
    /// </summary>
    public static bool IsWorldRankInFreezeCycle
    {
        get
        {
            uint currTime = (uint)GetCurrentServerTime();
            return (HasWorldRankBaseInfo && currTime >= worldRankFreezeBeginTime && currTime < worldRankResetBeginTime);
        }
    }

    /// <summary>
    /// 判断是否处于大区排行榜冻结时间
    /// </summary>
    public static bool IsAreaRankInFreezeCycle
    {
        get
        {
            uint currTime = (uint)GetCurrentServerTime();
            return (HasAreaRankBaseInfo && currTime >= areaRankFreezeBeginTime && currTime < areaRankResetBeginTime);
        }
    }

    /// <summary>
    /// 判断是否处于世界排行榜重置时间
    /// </summary>
    public static bool IsWorldRankInResetCycle
    {
        get
        {
            uint currTime = (uint)GetCurrentServerTime();
            return (HasWorldRankBaseInfo && currTime >= worldRankResetBeginTime && currTime < worldRankEndTime);
        }
    }

    /// <summary>
    /// 判断是否处于大区排行榜重置时间
    /// </summary>
    public static bool IsAreaRankInResetCycle
    {
        get
        {
            uint currTime = (uint)GetCurrentServerTime();
            return (HasAreaRankBaseInfo && currTime >= areaRankResetBeginTime && currTime < areaRankEndTime);
        }
    }

    /// <summary>
    /// 世界排行榜距离下次更新还剩余的时间
    /// </summary>
    public static uint worldRankNextUpdateTime
    {
        get
        {
            uint restTime = 0;
            if (HasWorldRankBaseInfo && IsWorldRankInUpdateCycle)
            {
                // Time left to freeze, modulo the update cycle, gives seconds to the next cycle
                // boundary. Example: freeze 4606, now 4000, cycle 300 gives 606 % 300 = 6. Inside
                // the update window, now < freeze, so the difference is positive.
                restTime = (uint)((int)worldRankFreezeBeginTime - GetCurrentServerTime()) % worldRankBaseInfo.dwUpdateCycle;
            }
            return restTime;
        }
    }

    /// <summary>
    /// 大区排行榜距离下次更新还剩余的时间
    /// </summary>
    public static uint areaRankNextUpdateTime
    {
        get
        {
            uint restTime = 0;
            if (HasAreaRankBaseInfo && IsAreaRankInUpdateCycle)
            {
                // Same formula as worldRankNextUpdateTime, with the area freeze time and cycle.
                restTime = (uint)((int)areaRankFreezeBeginTime - GetCurrentServerTime()) % areaRankBaseInfo.dwUpdateCycle;
            }
            return restTime;
        }
    }

    /// <summary>
    /// 世界排行榜冻结时间距结束的时间
    /// </summary>
    public static uint worldRankRestFreezeTime
    {
        get
        {
            uint restTime = 0;
            if (HasWorldRankBaseInfo && IsWorldRankInFreezeCycle)
            {
                // Inside the freeze window the current time is below resetBegin, so this
                // difference cannot wrap.
                restTime = worldRankResetBeginTime - (uint)GetCurrentServerTime();
            }
            return restTime;
        }
    }

    /// <summary>
    /// 大区排行榜冻结时间距结束的时间
    /// </summary>
    public static uint areaRankRestFreezeTime
    {
        get
        {
            uint restTime = 0;
            if (HasAreaRankBaseInfo && IsAreaRankInFreezeCycle)
            {
                restTime = areaRankResetBeginTime - (uint)GetCurrentServerTime();
            }
            return restTime;
        }
    }

    /// <summary>
    /// 世界排行榜重置时间距结束的时间
    /// </summary>
    public static uint worldRankRestResetTime
    {
        get
        {
            uint restTime = 0;
            if (HasWorldRankBaseInfo && IsWorldRankInResetCycle)
            {
                // Inside the reset window the current time is below the end time, so the
                // difference is the remaining reset time.
                restTime = worldRankEndTime - (uint)GetCurrentServerTime();
            }
            return restTime;
        }
    }

    /// <summary>
    /// 大区排行榜重置时间距结束的时间
    /// </summary>
    public static uint areaRankRestResetTime
    {
        get
        {
            uint restTime = 0;
            if (HasAreaRankBaseInfo && IsAreaRankInResetCycle)
            {
                restTime = areaRankEndTime - (uint)GetCurrentServerTime();
            }
            return restTime;
        }
    }

    /// <summary>
    /// 世界排行榜冻结阶段和排行榜重置阶段距结束的时间
    /// </summary>
    public static uint worldRestFreezeResetTime
    {
        get
        {
            uint restTime = 0;
            if (HasWorldRankBaseInfo)
            {
                if (IsWorldRankInFreezeCycle || IsWorldRankInResetCycle)
                {
                    // Spans both later phases. Example: end 5506, now 5000 gives 506, whether now
                    // falls in the freeze or the reset window.
                    restTime = worldRankEndTime - (uint)GetCurrentServerTime();
                }
            }
            return restTime;
        }
    }

    /// <summary>
    /// 大区排行榜冻结阶段和排行榜重置阶段距结束的时间
    /// </summary>
    public static uint areaRestFreezeResetTime
    {
        get
        {
            uint restTime = 0;
            if (HasAreaRankBaseInfo)
            {
                if (IsAreaRankInFreezeCycle || IsAreaRankInResetCycle)
                {
                    restTime = areaRankEndTime - (uint)GetCurrentServerTime();
                }
            }
            return restTime;
        }
    }

    /// <summary>
    /// Returns false while a request is in flight. SelfResponseGetAreaRank calls this method again
    /// after processing, so the loop ends once the new data make both conditions false.
    /// </summary>
    public static bool CheckAreaRank()
    {
        if (needResetAreaRank)
        {
            // Clearing the flag runs ResetAreaRank, which zeroes areaRankLocalTimestamp. The
            // request below therefore goes out with timestamp 0.
            HasAreaRankBaseInfo = false;
            MenuLobbyRank.Pause();
            MenuLoading.Create(string.Empty);
            RequestAreaRank(7, 0, PAGE_SIZE);
            return false;
        }
        else if (needUpdateAreaRank)
        {
            MenuLobbyRank.Pause();
            MenuLoading.Create(string.Empty);
            // Unlike the reset branch, the cache is kept and the current local timestamp is sent
            // with the all-parts page-one request.
            RequestAreaRank(7, 0, PAGE_SIZE);
            return false;
        }
        else
        {
            // Data is current, so the rank menu is shown, or cleared if the board has no entries.
            if (AreaRankMaxLength > 0)
                MenuLobbyRank.EnableShowRank();
            else
                MenuLobbyRank.ClearAndPause();
        }
        MenuLoading.ReleaseObject();
        return true;
    }

    /// <summary>
    /// The menu is paused first. When the range is already cached it is re-enabled only for a
    /// non-empty board, so a cached empty board leaves it paused.
    /// </summary>
    public static void RequestAreaRankItems(uint offset, uint length)
    {
        MenuLobbyRank.Pause();
        byte reqFlag = (byte)RequestType.Rank;
        // Rank | Player = 6: the page plus the player's own entry, without base info.
        reqFlag |= (byte)RequestType.Player;
        if (!HasAreaRankList(offset, length))
            RequestAreaRank(reqFlag, offset, length);
        else
        {
            if (AreaRankMaxLength > 0)
                MenuLobbyRank.EnableShowRank();
        }
    }

    /// <summary>
    /// Same three-way decision as CheckAreaRank, for the world board. The return value follows the
    /// same meaning.
    /// </summary>
    public static bool CheckWorldRank()
    {
        if (needResetWorldRank)
        {
            HasWorldRankBaseInfo = false;
            MenuLobbyRank.Pause();
            MenuLoading.Create(string.Empty);
            // The literal 7 requests base info, page one and the own entry together.
            RequestWorldRank(7, 0, PAGE_SIZE);
            return false;
        }
        else if (needUpdateWorldRank)
        {
            MenuLobbyRank.Pause();
            MenuLoading.Create(string.Empty);
            RequestWorldRank(7, 0, PAGE_SIZE);
            return false;
        }
        else
        {
            if (WorldRankMaxLength > 0)
                MenuLobbyRank.EnableShowRank();
            else
                MenuLobbyRank.ClearAndPause();
        }
            
        MenuLoading.ReleaseObject();
        return true;
    }
    /// <summary>
    /// World variant of RequestAreaRankItems. It requires every key in the range to be cached, via
    /// HasWorldRankList.
    /// </summary>
    public static void RequestWorldRankItems(uint offset, uint length)
    {
        MenuLobbyRank.Pause();
        byte reqFlag = (byte)RequestType.Rank;
        reqFlag |= (byte)RequestType.Player;
        if (!HasWorldRankList(offset, length))
            RequestWorldRank(reqFlag, offset, length);
        else
        {
            if (WorldRankMaxLength > 0)
                MenuLobbyRank.EnableShowRank();
        }
    }

    /// <summary>
    /// Sends the cached local timestamp and country 0. The reply goes to SelfResponseGetWorldRank,
    /// which re-runs CheckWorldRank. The loading overlay is created by callers, not here.
    /// </summary>
    public static void RequestWorldRank(byte reqFlag, uint offset, uint length)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_PERFORM_WORLD_RANK);
        CSReqMatchWorldRankingPara para = msg.stMsgPara.stReqMatchWorldRankingPara;
        {
            para.bReqFlag = reqFlag;
            para.dwTimestamp = worldRankLocalTimestamp;
            para.dwOffset = offset;
            para.dwLength = length;
            para.bCountry = 0;
        }
        Network.Instance.SendCSMsg(ref msg, SelfResponseGetWorldRank);
    }

    /// <summary>
    /// Country comes from ssPlayerInfo, which sets the scope to the player's area board.
    /// </summary>
    public static void RequestAreaRank(byte reqFlag, uint offset, uint length)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_PERFORM_WORLD_RANK);
        CSReqMatchWorldRankingPara para = msg.stMsgPara.stReqMatchWorldRankingPara;
        {
            para.bReqFlag = reqFlag;
            para.dwTimestamp = areaRankLocalTimestamp;
            para.dwOffset = offset;
            para.dwLength = length;
            para.bCountry = ssPlayerInfo.playerCountry;
        }
        Network.Instance.SendCSMsg(ref msg, SelfResponseGetAreaRank);
    }

    public static void SelfResponseGetWorldRank(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Sucess)
        {
            CSResMatchWorldRankingPara para = msg.stMsgPara.stResMatchWorldRankingPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // A closed leaderboard releases the loading overlay before it returns.
                if (para.bIsOpen == 0)
                {
                    MenuLobbyRank.Pause();
                    MenuLoading.ReleaseObject();
                    return;
                }
                // The flags say which parts the payload carries. Base info is processed before the
                // board because ProcessWorldRankInfo reads dwBeginTime and dwUpdateCycle from the
                // stored base info.
                if (para.stWRData.bFlag0 != 0)
                    ProcessBaseWorldInfo(para.stWRData.stBaseInfo);
                if (para.stWRData.bFlag1 != 0)
                    ProcessWorldRankInfo(para.stWRData.stBoard);
                if (para.stWRData.bFlag2 != 0)
                    ProcessMyWorldRankInfo(para.stWRData.stMe);
                // May send another request if the new data still call for a reset or update.
                CheckWorldRank();
            }
            else
            {
                ssWorldRankData.ErrorHandler(para.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
        // Reached after success, failure and error responses alike. Only the closed-board path
        // returns earlier, and it releases the overlay itself.
        MenuLoading.ReleaseObject();
    }

    public static void SelfResponseGetAreaRank(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Sucess)
        {
            CSResMatchWorldRankingPara para = msg.stMsgPara.stResMatchWorldRankingPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // Closed area board: the menu is paused and the overlay released before returning.
                if (para.bIsOpen == 0)
                {
                    MenuLobbyRank.Pause();
                    MenuLoading.ReleaseObject();
                    return;
                }
                if (para.stWRData.bFlag0 != 0)
                    ProcessBaseAreaInfo(para.stWRData.stBaseInfo);
                if (para.stWRData.bFlag1 != 0)
                    ProcessAreaRankInfo(para.stWRData.stBoard);
                if (para.stWRData.bFlag2 != 0)
                    ProcessMyAreaRankInfo(para.stWRData.stMe);
                
                // Repeats the check with the data just merged. This may send a further request.
                CheckAreaRank();
            }
            else
            {
                ssWorldRankData.ErrorHandler(para.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
        MenuLoading.ReleaseObject();
    }

    public static void FirstRequestWorldRankInfo()
    {
        // Asks for base info, page one and the own entry in one message. The reply goes to
        // ResponeGetWorldRankInfo, which refreshes the player-rank menu rather than calling
        // CheckWorldRank.
        byte type = (byte)(RequestType.Base | RequestType.Rank | RequestType.Player);
        RequestGetWorldRankInfo(type, worldRankLocalTimestamp, 0, PAGE_SIZE);
    }
    
    //The very first time update data, all update later will request rank after respond with base info
    public static void FirstRequestAreaRankInfo()
    {
        byte type = (byte)(RequestType.Base | RequestType.Rank | RequestType.Player);
        // Area counterpart of FirstRequestWorldRankInfo, sent with the player's country.
        RequestGetAreaRankInfo(type, areaRankLocalTimestamp, 0, PAGE_SIZE);
    }
    
    //Update world rank baseInfo
    public static void RequestWorldRankBaseInfo()
    {
        byte type = (byte)RequestType.Base;
        // Offset and length are 0 because only the Base bit is set.
        RequestGetWorldRankInfo(type, worldRankLocalTimestamp, 0, 0);
    }

    //Request player data of current lobby rank cycle
    public static void RequestWorldRankMyInfo()
    {
        byte type = (byte)RequestType.Player;
        // Fetches only the player's own entry for the current round.
        RequestGetWorldRankInfo(type, worldRankLocalTimestamp, 0, 0);
    }
    
    //Request world rank list of offset, length. Request my rank info too if needMyInfo set to true
    //If [offset, length] already exist, will ignore timestamp. Force update if [offset, length] not exist
    public static void RequestWorldRankList(uint offset, uint length, bool needMyInfo = false)
    {
        
        byte type = (byte)RequestType.Rank;
        if (needMyInfo)
        {
            type |= (byte)RequestType.Player;
        }
        uint timestamp = worldRankLocalTimestamp;
        // HasWorldRankListMax looks only at the endpoints and the bottom rank. A gap inside the
        // range does not force a timestamp-0 refetch.
        if (!HasWorldRankListMax(offset, length))
            timestamp = 0;
        RequestGetWorldRankInfo(type, timestamp, offset, length);
    }

    public static void RequestAreaRankList(uint offset, uint length, bool needMyInfo = false)
    {
        byte type = (byte)RequestType.Rank;
        if (needMyInfo)
        {
            type |= (byte)RequestType.Player;
        }
        uint timestamp = areaRankLocalTimestamp;
        // Uses the area endpoint test, so a range ending on the last rank is refetched only if an
        // endpoint is missing.
        if (!HasAreaRankListMax(offset, length))
            timestamp = 0;
        RequestGetAreaRankInfo(type, timestamp, offset, length);
    }

    /// <summary>
    /// Sends only when the range is missing, no load is pending and at least 1.5 s have passed
    /// since the last sent load. Otherwise the callback runs at once on cached data. Example: calls
    /// at t=10.0 and t=11.0 give the second call a delta of 1.0, so its callback runs immediately.
    /// </summary>
    public static void LoadAreaRankList(uint offset, uint length, LoadCompleteDelegate callback = null)
    {
        byte type = (byte)RequestType.Rank;
        uint timestamp = areaRankLocalTimestamp;
        float deltaTime;
        // NaN marks "never sent". 5.0 is used in its place so the first call passes the 1.5 s
        // throttle.
        if (float.IsNaN(lastAreaRequestTime)) deltaTime = 5.0f;
        else deltaTime = Time.realtimeSinceStartup - lastAreaRequestTime;
        if (!HasAreaRankListMax(offset, length) && loadAreaRankCallback == null && deltaTime >= 1.5f)
        {
            // A null callback leaves the pending slot empty, so it does not block later loads.
            loadAreaRankCallback = callback;
            ssLogger.Log("Request world rank data from server");
            // Any load that reaches the server asks with timestamp 0, and the request carries only
            // the Rank bit.
            timestamp = 0;

            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_PERFORM_WORLD_RANK);
            CSReqMatchWorldRankingPara para = msg.stMsgPara.stReqMatchWorldRankingPara;
            {
                para.bReqFlag = type;
                para.dwTimestamp = timestamp;
                para.dwOffset = offset;
                para.dwLength = length;
                para.bCountry = (byte)ssPlayerInfo.playerCountry;
            }
            // Stamped on send, not on reply. The throttle therefore measures time between
            // requests.
            lastAreaRequestTime = Time.realtimeSinceStartup;
            Network.Instance.SendCSMsg(ref msg, OnLoadAreaRankList);
            MenuLoading.Create(string.Empty);
        }
        else if (callback != null)
            callback(offset, length);
    }

    /// <summary>
    /// Response to LoadAreaRankList. It merges the payload like the other handlers and then hands
    /// the range the server actually returned to the pending callback.
    /// </summary>
    public static void OnLoadAreaRankList(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Sucess)
        {
            CSResMatchWorldRankingPara para = msg.stMsgPara.stResMatchWorldRankingPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (para.bIsOpen == 0)
                {
                    // A closed board drops the pending callback without calling it.
                    loadAreaRankCallback = null;
                    MenuLoading.ReleaseObject();
                    return;
                }
                if (para.stWRData.bFlag0 != 0)
                    ProcessBaseAreaInfo(para.stWRData.stBaseInfo);
                if (para.stWRData.bFlag1 != 0)
                    ProcessAreaRankInfo(para.stWRData.stBoard);
                if (para.stWRData.bFlag2 != 0)
                    ProcessMyAreaRankInfo(para.stWRData.stMe);
                
                if (loadAreaRankCallback != null)
                {
                    // The callback receives the returned board range, and the pending slot is
                    // freed after it runs.
                    loadAreaRankCallback(para.stWRData.stBoard.dwBeginIdx, para.stWRData.stBoard.dwBoardLen);
                    loadAreaRankCallback = null;
                }
                
            }
            else
            {
                ssWorldRankData.ErrorHandler(para.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
        // Cleared again so failed sends and error responses also free the slot for the next
        // LoadAreaRankList.
        loadAreaRankCallback = null;
        MenuLoading.ReleaseObject();
    }

    public static void LoadWorldRankList(uint offset, uint length, LoadCompleteDelegate callback = null)
    {
        byte type = (byte)RequestType.Rank;
        uint timestamp = worldRankLocalTimestamp;
        float deltaTime;
        // World loads are throttled by lastRequestTime, which is separate from the area timer. A
        // world load does not delay an area load.
        if (float.IsNaN(lastRequestTime)) deltaTime = 5.0f;
        else deltaTime = Time.realtimeSinceStartup - lastRequestTime;
        // Same gate as the area load. The pending callback is cleared by every response to the
        // load.
        if (!HasWorldRankListMax(offset, length) && loadWorldRankCallback == null && deltaTime >= 1.5f)
        {
            loadWorldRankCallback = callback;
            ssLogger.Log("Request world rank data from server");
            timestamp = 0;
            
            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_PERFORM_WORLD_RANK);
            CSReqMatchWorldRankingPara para = msg.stMsgPara.stReqMatchWorldRankingPara;
            {
                para.bReqFlag = type;
                para.dwTimestamp = timestamp;
                para.dwOffset = offset;
                para.dwLength = length;
                para.bCountry = 0;
            }
            // Stamped when the request is sent, so the 1.5 s gap runs from the previous send.
            lastRequestTime = Time.realtimeSinceStartup;
            Network.Instance.SendCSMsg(ref msg, OnLoadWorldRankList);
            MenuLoading.Create(string.Empty);
        }
        else if (callback != null)
            callback(offset, length);
    }

    /// <summary>
    /// Response to LoadWorldRankList, mirroring OnLoadAreaRankList, including clearing the pending
    /// callback on every path.
    /// </summary>
    public static void OnLoadWorldRankList(CSMsgResult result, CSMsg msg)
    {
        if (result == CSMsgResult.Sucess)
        {
            CSResMatchWorldRankingPara para = msg.stMsgPara.stResMatchWorldRankingPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (para.bIsOpen == 0)
                {
                    loadWorldRankCallback = null;
                    MenuLoading.ReleaseObject();
                    return;
                }
                if (para.stWRData.bFlag0 != 0)
                    ProcessBaseWorldInfo(para.stWRData.stBaseInfo);
                if (para.stWRData.bFlag1 != 0)
                    ProcessWorldRankInfo(para.stWRData.stBoard);
                if (para.stWRData.bFlag2 != 0)
                    ProcessMyWorldRankInfo(para.stWRData.stMe);
                
                if (loadWorldRankCallback != null)
                {
                    // The range passed is dwBeginIdx and dwBoardLen from the reply, which need not
                    // match the offset and length that were requested.
                    loadWorldRankCallback(para.stWRData.stBoard.dwBeginIdx, para.stWRData.stBoard.dwBoardLen);
                    loadWorldRankCallback = null;
                }
                
            }
            else
            {
                ssWorldRankData.ErrorHandler(para.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
        loadWorldRankCallback = null;
        MenuLoading.ReleaseObject();
    }

    /// <summary>
    /// Sends the caller's timestamp unchanged. 0 is used elsewhere to force a fresh page. The
    /// overlay is shown after the send and released by ResponseGetAreaRankInfo.
    /// </summary>
    public static void RequestGetAreaRankInfo(byte reqFlag, uint timestamp, uint offset, uint length)
    {
        ssLogger.Log("RequestGetAreaRankInfo");
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_PERFORM_WORLD_RANK);
        CSReqMatchWorldRankingPara para = msg.stMsgPara.stReqMatchWorldRankingPara;
        {
            para.bReqFlag = reqFlag;
            para.dwTimestamp = timestamp;
            para.dwOffset = offset;
            para.dwLength = length;
            para.bCountry = ssPlayerInfo.playerCountry;
        }
        Network.Instance.SendCSMsg(ref msg, ResponseGetAreaRankInfo);
        MenuLoading.Create(string.Empty);
    }
    public static void ResponseGetAreaRankInfo(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResponeGetAreaRankInfo");
        // Released before any check, so the closed-board return and the error paths also remove
        // the overlay.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Sucess)
        {
            CSResMatchWorldRankingPara para = msg.stMsgPara.stResMatchWorldRankingPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (para.bIsOpen == 0)
                {
                    return;
                }
                if (para.stWRData.bFlag0 != 0)
                    ProcessBaseAreaInfo(para.stWRData.stBaseInfo);
                if (para.stWRData.bFlag1 != 0)
                    ProcessAreaRankInfo(para.stWRData.stBoard);
                if (para.stWRData.bFlag2 != 0)
                    ProcessMyAreaRankInfo(para.stWRData.stMe);
                
                // Refreshes the player-rank menu only if it exists. This handler never calls
                // CheckAreaRank.
                if (MenuComponent<MenuPlayerRank>.HasInstance)
                    MenuComponent<MenuPlayerRank>.Instance.ShowAreaRank();
            }
            else
            {
                ssWorldRankData.ErrorHandler(para.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }

    /// <summary>
    /// 请求世界排行榜数据
    /// </summary>
    public static void RequestGetWorldRankInfo(byte reqFlag, uint timestamp, uint offset, uint length)
    {
        ssLogger.Log("RequestGetWorldRankInfo");
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_PERFORM_WORLD_RANK);
        CSReqMatchWorldRankingPara para = msg.stMsgPara.stReqMatchWorldRankingPara;
        {
            para.bReqFlag = reqFlag;
            para.dwTimestamp = timestamp;
            para.dwOffset = offset;
            para.dwLength = length;
            para.bCountry = 0;
        }
        Network.Instance.SendCSMsg(ref msg, ResponeGetWorldRankInfo);

        //一旦发送查询世界排行榜信息，就必须显示请求中...界面，给玩家发（换班中）的信息
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// Passing a RequestType selects this overload. It sends the current server time as the
    /// timestamp instead of the cached board timestamp.
    /// </summary>
    public static void RequestGetWorldRankInfo(RequestType type, uint offset = 0, uint length = PAGE_SIZE)
    {
        RequestGetWorldRankInfo((byte)type, (uint)GetCurrentServerTime(), offset, length);
    }

    /// <summary>
    /// 请求服务器世界排行榜数据后的回应
    /// </summary>
    public static void ResponeGetWorldRankInfo(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResponeGetWorldRankInfo");

        // Released first, matching ResponseGetAreaRankInfo, so every exit path clears the overlay.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Sucess)
        {
            CSResMatchWorldRankingPara para = msg.stMsgPara.stResMatchWorldRankingPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                if (para.bIsOpen == 0)
                {
                    return;
                }
                if (para.stWRData.bFlag0 != 0)
                    ProcessBaseWorldInfo(para.stWRData.stBaseInfo);
                if (para.stWRData.bFlag1 != 0)
                    ProcessWorldRankInfo(para.stWRData.stBoard);
                if (para.stWRData.bFlag2 != 0)
                    ProcessMyWorldRankInfo(para.stWRData.stMe);

                if (MenuComponent<MenuPlayerRank>.HasInstance)
                    MenuComponent<MenuPlayerRank>.Instance.ShowWorldRank();
            }
            else
            {
                ssWorldRankData.ErrorHandler(para.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }

    /// <summary>
    /// 处理世界排行榜的基本信息
    /// </summary>
    static void ProcessBaseWorldInfo(STClientWRBaseInfo baseInfo)
    {
        // Setting true does not trigger a reset. Existing board and friend data survive new base
        // info.
        ssWorldRankData.HasWorldRankBaseInfo = true;

        ssWorldRankData.worldRankBaseInfo = baseInfo;

        // Offset = client time - server time, so GetCurrentServerTime returns client - offset.
        // Example: client 1000050 and server 1000000 give an offset of 50. The area handler writes
        // the same field, so the later base info wins.
        deltaTime = ssUtil.GetCurrentClientTime() - (int)ssWorldRankData.worldRankBaseInfo.dwSvrTime;
        // Persists the server's priority flag in PlayerPrefs under a fixed key.
        PlayerPrefs.SetInt("WorldRankPrioritized", worldRankBaseInfo.bPrioritized);
    }

    /// <summary>
    /// 处理大区排行榜的基本信息
    /// </summary>
    static void ProcessBaseAreaInfo(STClientWRBaseInfo baseInfo)
    {
        ssWorldRankData.HasAreaRankBaseInfo = true;

        ssWorldRankData.areaRankBaseInfo = baseInfo;
        // Overwrites the shared clock offset that world base info also sets.
        deltaTime = ssUtil.GetCurrentClientTime() - (int)ssWorldRankData.areaRankBaseInfo.dwSvrTime;
        PlayerPrefs.SetInt("AreaRankPrioritized", areaRankBaseInfo.bPrioritized);
    }

    /// <summary>
    /// 处理世界排行榜的排行数据
    /// </summary>
    static void ProcessWorldRankInfo(STClientWRBoard rankInfo)
    {
        // A new board timestamp means a new snapshot. The cache is cleared so pages from different
        // snapshots never mix. With an equal timestamp, entries are merged into the existing
        // cache.
        if (ssWorldRankData.WorldRankLocalTimestamp != rankInfo.dwTimestamp)
        {
            ssWorldRankData.worldRankLocalTimestamp = rankInfo.dwTimestamp;
            ssWorldRankData.worldRankBoard.Clear();
        }

        // Skipped when the cycle is 0, which would divide by zero. In that case the last update
        // time keeps its previous value.
        if (ssWorldRankData.worldRankBaseInfo.dwUpdateCycle != 0)
        {
            // Aligns the board timestamp down to its cycle boundary and then adds the offset.
            // Example: begin 1000, cycle 300, timestamp 1950 gives (950 % 300) = 50, so 1900 + 6 =
            // 1906.
            ssWorldRankData.worldRankLastUpdateTime = ssWorldRankData.worldRankLocalTimestamp
                - (ssWorldRankData.worldRankLocalTimestamp - ssWorldRankData.worldRankBaseInfo.dwBeginTime)
                % ssWorldRankData.worldRankBaseInfo.dwUpdateCycle + TIME_OFFSET;
        }
        // Always taken from the payload, even when it carries no entries.
        ssWorldRankData.worldRankMaxLength = rankInfo.dwMaxLimitIdx;
        if (rankInfo.dwBoardLen > 0)
        {
            WRankItem rankItem = rankInfo.astBoard[0];
            uint index = 0;
            // Entries are stored by their own dwIndex, not by array position. A page can therefore
            // fill any rank slots.
            for (index = 0; index < rankInfo.dwBoardLen; ++index)
            {
                rankItem = rankInfo.astBoard[index];
                ssWorldRankData.worldRankBoard[rankItem.dwIndex] = rankItem;
            }
        }
    }
    
    //Process area rank. Will clear old data when changing country
    static void ProcessAreaRankInfo(STClientWRBoard rankInfo)
    {
        // Same snapshot rule as the world board. A changed timestamp clears the area cache.
        if (ssWorldRankData.AreaRankLocalTimestamp != rankInfo.dwTimestamp)
        {
            ssWorldRankData.areaRankLocalTimestamp = rankInfo.dwTimestamp;
            ssWorldRankData.areaRankBoard.Clear();
        }

        if (ssWorldRankData.areaRankBaseInfo.dwUpdateCycle != 0)
        {
            ssWorldRankData.areaRankLastUpdateTime = ssWorldRankData.areaRankLocalTimestamp
                - (ssWorldRankData.areaRankLocalTimestamp - ssWorldRankData.areaRankBaseInfo.dwBeginTime)
                % ssWorldRankData.areaRankBaseInfo.dwUpdateCycle + TIME_OFFSET;
        }
        // Recorded for every board payload, so Area reflects the country of the last board
        // received.
        ssWorldRankData.areaRankCountry = (ENMCOUNTRY)rankInfo.bCountry;
        ssWorldRankData.areaRankMaxLength = rankInfo.dwMaxLimitIdx;
        for (uint i = 0; i < rankInfo.dwBoardLen; i++)
        {
            WRankItem rankItem = rankInfo.astBoard[i];
            // An entry at rank 1 finds key 0 cached only if an earlier payload stored one. In that
            // case everything stored so far is dropped before the new entry is written.
            if (rankItem.dwIndex <= 1 && ssWorldRankData.areaRankBoard.ContainsKey(rankItem.dwIndex - 1))
            {
                //Request new country rank data. Clear old Data
                ssWorldRankData.areaRankBoard.Clear();
            }
            ssWorldRankData.areaRankBoard[rankItem.dwIndex] = rankItem;
        }
    }

    /// <summary>
    /// 处理我的世界排行榜排行信息
    /// </summary>
    static void ProcessMyWorldRankInfo(WRankItem myInfo)
    {
        // Stores whatever the payload carries, without comparing rounds or timestamps.
        ssWorldRankData.myWorldRankInfo = myInfo;
    }

    /// <summary>
    /// 处理我的大区排行榜排行信息
    /// </summary>
    static void ProcessMyAreaRankInfo(WRankItem myInfo)
    {
        ssWorldRankData.myAreaRankInfo = myInfo;
    }

    /// <summary>
    /// 请求玩家上一个世界排行榜数据
    /// </summary>
    public static void RequestGetPlayerLastWorldRankInfo(List<uint> UIDs)
    {
        ssLogger.Log("RequestGetPlayerLastWorldRankInfo");
        // Ceiling division over FRIEND_MAX_NUM. An empty list gives 0 and sends nothing.
        int times = (UIDs.Count + FRIEND_MAX_NUM - 1) / FRIEND_MAX_NUM;
        for (int i = 0; i < times; i++)
        {
            CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_PERFORM_FRIEND_LAST_WORLD_RANK);
            CSReqMatchFriendLastWorldRankPara para = msg.stMsgPara.stReqMatchFriendLastWorldRankPara;
            {
                // Each batch carries the round timestamp of the friend data already held. That
                // timestamp is 0 after a reset.
                para.dwTimestamp = worldRankTimestamp;
                int index = i * FRIEND_MAX_NUM;
                int count = 0;
                // Copies the next slice, stopping at either the end of the list or 1000 entries.
                // The last batch can be short.
                while (index < UIDs.Count && count < FRIEND_MAX_NUM)
                {
                    para.FriendUID[count++] = UIDs[index++];
                }
                para.wFriendNum = (ushort)count;
            }
            Network.Instance.SendCSMsg(ref msg, ResponeGetPlayerLastWorldRankInfo);
        }
    }

    /// <summary>
    /// 请求玩家上一个世界排行榜数据后的回应
    /// </summary>
    public static void ResponeGetPlayerLastWorldRankInfo(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResponeGetPlayerLastWorldRankInfo");
        if (result == CSMsgResult.Sucess)
        {
            CSResMatchFriendLastWorldRankPara para = msg.stMsgPara.stResMatchFriendLastWorldRankPara;
            if (ssUtil.IsSuccessfulResponse(para.stResultInfo))
            {
                // A different round clears the old friend places first. Batches from the same
                // round accumulate into one dictionary.
                if (worldRankTimestamp != para.dwTimestamp)
                {
                    ssWorldRankData.friendWorldRankData.Clear();
                    ssWorldRankData.worldRankTimestamp = para.dwTimestamp;
                }
                for (int i = 0; i < para.wFriendNum; i++)
                {
                    FriendWRData data = para.astFriendWRData[i];
                    // Keyed by UID, so a repeated UID overwrites its earlier place.
                    ssWorldRankData.friendWorldRankData[data.dwUID] = data;
                }
                // Only the friend menu or the player-info menu is refreshed, depending on the
                // garage UI state. In other states the data is stored silently.
                if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MAIN_MENU)
                {
                    if (MenuComponent<MenuFriend>.HasInstance)
                        MenuComponent<MenuFriend>.Refresh();
                }
                else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.PLAYER_INFO)
                {
                    MenuComponent<MenuPlayerInfo>.Instance.UpdateWorldRank();
                }
            }
            else
            {
                ssWorldRankData.ErrorHandler(para.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler();
        }
    }

    /// <summary>
    /// 错误处理
    /// </summary>
    static void ErrorHandler(PromptInfo promptInfo)
    {
        // Shows a single-button popup with the tip text for the server's result info.
        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(promptInfo));
    }

    static int GetCurrentServerTime()
    {
        // The offset stays 0 until base info arrives, so before that this is simply the client
        // time.
        return ssUtil.GetCurrentClientTime() - deltaTime;
    }

    /// <summary>
    /// Replaces the dictionaries instead of clearing them, so references obtained earlier from
    /// WorldRankDict keep the old contents. worldRankMaxLength, deltaTime and the load callback are
    /// left as they were.
    /// </summary>
    public static void ResetWorldRank()
    {
        worldRankLocalTimestamp = 0;
        worldRankLastUpdateTime = 0;
        worldRankBaseInfo = new STClientWRBaseInfo();
        worldRankBoard = new Dictionary<uint, WRankItem>();
        worldRankTimestamp = 0;
        myWorldRankInfo = new WRankItem();
        friendWorldRankData = new Dictionary<uint, FriendWRData>();
    }

    /// <summary>
    /// Area counterpart of ResetWorldRank. It also renews friendAreaRankData.
    /// </summary>
    public static void ResetAreaRank()
    {
        areaRankLocalTimestamp = 0;
        areaRankLastUpdateTime = 0;
        areaRankBaseInfo = new STClientWRBaseInfo();
        areaRankBoard = new Dictionary<uint, WRankItem>();
        areaRankTimestamp = 0;
        myAreaRankInfo = new WRankItem();
        friendAreaRankData = new Dictionary<uint, FriendWRData>();
    }

    #region Fields

    // 本地数据
    private static bool hasWorldRankBaseInfo = false;
    /// <summary>
    /// Read and written only through HasAreaRankBaseInfo, whose setter resets the area cache on
    /// false.
    /// </summary>
    private static bool hasAreaRankBaseInfo = false;
    private static STClientWRBaseInfo worldRankBaseInfo = new STClientWRBaseInfo();
    private static STClientWRBaseInfo areaRankBaseInfo = new STClientWRBaseInfo();
    private static WRankItem myWorldRankInfo = new WRankItem();
    private static WRankItem myAreaRankInfo = new WRankItem();
    /// <summary>
    /// Keys are 1-based rank indexes taken from each entry's dwIndex.
    /// </summary>
    private static Dictionary<uint, WRankItem> worldRankBoard = new Dictionary<uint, WRankItem>();
    private static Dictionary<uint, WRankItem> areaRankBoard = new Dictionary<uint, WRankItem>();
    /// <summary>
    /// Keyed by friend UID. Holds only the round matching worldRankTimestamp.
    /// </summary>
    private static Dictionary<uint, FriendWRData> friendWorldRankData = new Dictionary<uint, FriendWRData>();
    private static Dictionary<uint, FriendWRData> friendAreaRankData = new Dictionary<uint, FriendWRData>();

    //Callback of loading specified range of data
    static LoadCompleteDelegate loadAreaRankCallback;
    /// <summary>
    /// At most one pending world load. While it is non-null, LoadWorldRankList answers from the
    /// cache instead of sending.
    /// </summary>
    static LoadCompleteDelegate loadWorldRankCallback;

    /// <summary>
    /// Cycle-aligned update time plus TIME_OFFSET, computed in ProcessWorldRankInfo.
    /// worldRankTimeElapsed measures from it.
    /// </summary>
    private static uint worldRankLastUpdateTime = 0;                // 世界排行更新的时间
    private static uint areaRankLastUpdateTime = 0;
    /// <summary>
    /// Round timestamp of the cached friend data, compared with each friend response's timestamp.
    /// </summary>
    private static uint worldRankTimestamp = 0;                     // 以前的
    private static uint areaRankTimestamp = 0;

    /// <summary>
    /// Overwritten by the first area board received.
    /// </summary>
    static ENMCOUNTRY areaRankCountry = ENMCOUNTRY.ChineseMainland;
    /// <summary>
    /// Client time minus server time in seconds. Shared by both boards and set by whichever base
    /// info arrived last.
    /// </summary>
    private static int deltaTime = 0;
    private static uint worldRankMaxLength = 0;
    private static uint areaRankMaxLength = 0;
    /// <summary>
    /// Timestamp of the cached world board. 0 means no board, or a reset.
    /// </summary>
    private static uint worldRankLocalTimestamp = 0;
    private static uint areaRankLocalTimestamp = 0;
    /// <summary>
    /// NaN until the first area load is sent. Together with lastRequestTime it drives the 1.5 s
    /// throttle.
    /// </summary>
    private static float lastAreaRequestTime = float.NaN;
    private static float lastRequestTime = float.NaN;

    #endregion
}
