/*
 * Holds the current racer's skill state for one game session. It is a singleton built by
 * CreateRacer, which reads the racer's skill table from ssRacerInfo.CurRacerInfo, using the DF
 * skill list in DF boss mode and the normal list otherwise. Update runs each frame and counts down
 * the haste-fly, random-buffer, war-god, Npc2Oil, MonsterTruck and oil-saving timers. Trigger
 * methods called from elsewhere start each skill by activating buffers through ssBufferMgr and
 * driving MenuInGame widgets. Configured times arrive as integers and are scaled by 0.001 into
 * seconds. Skill uses are logged as CryptoRacerSkillStatInfo records, which FillAntiAddonData
 * copies into the end-of-game data.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Protocol;

#region
/// <summary>
/// Plain class, not a MonoBehaviour, so nothing ticks it automatically: its owner must call Update,
/// and CreateRacer must run before Instance returns anything.
/// </summary>
public class ssRacer
{
    #region RacerHasteFly

    //暴走模式
    private CryptoRacerSkillStatInfo hasteFlyAntiAddOnData;

    /// <summary>
    /// Uses of haste fly left this game; TriggerHasteFly spends one per activation and refuses once
    /// it reaches 0.
    /// </summary>
    private IntCrypto hasteFlyTimes = new IntCrypto(0); //magic add...
    /// <summary>
    /// Seconds of flight still left; a value above 0 is what IsInHasteFly reports as flying.
    /// </summary>
    private FloatCrypto hasteFlyTimer = new FloatCrypto(0); //暴走模式
    /// <summary>
    /// Configured flight length in seconds, set once from the skill parameter.
    /// </summary>
    private FloatCrypto hasteFlyTime = new FloatCrypto(0); //暴走模式
    /// <summary>
    /// Seconds until the next trigger is allowed. It is counted from the trigger moment, so it
    /// covers the flight plus the cooldown.
    /// </summary>
    private FloatCrypto hasteFlyCdTimer = new FloatCrypto(0); //暴走模式
    /// <summary>
    /// Configured cooldown length in seconds that follows the flight.
    /// </summary>
    private FloatCrypto hasteFlyCdTime = new FloatCrypto(0); //暴走模式
    private FloatCrypto totalHasteFlyTime = new FloatCrypto(0); //暴走模式

    public int HasteFlyTimes // 飞的次数  magic add...
    {
        get
        {
            return hasteFlyTimes.Value;
        }
    }

    /// <summary>
    /// Full cycle length measured from the trigger. For example, a 3 s flight with a 10 s cooldown
    /// gives 13, which is the value the cooldown timer starts from.
    /// </summary>
    public float HasteFlyCdTime //飞的时候时间
    {
        get
        {
            return hasteFlyCdTime.Value + hasteFlyTime.Value;
        }
    }

    /// <summary>
    /// Seconds of the cycle still remaining; UpdateHasteFly clamps it at 0 once it runs out.
    /// </summary>
    public float HasteFlyCurCdTime
    {
        get
        {
            return hasteFlyCdTimer.Value;
        }
    }

    public float TotalHasteFlyTime
    {
        get
        {
            return totalHasteFlyTime.Value;
        }
    }

    //暴走模式
    public bool IsInHasteFly
    {
        // Becomes false either when StopHasteFly zeroes the timer or when the countdown in
        // UpdateHasteFly passes 0.
        get
        {
            return hasteFlyTimer.Value > 0;
        }
    }

    /// <summary>
    /// Loads the haste-fly parameters only when the selected racer record matches the racer in
    /// play. It takes the first matching skill entry whose first parameter is above 0. If no entry
    /// matches, the times stay 0 and TriggerHasteFly never fires.
    /// </summary>
    private void InitHasteFly()
    {
        if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID)
        {
            if(ssGameWorld.Instance.IsInDFBossMode)
            {
                // DF entries carry unsigned parameters, hence the int casts; the normal list below
                // already holds ints.
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; i++)
                {
                    Protocol.RacerDFSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                    if (skillInfo.bID == (int)Protocol.ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_HASTFLY
                        && skillInfo.dwPara1 > 0)
                    {
                        InitHasteFlyData((int)skillInfo.dwPara1, (int)skillInfo.dwPara2, (int)skillInfo.dwPara3);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bSkillInfoNum; i++)
                {
                    Protocol.RacerSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerSkillInfo[i];
                    if (skillInfo.bID == (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_HASTEFLY
                        && skillInfo.iPara1 > 0)
                    {
                        InitHasteFlyData(skillInfo.iPara1, skillInfo.iPara2, skillInfo.iPara3);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Parameters arrive in thousandths of a second. For example, 3000 for the flight gives 3.0 s
    /// and 10000 for the cooldown gives 10.0 s. The third parameter is a use count and is not
    /// scaled.
    /// </summary>
    private void InitHasteFlyData(int _hasteFlyTime, int _hasteFlyCdTime, int _hasteFlyTimes)
    {
        hasteFlyTime.Value = _hasteFlyTime * .001f;
        hasteFlyCdTime.Value = _hasteFlyCdTime * .001f;
        hasteFlyTimes.Value = _hasteFlyTimes;
    }

    /// <summary>
    /// Starts a flight only when every gate passes. The gates are: not in a boss battle, not in the
    /// skip-gas-station animation, not target-jumping, not in an award level, the vehicle able to
    /// fly, help not paused, uses left, no cooldown running, not already flying, and a non-zero
    /// configured duration.
    /// </summary>
    public void TriggerHasteFly()
    {
        bool isBoosting = ssPlayerVehicle.Instance.InBossBattle;
        // With no game world, the check counts as in-animation, which blocks the trigger.
        bool isInSkipGasStationAnim = ssGameWorld.Instance ? ssGameWorld.Instance.bIsInSkipGasStationAnim:true;
        bool recoverPlayerProgress = ssPlayerVehicle.Instance.bTargetJumping || AwardLevelMgr.bInAwardLevelState;

        if (!isBoosting && !isInSkipGasStationAnim && !ssPlayerVehicle.Instance.bTargetJumping &&
            !recoverPlayerProgress &&
            ssPlayerVehicle.Instance.CanFly && !HelpRoot.InHelpAndPaused &&
            hasteFlyTimes.Value > 0 && hasteFlyCdTimer.Value <= 0 &&
            hasteFlyTimer.Value <= 0 && hasteFlyTime.Value > 0)
        {
            // The use is spent and both timers are loaded at the same moment. The cooldown
            // therefore runs in parallel with the flight: a 3 s flight with a 10 s cooldown allows
            // the next trigger 10 s after landing.
            hasteFlyTimes.Value--;
            hasteFlyTimer.Value = hasteFlyTime.Value;
            hasteFlyCdTimer.Value = hasteFlyCdTime.Value + hasteFlyTime.Value;

            // The buffer parameter is set before activation so that the fly buffer is started with
            // the flight length as its duration.
            ssBufferMgr.Instance.SetBufferParam(EBufferType.EBT_FLY, false);
            ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_FLY, true, true, hasteFlyTime.Value);
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.ShowSkillProgressBar(MenuInGame.SkillType.EST_HasteFly);
            }
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.StartBigBoost(false,false, EBufferType.EBT_RacerHasteFly);
            }

            if (ssAudioManager.Instance != null)
            {
                ssAudioManager.Instance.playVoice(VoiceType.EVT_RACER_SKILL, ssPlayerVehicle.Instance.CachedTM.position);
            }
        }

    }

    /// <summary>
    /// Called when the flight actually begins. A stat record is opened only if the flight came from
    /// this skill. The record starts with the current forward speed in both speed slots and the run
    /// mileage at take-off in the third slot.
    /// </summary>
    public void OnRealStartFly()
    {
        if (IsInHasteFly)
        {
            hasteFlyAntiAddOnData = new CryptoRacerSkillStatInfo();
            useSkillInfo.Add(hasteFlyAntiAddOnData);

            // The skill id comes from the DF enum or the normal enum to match the list the
            // parameters were read from.
            hasteFlyAntiAddOnData.dwSkillID = ssGameWorld.Instance.IsInDFBossMode ? (int)ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_HASTFLY : (int)ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_HASTEFLY;
            hasteFlyAntiAddOnData.dwSkillBeginTime = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
            hasteFlyAntiAddOnData.dwStatPara1 = (int)ssPlayerVehicle.Instance.Velocity.z;
            hasteFlyAntiAddOnData.dwStatPara2 = (int)ssPlayerVehicle.Instance.Velocity.z;
            hasteFlyAntiAddOnData.dwStatPara3 = (int)ssPlayerVehicle.Instance.GetRunMileage();
        }
    }

    /// <summary>
    /// Coroutine that waits one cooldown length and then zeroes the configured cooldown
    /// hasteFlyCdTime, not the running hasteFlyCdTimer. Later triggers would then get a cycle equal
    /// to just the flight time.
    /// </summary>
    IEnumerator ResetHasteFlyCd()
    {
        yield return new WaitForSeconds(hasteFlyCdTime.Value);
        hasteFlyCdTime.Value = 0;
    }

    /// <summary>
    /// Skips all countdown while the game is paused, so neither flight nor cooldown advances during
    /// a pause.
    /// </summary>
    private void UpdateHasteFly()
    {
        if (!ssGame.Paused)
        {
            if (hasteFlyTimer.Value > 0)
            {
                hasteFlyTimer.Value -= Time.deltaTime;
                // The timer reaching 0 or below ends the flight through StopHasteFly, which hides
                // the progress bar.
                if (!(hasteFlyTimer.Value > 0))
                {
                    StopHasteFly();
                }
                else
                {
                    // While flying, the record's first slot keeps the highest forward speed seen
                    // so far.
                    if(hasteFlyAntiAddOnData != null)
                    {
                        hasteFlyAntiAddOnData.dwStatPara1 = Mathf.Max(hasteFlyAntiAddOnData.dwStatPara1, (int)ssPlayerVehicle.Instance.Velocity.z);
                        hasteFlyAntiAddOnData.dwStatPara1 = Mathf.Max(hasteFlyAntiAddOnData.dwStatPara1, (int)ssPlayerVehicle.Instance.Velocity.z);
                    }
                    if (MenuComponent<MenuInGame>.HasInstance)
                    {
                        // Bar fill is the remaining fraction of the flight: 1.5 s left of 3 s
                        // shows 0.5. A zero duration shows full to avoid dividing by 0.
                        MenuComponent<MenuInGame>.Instance.UpdateSkillProgressBar(MenuInGame.SkillType.EST_HasteFly,
                        hasteFlyTime.Value > 0 ? hasteFlyTimer.Value / hasteFlyTime.Value : 1f);
                    }
                }
            }
            if (hasteFlyCdTimer.Value > 0)
            {
                // The cooldown timer always starts at or above the flight timer. When it hits 0
                // the flight is over anyway, and zeroing both leaves a clean idle state.
                hasteFlyCdTimer.Value -= Time.deltaTime;
                if (hasteFlyCdTimer.Value <= 0)
                {
                    hasteFlyCdTimer.Value = 0;
                    hasteFlyTimer.Value = 0;
                }
            }
        }
    }

    /// <summary>
    /// Ends the flight immediately but leaves the cooldown running, so the next trigger still waits
    /// for hasteFlyCdTimer.
    /// </summary>
    public void StopHasteFly()
    {
        if (MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.HideSkillProgressBar(MenuInGame.SkillType.EST_HasteFly);
        }

        hasteFlyTimer.Value = 0;
    }

    /// <summary>
    /// Closes the open record. The end time is stamped, and the take-off mileage in the third slot
    /// is replaced with the distance covered: taking off at 1200 and landing at 1850 stores 650.
    /// The reference is then dropped so that a later stop event cannot edit this record again.
    /// </summary>
    public void OnRealStopFly()
    {
        if(hasteFlyAntiAddOnData != null)
        {
            hasteFlyAntiAddOnData.dwSkillEndTime = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
            hasteFlyAntiAddOnData.dwStatPara3 = (int)ssPlayerVehicle.Instance.GetRunMileage() - hasteFlyAntiAddOnData.dwStatPara3;

            hasteFlyAntiAddOnData = null;
        }
    }


    /// <summary>
    /// The skill button state is forwarded only while uses remain, so an exhausted skill's button
    /// is not re-enabled.
    /// </summary>
    public void SetHasteFlyEnableState(bool _enalbe)
    {
        if (hasteFlyTimes.Value > 0 && MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_HasteFly(_enalbe);
        }
    }

    #endregion

    #region RandomBuffer

    /// <summary>
    /// One weighted choice in the random-buffer draw. It carries the buffer type, its weight, how
    /// many times it has fired this game and its cap, plus a parameter used as both duration and
    /// value on activation.
    /// </summary>
    public class RandomBufferItem
    {
        public IntCrypto BufferType = new IntCrypto(0);
        public IntCrypto Probability = new IntCrypto(0);
        public IntCrypto CurGenerateNum = new IntCrypto(0);
        public IntCrypto GenerateNumLimit = new IntCrypto(0);
        public IntCrypto Para1 = new IntCrypto(0);

        public RandomBufferItem(Protocol.RandomSkillBuffInfo astRandomSkillInfo)
        {
            BufferType.Value = astRandomSkillInfo.bRandomSkillBuffID;
            Probability.Value = (int)astRandomSkillInfo.dwBuffRandomWeight;
            CurGenerateNum.Value = 0;
            GenerateNumLimit.Value = (int)astRandomSkillInfo.dwBuffRandomNumLimit;
            Para1.Value = (int)astRandomSkillInfo.dwPara1;
        }

        public int GetRandomProbability()
        {
            // An item that has reached its cap weighs 0 and drops out of the draw. With a limit of
            // 2, the weight is 0 after the second activation.
            return CurGenerateNum.Value < GenerateNumLimit.Value ? Probability.Value : 0;
        }

        public void AddGenerateNum()
        {
            CurGenerateNum.Value++;
        }
    }

    /// <summary>
    /// True only when the racer owns the random skill; UpdateRandomBuffer does nothing otherwise.
    /// </summary>
    public BoolCrypto EnableRandomBufferItem = new BoolCrypto(false);
        
    /// <summary>
    /// Interval between draws in seconds, scaled from the configured milliseconds.
    /// </summary>
    public FloatCrypto RandomCDTime = new FloatCrypto(0);
    /// <summary>
    /// Seconds left until the next draw; it counts down only while UpdateRandomBuffer is not
    /// blocked.
    /// </summary>
    public FloatCrypto RandomCDTimer = new FloatCrypto(0);

    public List<RandomBufferItem> listRandomBuffer = new List<RandomBufferItem>();

    /// <summary>
    /// Resets the enable flag and the interval statistics on every init, then loads the skill data
    /// only for the racer in play when it owns the random skill.
    /// </summary>
    private void InitRandomBuffer()
    {
        EnableRandomBufferItem.Value = false;
        RacerRandomSkillMinCDTime.Value = 0;
        LastRandomSkillTime.Value = 0;
        if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null
            && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID
            && ssRacerInfo.CurRacerInfo.bIsOwnRandomSkill > 0)
        {
            InitRandomBufferData(ssRacerInfo.CurRacerInfo.stRacerRandomSkillInfo);
        }
    }

    private void InitRandomBufferData(Protocol.RacerRandomSkillInfo stRandomSkillInfo)
    {
        EnableRandomBufferItem.Value = true;

        // The timer starts full, so the first draw happens one full interval into the run. With
        // 8000 configured, that is after 8 s of unblocked play.
        RandomCDTime.Value = stRandomSkillInfo.dwSkillCDTime * .001f;
        RandomCDTimer.Value = RandomCDTime.Value;

        // The list is cleared first so that a second init does not append duplicate items.
        listRandomBuffer.Clear();
        for (var i = 0; i < stRandomSkillInfo.bRandomSkillNum; i++)
        {
            RandomBufferItem item = new RandomBufferItem(stRandomSkillInfo.astRandomSkillInfo[i]);
            listRandomBuffer.Add(item);
        }
    }


    /// <summary>
    /// 随机技能是否禁止触发的标记. 路面情况.
    /// </summary>
    private void UpdateRandomBuffer(float deltaTime)
    {
        // 没油, 结算模式中, 岩浆状态,触发技能靠山, 通关技能动画过程中, 没有开始的时候
        if (!ssPlayerVehicle.Instance.HasGas || ssGameWorld.Instance.EndByStationCondition
            || ssPlayerVehicle.Instance.InBossBattle || ssPlayerVehicle.InRockFallMode
            || (ssBossManager.Instance
                && ssBossManager.Instance.CurrentBoss != null)
            || (ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.PLAY ||
                ssGameWorld.Instance.bIsInSkipGasStationAnim
                || AwardLevelMgr.bInAwardLevelState))
        {
            // While any blocking state holds, the countdown is frozen rather than merely
            // suppressed. Time spent without gas, in a boss fight or outside PLAY does not bring
            // the next draw closer.
            return;
        }
        if (EnableRandomBufferItem.Value)
        {
            if (RandomCDTimer.Value > 0)
            {
                RandomCDTimer.Value -= deltaTime;
            }
            // Checked separately from the decrement so that a timer already at or below 0 fires on
            // this call. The timer is refilled before the draw, which keeps the interval fixed.
            if (RandomCDTimer.Value <= 0)
            {
                RandomCDTimer.Value = RandomCDTime.Value;
                TriggerRandomBuffer();
            }
        }
    }

    /// <summary>
    /// Weighted roulette over the current weights. For example, with weights 30, 50 and 20 the
    /// total is 100, and an R of 65 skips the first item (0..30] and lands in the second (30..80].
    /// When every item is capped, the total is 0 and no range (p, p+0] can hold R, so nothing
    /// activates.
    /// </summary>
    private void TriggerRandomBuffer()
    {
        int totalProbability = 0;
        for (int i = 0; i < listRandomBuffer.Count; i++)
        {
            totalProbability += listRandomBuffer[i].GetRandomProbability();
        }

        // R must fall within 1..total so that each item's half-open range (p, p+prob] gets exactly
        // prob of the outcomes.
        int R = NGUITools.RandomRange(1, totalProbability);

        int p = 0;
        for (int i = 0; i < listRandomBuffer.Count; i++)
        {
            int prob = listRandomBuffer[i].GetRandomProbability();
            if (p < R && R <= p + prob)
            {
                ActiveBuffer(listRandomBuffer[i]);
                break;
            }
            p += prob;
        }
    }

    /// <summary>
    /// Nothing happens, not even the count increase, unless both the buffer manager and the in-game
    /// menu exist.
    /// </summary>
    private void ActiveBuffer(RandomBufferItem bufferItem)
    {
        if (ssBufferMgr.Instance && MenuComponent<MenuInGame>.HasInstance)
        {
            bufferItem.AddGenerateNum();
            EBufferType eBufferType = (EBufferType)bufferItem.BufferType.Value;
            // Para1 is passed twice: scaled by 0.001 as the duration in seconds, and raw as the
            // buffer's value.
            ssBufferMgr.Instance.ActiveBuffer(eBufferType, true, true, bufferItem.Para1.Value * .001f, false, bufferItem.Para1.Value);
            MenuComponent<MenuInGame>.Instance.PlayRandomBufferEffect(eBufferType);
            MenuComponent<MenuInGame>.Instance.StartBigBoost(false,false, EBufferType.EBT_NONE);

            PlayBufferVoice(eBufferType);

            // Tracks the smallest gap in milliseconds between consecutive random activations. A
            // value of 0 means unset, and the first gap is measured from time 0. For example,
            // activations at 8000 and 20000 give 8000 first, then a gap of 12000, which is not
            // smaller, so the value stays 8000.
            if ((int)GameDataStaticMgr.SinceLevelStartMilliSeconds - LastRandomSkillTime.Value < RacerRandomSkillMinCDTime.Value
                || RacerRandomSkillMinCDTime.Value == 0)
            {
                RacerRandomSkillMinCDTime.Value = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds - LastRandomSkillTime.Value;
            }
            LastRandomSkillTime.Value = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
        }
    }

    /// <summary>
    /// Maps the five buffer types that have a voice line onto their voice. Any other type stays
    /// NONE and plays nothing.
    /// </summary>
    private void PlayBufferVoice(EBufferType bufferType)
    {
        VoiceType vt = VoiceType.NONE;
        switch (bufferType)
        {
            case EBufferType.EBT_GHOST:
                vt = VoiceType.EVT_GHOST;
                break;
            case EBufferType.EBT_MAGNITUDE:
                vt = VoiceType.EVT_MAGNETIC;
                break;
            case EBufferType.EBT_ANTICOLLISION:
                vt = VoiceType.EVT_ANTICOLLISION;
                break;
            case EBufferType.EBT_COLLISION_TURBO:
                vt = VoiceType.EVT_COLLISION_TURBO;
                break;
            case EBufferType.EBT_RANDOMBUFFER_ADDGAS:
                vt = VoiceType.EVT_RANDOMBUFFER_ADDGAS;
                break;
            default:
                break;
        }
        if (vt != VoiceType.NONE)
        {
            ssAudioManager.Instance.playVoice(vt, ssPlayerVehicle.Instance.CachedTM.position);
        }
    }

    #endregion

    #region RandomBuffer

    #region 飞车抗刷

    //AntiAddOn
    List<CryptoRacerSkillStatInfo> useSkillInfo = new List<CryptoRacerSkillStatInfo>();

    /// <summary>
    /// Time since level start, in milliseconds, of the last random activation; reset by
    /// InitRandomBuffer.
    /// </summary>
    public IntCrypto LastRandomSkillTime = new IntCrypto(0);      // magic add...
    /// <summary>
    /// Smallest gap seen between random activations in milliseconds; 0 until the first activation.
    /// </summary>
    public IntCrypto RacerRandomSkillMinCDTime = new IntCrypto(0); // magic add...

    /// <summary>
    /// Aggregates all uses of one buffer type into a single record, keyed by the buffer type cast
    /// to int. The first slot keeps the highest Para, the second counts calls, and the third sums
    /// Para. For example, calls with 5 then 3 give 5, 2 and 8. If several records share the id, the
    /// scan keeps the last one.
    /// </summary>
    public void AddRandomBufferAntiInfo(EBufferType eType, int Para = 0)
    {
        CryptoRacerSkillStatInfo addOnData = null;
        for (int i = 0; i < useSkillInfo.Count; i++)
        {
            if (useSkillInfo[i].dwSkillID == (int)eType)
                addOnData = useSkillInfo[i];
        }
        if (addOnData == null)
        {
            addOnData = new CryptoRacerSkillStatInfo();
            useSkillInfo.Add(addOnData);
            addOnData.dwSkillID = (int)eType;
        }

        if (Para > addOnData.dwStatPara1)
            addOnData.dwStatPara1 = Para;
        addOnData.dwStatPara2++;
        addOnData.dwStatPara3 += Para;
    }

    /// <summary>
    /// Lets the nested WarGodAngry skill register its own record in the same list that
    /// FillAntiAddonData exports.
    /// </summary>
    public void AddUseSkillInfo(CryptoRacerSkillStatInfo info)
    {
        if(null != useSkillInfo)
        {
            useSkillInfo.Add(info);
        }
    }

    /// <summary>
    /// True when any stored record carries this skill id. Records keyed by buffer types share the
    /// same int space.
    /// </summary>
    public bool HasUseSkillInfo(ENMRACERSKILLTYPE type)
    {
        if (null != useSkillInfo)
        {
            foreach (var info in useSkillInfo)
            {
                if (null != info && info.dwSkillID == (int)type)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Copies at most as many records as the output array holds and logs an error when some do not
    /// fit. Each record is written at index bRacerSkillStatNum, which then advances. Null entries
    /// are skipped but still count toward the limit. Values are cast from int to uint.
    /// </summary>
    public void FillAntiAddonData(ref EndGameData _endGameData)
    {
        if (null != _endGameData)
        {
            int end = Mathf.Min(_endGameData.astRacerSkillStatInfo.Length, useSkillInfo.Count);

            if (end < useSkillInfo.Count)
            {
                ssLogger.LogErrorFinalDistribution("use too many racer skill!!!");
            }
            for (int i = 0; i < end; i++)
            {
                CryptoRacerSkillStatInfo racerSkillStatInfo = useSkillInfo[i];
                if (racerSkillStatInfo != null)
                {
                    RacerSkillStatInfo newRacerSkillInfo = _endGameData.astRacerSkillStatInfo[_endGameData.bRacerSkillStatNum++];

                    newRacerSkillInfo.dwSkillID = (uint)racerSkillStatInfo.dwSkillID;
                    newRacerSkillInfo.dwSkillBeginTime = (uint)racerSkillStatInfo.dwSkillBeginTime;
                    newRacerSkillInfo.dwSkillEndTime = (uint)racerSkillStatInfo.dwSkillEndTime;
                    newRacerSkillInfo.dwStatPara1 = (uint)racerSkillStatInfo.dwStatPara1;
                    newRacerSkillInfo.dwStatPara2 = (uint)racerSkillStatInfo.dwStatPara2;
                    newRacerSkillInfo.dwStatPara3 = (uint)racerSkillStatInfo.dwStatPara3;
                }
            }
        }
    }

    #endregion

    #endregion

    #region RacerSkill WarGodAngry

    /// <summary>
    /// The transform skill's state machine. Trigger leads, sometimes after a 0.2 s delay, to
    /// PlayBeforeTransformEffects, which spends a use, spawns the fighter and starts a 0.9 s
    /// preparing phase. In that phase Update tints the car and spawns NPCs, then Transform swaps
    /// the player into the fighter and Start loads the timers. When the skill timer runs out, Stop
    /// restores the car and the cooldown finishes alone.
    /// </summary>
    public class WarGodAngry
    {
        public WarGodAngry()
        {
        }

        private IntCrypto _skillUseTimes = new IntCrypto(0);
        private FloatCrypto _cdTimer = new FloatCrypto(0f);				// 冷却计时
        private FloatCrypto _skillTimer = new FloatCrypto(0f);			    // 持续计时        
        private FloatCrypto _cdTime = new FloatCrypto(0f);                // 冷却时间
        private FloatCrypto _skillTime = new FloatCrypto(0f);             // 持续时间
        /// <summary>
        /// True during the pre-transform phase; Update tints and spawns NPCs only while it is set.
        /// </summary>
        private bool _bPreparing = false;
        private float _fPrepareTimer = 0f;
        /// <summary>
        /// Length of the preparing phase in seconds; it is also the divisor for the tint fraction.
        /// </summary>
        private float _fPrepareTime = 0.9f;
        /// <summary>
        /// Set while waiting for the delayed PlayBeforeTransformEffects after leaving a possessed
        /// NPC. It blocks a second Trigger in that window.
        /// </summary>
        private bool _bWaitingTransform = false;
        private float _fLastPos = 0f;
        /// <summary>
        /// Distance ahead of the player, in local z, at which extra NPCs are placed during
        /// preparing.
        /// </summary>
        float _fNpcGenerateDist = 100f;
        /// <summary>
        /// Minimum seconds between NPC spawn calls during preparing.
        /// </summary>
        float _fNpcGenerateTime = 0.06f;
        private float _fNpcGenerateTimer = 0f;
        private IntCrypto _comboCount = new IntCrypto(0);               // 给combo用
        private GameObject _goFighterTemplate;
        private GameObject _goFighterInst = null;
        /// <summary>
        /// The player's original vehicle, captured in Transform. Stop restores it only when it is
        /// non-null, so a skill that never transformed has nothing to restore.
        /// </summary>
        public ssPlayerVehicle _playerVehicle = null;
        private GameObject _goTransformEffectTemplate;
        private GameObject _goTransformEffect = null;
        private MachineGun _gun = null;
        private IntCrypto _runMileage = new IntCrypto(0);
        private BoolCrypto _bEanble = new BoolCrypto(false);
        /// <summary>
        /// Material instances tinted during preparing, refilled by GetMaterials on each use.
        /// </summary>
        private List<Material> _vehicleMaterials = new List<Material>();

        //magic add...
        CryptoRacerSkillStatInfo _antiAddOnData;
        private IntCrypto _dwSkillBeginCombo = new IntCrypto(0);
        private IntCrypto _dwMaxCombo = new IntCrypto(0);

        /// <summary>
        /// Finds the first matching skill entry for the racer in play, DF or normal list by mode,
        /// then loads the fighter and transform-effect prefabs once. Those loads are kept across
        /// re-inits.
        /// </summary>
        public void Init()
        {
            if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null
                && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID)
            {
                bool haveSkill = false;
                if (ssGameWorld.Instance.IsInDFBossMode)
                {
                    for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; i++)
                    {
                        Protocol.RacerDFSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                        if (skillInfo.bID == (int)Protocol.ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_CLAMBER
                            && skillInfo.dwPara1 > 0)
                        {
                            // Parameter order differs from haste fly: the third parameter is the
                            // use count, the first is the cooldown, and the second is the
                            // duration.
                            InitData((int)Protocol.ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_CLAMBER,(int) skillInfo.dwPara3, (int)skillInfo.dwPara1, (int)skillInfo.dwPara2);
                            haveSkill = true;
                            break;
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < ssRacerInfo.CurRacerInfo.bSkillInfoNum; i++)
                    {
                        Protocol.RacerSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerSkillInfo[i];
                        if (skillInfo.bID == (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_CLAMBER
                            && skillInfo.iPara1 > 0)
                        {
                            InitData((int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_CLAMBER, skillInfo.iPara3, skillInfo.iPara1, skillInfo.iPara2);
                            haveSkill = true;
                            break;
                        }
                    }
                }
                if (haveSkill)
                {
                    if (!_goFighterTemplate)
                    {
                        _goFighterTemplate = Resources.Load("Player/Game/WarGodFighter") as GameObject;
                    }
                    if (!_goTransformEffectTemplate)
                    {
                        _goTransformEffectTemplate = Resources.Load("Car_deformation") as GameObject;
                    }
                }
            }
        }

        /// <summary>
        /// Times are scaled from thousandths into seconds, e.g. cooldown 20000 becomes 20.0 s.
        /// </summary>
        private void InitData(int skillId, int useTimes, int cdTime, int skillTime)
        {
            _skillUseTimes.Value = useTimes;
            _cdTime.Value = cdTime * .001f;
            _skillTime.Value = skillTime * .001f;
            _runMileage.Value = 0;
            _bEanble.Value = false;
            if (useTimes > 0)
            {
                _antiAddOnData = new CryptoRacerSkillStatInfo();
                _antiAddOnData.dwSkillID = skillId;
                _antiAddOnData.dwStatPara1 = 0;
                _antiAddOnData.dwStatPara2 = 0;
                _antiAddOnData.dwStatPara3 = 0;
                _antiAddOnData.dwSkillBeginTime = 0;
                _antiAddOnData.dwSkillEndTime = 0;
                // Reached through the static instance field. CreateRacer assigns that field before
                // InitWarGodAngry runs, which keeps this call from hitting null.
                ssRacer.instance.AddUseSkillInfo(_antiAddOnData);
            }

            dwSkillBeginCombo = 0;
            dwMaxCombo = 0;
        }

        public int SkillUseTimes
        {
            get
            {
                return _skillUseTimes.Value;
            }
        }

        /// <summary>
        /// Full cycle from Start: duration plus cooldown, matching the value _cdTimer starts at.
        /// </summary>
        public float CdTime
        {
            get
            {
                return _skillTime.Value + _cdTime.Value;
            }
        }

        public float CdTimer
        {
            get
            {
                return _cdTimer.Value;
            }
        }
        
        public bool Enable
        {
            get
            {
                return _bEanble.Value;
            }
            set
            {
                _bEanble.Value = value;
            }
        }

        public int dwSkillBeginCombo
        {
            get { return _dwSkillBeginCombo.Value; }
            set { _dwSkillBeginCombo.Value = value; }
        }

        public int dwMaxCombo
        {
            get { return _dwMaxCombo.Value; }
            set { _dwMaxCombo.Value = value; }
        }

        /// <summary>
        /// True only after Transform has started the skill timer, not during preparing.
        /// </summary>
        public bool isTriggering()
        {
            return _skillTimer.Value > 0;
        }

        public bool isPreparing()
        {
            return _bPreparing;
        }

        /// <summary>
        /// Stamps the start time and mileage for this use and counts the use. It also remembers the
        /// combo count at start, so the end step can work out how many hits this use made.
        /// </summary>
        private void FillAntiAddonDataOnSkillStart()
        {
            if(_antiAddOnData != null)
            {
                _antiAddOnData.dwSkillBeginTime = (int)GameDataStaticMgr.SinceLevelStartMilliSeconds;
                _runMileage.Value = (int)ssPlayerVehicle.Instance.GetRunMileage();
                _antiAddOnData.dwStatPara3++;

                dwSkillBeginCombo = _antiAddOnData.dwStatPara1;
            }
        }

        private void FillAntiAddonDataOnSkillEnd()
        {
            if(_antiAddOnData != null)
            {
                // Adds this use's active milliseconds to the running total and resets the begin
                // time. Two uses of 5000 and 6000 ms therefore leave 11000.
                _antiAddOnData.dwSkillEndTime += ((int)GameDataStaticMgr.SinceLevelStartMilliSeconds - _antiAddOnData.dwSkillBeginTime);
                _antiAddOnData.dwStatPara2 += ((int)ssPlayerVehicle.Instance.GetRunMileage() - _runMileage.Value);
                _antiAddOnData.dwSkillBeginTime = 0;

                // Combo hits made during this use only. If the count went from 4 at start to 11 at
                // end, this is 7, and dwMaxCombo keeps the best such value.
                int dwSkillEndCombo = _antiAddOnData.dwStatPara1 - dwSkillBeginCombo;
                if(dwSkillEndCombo > dwMaxCombo)
                {
                    dwMaxCombo = dwSkillEndCombo;
                }
            }
        }

        /// <summary>
        /// Gates the skill much like TriggerHasteFly, and also refuses while preparing or waiting
        /// to transform. At most one combo-type buffer is cancelled, the first found in the order
        /// shown.
        /// </summary>
        public void Trigger()
        {
            bool isBoosting = ssPlayerVehicle.Instance.InBossBattle;
            bool isInSkipGasStationAnim = ssGameWorld.Instance ? ssGameWorld.Instance.bIsInSkipGasStationAnim : true;
            bool isInAwardLevel = ssPlayerVehicle.Instance.bTargetJumping ||
                AwardLevelMgr.bInAwardLevelState;
            if (!isBoosting && !isInSkipGasStationAnim && !isInAwardLevel && !_bPreparing && !_bWaitingTransform
                && _skillUseTimes.Value > 0 && _cdTimer.Value <= 0 && _skillTimer.Value <= 0 &&
                _skillTime.Value > 0 && ssPlayerVehicle.Instance != null)
            {
                if (null != ssBufferMgr.Instance)
                {
                    if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST_SPECIAL))
                    {
                        ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_BIGBOOST_SPECIAL);
                    }
                    else if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE))
                    {
                        ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_COMBO_ACCUMULATE);
                    }
                    else if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_CRAZYPASS))
                    {
                        ssBufferMgr.Instance.DeActiveBuffer(EBufferType.EBT_COMBO_CRAZYPASS);
                    }
                }
                // A possessed NPC is released first, and the transform is delayed 0.2 s by method
                // name through CoroutineManager. The name must stay in step with
                // PlayBeforeTransformEffects.
                if (ssPlayerVehicle.Instance.PossessData.bPossessNPC)
                {
                    ssPlayerVehicle.Instance.StopPossess(true);
                    _bWaitingTransform = true;
                    CoroutineManager.Invoke(this, "PlayBeforeTransformEffects", 0.2f);
                }
                else
                {
                    PlayBeforeTransformEffects();
                }
            }
        }

        /// <summary>
        /// Called per hit while transformed. The combo continues from the score manager's current
        /// count plus one, e.g. 9 becomes 10, and it is written back afterwards. Score, energy and
        /// the buffer manager's combo then all see the same number.
        /// </summary>
        public void AddComboScore(ssVehicle target)
        {
            if (_antiAddOnData != null)
            {
                _antiAddOnData.dwStatPara1++;
            }
            _comboCount.Value = ssScoreMgr.Instance.Combo;
            _comboCount.Value++;

            if (ssGameWorld.Instance != null && ssGameWorld.EnableComboLevel)
            {
                ssScoreMgr.Instance.AddScore(ScoreType.SCORE_RACER_SKILL, target.Velocity.z, target.transform.position, 0, _comboCount.Value, false, true, ChaLevelType.Perfect);
            }
            else
            {
                ssScoreMgr.Instance.AddScore(ScoreType.SCORE_COMBO, target.Velocity.z, target.transform.position, 0, _comboCount.Value);
            }
            ssPlayerVehicle.Instance.AddEnergy(_comboCount.Value);
            if (ssGameWorld.EnableTransformEnergy)
            {
                ssPlayerVehicle.Instance.AddTransformEnergy(Protocol.ENMTRANSFORMENERGYEVENT.ENMTRANSFORMENERGYEVENT_RACERSKILL, 0);
            }
            ssScoreMgr.Instance.Combo = _comboCount.Value;
            if (ssBufferMgr.Instance != null)
            {
                ssBufferMgr.Instance.SetComboCount(_comboCount.Value);
            }
        }

        /// <summary>
        /// Throttled to one call per 0.06 s of game time. Each call asks for more NPCs 100 units
        /// ahead of the player, so the fighter has targets right after transforming.
        /// </summary>
        private void GenerateNPC()
        {
            if (ssPlayerVehicle.InNormalBossMode || ssPlayerVehicle.InRockFallMode)
            {
                return;
            }
            _fNpcGenerateTimer += Time.deltaTime;
            if (_fNpcGenerateTimer < _fNpcGenerateTime)
                return;
            else
            {
                _fNpcGenerateTimer = 0;
            }
            ssPlayerVehicle player = ssPlayerVehicle.Instance;
			if (player != null)
            {                
                float nextNPCPos = player .selfTransform.localPosition.z + _fNpcGenerateDist;
				ssNPCVehicleManager.Instance.AddMoreNPCInfrontOfPlayer(ref nextNPCPos, UnityEngine.Random.Range(50f, 100f), true);
            }
        }

        /// <summary>
        /// Paused frames skip every phase. The preparing step, the skill countdown and the cooldown
        /// countdown are each checked in turn, so Transform and Start can run in the same frame
        /// that preparing ends.
        /// </summary>
        public void Update()
        {
            if (!ssGame.Paused)
            {
                if (_bPreparing)
                {
                    if (_fPrepareTimer < _fPrepareTime)
                    {
                        // The tint and spawning run until the prepare timer reaches 0.9 s; the
                        // next frame ends preparing and transforms.
                        ColorChanging();
                        GenerateNPC();
                        _fPrepareTimer += Time.deltaTime;
                    }
                    else
                    {
                        StopColorchange();
                        Transform();
                    }
                }
                if (_skillTimer.Value > 0)
                {
                    _skillTimer.Value -= Time.deltaTime;
                    // The timer reaching 0 or below restores the car through Stop, which also
                    // closes the stat record for this use.
                    if (!(_skillTimer.Value > 0))
                    {
                        Stop();
                    }
                    else
                    {
                        if (MenuComponent<MenuInGame>.HasInstance)
                        {
                            MenuComponent<MenuInGame>.Instance.
                                UpdateSkillProgressBar(MenuInGame.SkillType.EST_WarGodAngry, 
                                _skillTime.Value > 0 ? _skillTimer.Value / _skillTime.Value : 1f);
                        }

                        if (ssBufferMgr.Instance != null && _gun != null)
                        {
                            // The fighter's gun is held off while any speed or fly buffer is
                            // active, and turned back on once none is.
                            if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_ACCUM_BOOST) ||
                                ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_SUPER_NITRO) ||
                                ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST) ||
                                ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_LARGER_TRANS) ||
                                ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_FLY))
                            {
                                _gun.EnableShooting = false;
                            }
                            else
                            {
                                _gun.EnableShooting = true;
                            }
                        }
                    }
                }
                if (_cdTimer.Value > 0)
                {
                    _cdTimer.Value -= Time.deltaTime;
                    // As with haste fly, the cooldown outlasts the skill, so clearing both timers
                    // here only tidies the state.
                    if (_cdTimer.Value <= 0)
                    {
                        _cdTimer.Value = 0;
                        _skillTimer.Value = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Loads both timers together, so the cooldown shown by CdTime counts from the transform.
        /// It also hides the jump button and, for racers with a vehicle skill, that skill's button
        /// until Stop.
        /// </summary>
        private void Start()
        {
            _skillTimer.Value = _skillTime.Value;
            _cdTimer.Value = _cdTime.Value + _skillTime.Value;
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.ShowSkillProgressBar(MenuInGame.SkillType.EST_WarGodAngry);
                MenuComponent<MenuInGame>.Instance.m_ButtonJump.SetActiveRecursively(false);                

                if (GameDataStaticMgr.RCarHasNpcToPanny || 
                    GameDataStaticMgr.RCarHasAccEnergy || 
                    GameDataStaticMgr.RCarHasCrazyPass)
                {
                    MenuComponent<MenuInGame>.Instance.ShowVehicleSkillButton(false);
                }
            }

            if (ssAudioManager.Instance != null)
            {
                ssAudioManager.Instance.playVoice(VoiceType.EVT_RACER_SKILL, ssPlayerVehicle.Instance.CachedTM.position);
            }

            FillAntiAddonDataOnSkillStart();
        }

        /// <summary>
        /// The use is spent here rather than in Trigger, so a use counts only once the transform
        /// sequence actually begins. Jump is disabled until ManualStop or the vehicle restore.
        /// </summary>
        private void PlayBeforeTransformEffects()
        {
            _bWaitingTransform = false;
            ssPlayerVehicle player = ssPlayerVehicle.Instance;
            if (player != null)
            {
                player.PlayAnimation("PlayerCar_ArmoredCar_Change", 1.0f);
                player.EnableJump = false;
                PlayTransformEffects();

                // Removes NPCs near the player before the fighter spawn, so no gap remains where
                // NPCs could not be generated.
                player.ClearNearNpcCar(1f);// 在其他的模式下,防止飞出去了,留下一个空隙,生成不了npc
                ssBufferMgr.Instance.StopComboCoolDown();
                // Remembered position for NPC placement; the spawn timer is reset so the first
                // spawn waits a full interval.
                _fLastPos = player.selfTransform.localPosition.z + _fNpcGenerateDist;
                _fNpcGenerateTimer = 0;
                _skillUseTimes.Value--;
                if (MenuComponent<MenuInGame>.HasInstance)
                {
                    MenuComponent<MenuInGame>.Instance.UpdateEnergySKillIcon();
                }

            }
        }

        /// <summary>
        /// Gathers tintable materials from the animated mesh, starts preparing, and parents the
        /// transform effect to the player. The fighter clone's gun stays off until Update turns it
        /// on during the skill.
        /// </summary>
        private void PlayTransformEffects()
        {
            ssPlayerVehicle player = ssPlayerVehicle.Instance;
            if (player != null)
            {
                _vehicleMaterials.Clear();
                GetMaterials(player.meshWithAnimTrans);    // 改变车子的材质颜色         
                StartColorChange();
                _goTransformEffect = ssGameWorld.Clone(_goTransformEffectTemplate, player.transform);    // 放特效
                _goFighterInst = ssGameWorld.Clone(_goFighterTemplate, null);
                if (_goFighterInst != null)
                {
                    _goFighterInst.GetComponent<MachineGun>().EnableShooting = false;
                }
            }
        }

        // 车子颜色动画
        private void StartColorChange()
        {
            _bPreparing = true;
            _fPrepareTimer = 0;
        }
        /// <summary>
        /// Tint fraction is elapsed time over 0.9 s: at 0.45 s the add-colour is mid-grey (0.5,
        /// 0.5, 0.5, 0). Alpha stays 0 throughout.
        /// </summary>
        private void ColorChanging()
        {
            for (int i = 0; i < _vehicleMaterials.Count; i++)
                _vehicleMaterials[i].SetColor("_AddColor", Color.Lerp(new Color(0f, 0f, 0f, 0f), new Color(1f, 1f, 1f, 0f), _fPrepareTimer / _fPrepareTime));
        }
        /// <summary>
        /// Clearing the flag here is what ends the preparing branch in Update; the add-colour
        /// returns to none.
        /// </summary>
        private void StopColorchange()
        {
            _bPreparing = false;
            for (int i = 0; i < _vehicleMaterials.Count; i++)
                _vehicleMaterials[i].SetColor("_AddColor", new Color(0f, 0f, 0f, 0f));
        }

        /// <summary>
        /// Spawns only the transform effect on the player, without any state change.
        /// </summary>
        public void TestTransformEffect()
        {
            ssPlayerVehicle player = ssPlayerVehicle.Instance;
            _goTransformEffect = ssGameWorld.Clone(_goTransformEffectTemplate, player.transform);
        }

        // 目前车子的特效系统添加的特效不会替换当前车子， 为了更改其他车子对象，模拟变身
        // 主要表现方式：有一个角色从车子里出来，并且车子本体会消失
        private void Transform()
        {
            // Captures the original vehicle before the swap so that Stop can restore it. The
            // effect is reparented to the fighter, so it follows the new body.
            _playerVehicle = ssPlayerVehicle.Instance;
            ssPlayerVehicle fighter = _goFighterInst.GetComponent<ssPlayerVehicle>();
            // 变身
            if (_playerVehicle != null && fighter != null && _goTransformEffect != null)
            {
                _goTransformEffect.transform.parent = fighter.transform;
                _playerVehicle.ClearAllEffect(null);
                _playerVehicle.ChangeToFighter(fighter, 0);                
                // Marks the fighter as jumping, which keeps the third-view camera from showing.
                fighter.IsJumping = true; //change to show no third-view camera  
                _gun = fighter.GetComponent<MachineGun>();

                Start();
            }
        }

        /// <summary>
        /// Restores the buttons and swaps the original vehicle back. The fighter is destroyed after
        /// Unity's 1 s delay, and nearby NPCs are cleared again. The stat record closes even if
        /// there was no vehicle to restore.
        /// </summary>
        private void Stop()
        {
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.HideSkillProgressBar(MenuInGame.SkillType.EST_WarGodAngry);
                MenuComponent<MenuInGame>.Instance.m_ButtonJump.SetActiveRecursively(true);
                if (GameDataStaticMgr.RCarHasNpcToPanny ||
                    GameDataStaticMgr.RCarHasAccEnergy ||
                    GameDataStaticMgr.RCarHasCrazyPass)
                {
                    MenuComponent<MenuInGame>.Instance.ShowVehicleSkillButton(true);
                }
            }
            _skillTimer.Value = 0;
            if (_playerVehicle != null)
            {
                UnityEngine.Object.Destroy(_goTransformEffect);
                ssPlayerVehicle.Instance.ClearAllEffect(null);
                ssPlayerVehicle.Instance.RestoreToVehicle(_playerVehicle);
                UnityEngine.Object.Destroy(_goFighterInst, 1);
                _playerVehicle.ClearNearNpcCar(1f);
            }

            FillAntiAddonDataOnSkillEnd();
        }

        /// <summary>
        /// In the preparing phase the colour and jump are restored, and the fighter clone and effect
        /// made by PlayTransformEffects are destroyed. Stop runs only once the skill timer is active.
        /// </summary>
        public void ManualStop()
        {
            // During preparing no vehicle swap has happened, so undoing the tint, effects and jump
            // lock is enough.
            if (_bPreparing)
            {// 战神怒火预变身阶段的处理
                StopColorchange();
                if (_goTransformEffect != null)
                {
                    UnityEngine.Object.Destroy(_goTransformEffect);
                }
                if (_goFighterInst != null)
                {
                    UnityEngine.Object.Destroy(_goFighterInst);
                }
                if (ssPlayerVehicle.Instance != null)
                {
                    ssPlayerVehicle.Instance.EnableJump = true;
                }
            }
            // Stop runs here only after the skill timer has started.
            if (isTriggering())
            {// 进入变身阶段之后的结束
                Stop();
            }
        }

        // 统计所有材质颜色，包括递归调用自己，把子对象颜色全部统计进去
        private void GetMaterials(Transform root)
        {
            int child = root.GetChildCount();
            Transform subChild = null;
            Renderer r = root.gameObject.renderer;
            if (r != null)
            {
                for (int m = 0; m < r.materials.Length; m++)
                {
                    if (r.materials[m].HasProperty("_AddColor"))
                    {
                        _vehicleMaterials.Add(r.materials[m]);
                    }
                }
            }
            for (int i = 0; i < child; i++)
            {
                subChild = root.GetChild(i);
                if (subChild != null && subChild.gameObject.active)
                {
                    r = subChild.gameObject.renderer;
                    if (r != null && r.materials != null)
                    {
                        for (int m = 0; m < r.materials.Length; m++)
                        {
                            if (r != null && r.materials[m].HasProperty("_AddColor"))
                            {
                                _vehicleMaterials.Add(r.materials[m]);
                            }
                        }
                    }
                    // Recursion reaches every depth below an active child; the list is cleared by
                    // PlayTransformEffects, not here.
                    GetMaterials(subChild);
                }
            }
        }
    }
    #endregion

    #region WarGodAngry

    /// <summary>
    /// Created on the first InitWarGodAngry and reused afterwards; Init reloads its data each time.
    /// </summary>
    WarGodAngry _skillWarGodAngry = null;

    /// <summary>
    /// Forwards the button state only on a change and only while uses remain, so repeated per-frame
    /// checks do not spam the menu.
    /// </summary>
    private void SetWarGodAngryEnableState(bool _enalbe)
    {
        if (_skillWarGodAngry != null && _skillWarGodAngry.SkillUseTimes > 0 && _skillWarGodAngry.Enable != _enalbe)
        {
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_WarGodAngry(_enalbe);
            }
            _skillWarGodAngry.Enable = _enalbe;
        }
    }

    private void InitWarGodAngry()
    {
        if (_skillWarGodAngry == null)
        {
            _skillWarGodAngry = new WarGodAngry();
        }
        _skillWarGodAngry.Init();
    }

    public void TriggerWarGodAngry()
    {
        if (_skillWarGodAngry != null)
        {
            _skillWarGodAngry.Trigger();
        }
    }

    /// <summary>
    /// With bOnlyWhenPreparing set, only the pre-transform phase is cancelled and an active
    /// transform continues. Otherwise either phase is stopped.
    /// </summary>
    public void StopWarGodAngry(bool bOnlyWhenPreparing = false)
    {
        if (_skillWarGodAngry != null)
        {
            if (bOnlyWhenPreparing)
            {
                if (_skillWarGodAngry.isPreparing())
                {
                    _skillWarGodAngry.ManualStop();
                }
            }
            else
            {
                if (IsInWarGodAngry)
                {
                    _skillWarGodAngry.ManualStop();                    
                }
            }
        }
    }

    /// <summary>
    /// Advances the skill and then re-evaluates the button state every frame.
    /// </summary>
    public void UpdateWarGodAngry()
    {
        if (_skillWarGodAngry != null)
        {
            _skillWarGodAngry.Update();
        }

        CheckWarGodAngryEnableState();
    }

    /// <summary>
    /// The button is enabled only when every condition holds: gas above 0.01, not possessing, not
    /// in a boss jet or battle, not in sea mode, the NO2 and Boost buttons hidden, no fly or
    /// NPC-to-panny buffer, not a friend-relay or ghost-rider timeline, not an award level, and not
    /// in robot form.
    /// </summary>
    public void CheckWarGodAngryEnableState()
    {
        if (_skillWarGodAngry != null)
        {
            if (ssPlayerVehicle.Instance != null
                && ssPlayerVehicle.Instance.Gas > 0.01f
                && !ssPlayerVehicle.Instance.PossessData.bPossessNPC
                && !ssPlayerVehicle.Instance.bInBossModeSuperStartJet
                && !ssPlayerVehicle.Instance.InBossBattle
                && !ssPlayerVehicle.Instance.IsInSeaMode
                && MenuComponent<MenuInGame>.HasInstance
                && MenuComponent<MenuInGame>.Instance.m_ButtonNO2 != null
                && !MenuComponent<MenuInGame>.Instance.m_ButtonNO2.active
                && MenuComponent<MenuInGame>.HasInstance
                && MenuComponent<MenuInGame>.Instance.m_ButtonBoost != null
                && !MenuComponent<MenuInGame>.Instance.m_ButtonBoost.active
                && ssBufferMgr.Instance
                && !ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_FLY)
                && ssBufferMgr.Instance
				&& !ssBufferMgr.Instance.IsBufferActive (EBufferType.EBT_NPC_TO_PANNY)
                && ssGameWorld.Instance != null
                && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.FRIEND_RELAY
                && ssGameWorld.Instance.m_GameTimeLineState != ssGameWorld.GameTimelineState.GHOST_RIDER
                && !AwardLevelMgr.bInAwardLevelState
                && !ssPlayerVehicle.Instance.bRobotForm)
            {
                SetWarGodAngryEnableState(true);
            }
            else
            {
                SetWarGodAngryEnableState(false);
            }
        }
    }

    public WarGodAngry SkillWarGodAngry
    {
        get
        {
            return _skillWarGodAngry;
        }
    }

    public bool IsInWarGodAngry
    {
        get
        {
            if (_skillWarGodAngry != null)
            {
                // Counts preparing as in-skill, so StopWarGodAngry and other callers treat the
                // whole sequence as one state.
                return _skillWarGodAngry.isTriggering() || _skillWarGodAngry.isPreparing();
            }
            return false;
        }
    }
    #endregion

    #region RacerSkill Refill

    /// <summary>
    /// Makes RefillGas fire at most once per racer instance.
    /// </summary>
    private BoolCrypto hasRefillGas = new BoolCrypto(false);

    /// <summary>
    /// Fires only in DF boss mode for the player's own vehicle. The first REFILL entry gives a
    /// fraction of the tank: 300 becomes 0.3, which is logged as 0.3 times the maximum capacity and
    /// added as 0.3. Returns true only when the refill happened.
    /// </summary>
    public bool RefillGas()
    {
        if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.IsSelfVehicle
            && ssGameWorld.Instance.IsInDFBossMode && !hasRefillGas.Value && ssRacerInfo.CurRacerInfo != null)
        {
            for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; i++)
            {
                Protocol.RacerDFSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                if (skillInfo.bID == (int)Protocol.ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_REFILL)
                {
                    float percent = (float)skillInfo.dwPara1 * .001f;
                    GameDataStaticMgr.AddGasEvent(ENMGAMEADDGASEVENTTYPE.ENMGAMEADDGASEVENT_RACERREFILLGAS,
                                                   percent * ssPlayerVehicle.Instance.MaxFuelTankCapacity, 0);
                    ssAudioManager.Instance.playVoice(VoiceType.EVT_ADDOIL, ssPlayerVehicle.Instance.CachedTM.position);
                    if (MenuComponent<MenuInGame>.HasInstance)
                    {
                        MenuComponent<MenuInGame>.Instance.StartBigBoost(true,false, EBufferType.EBT_NONE);
                    }
                    ssPlayerVehicle.Instance.AddGas(percent,true);
                    hasRefillGas.Value = true;
                    return true;
                }
            }
        }
        return false;
    }

    #endregion

    #region RacerSkill BossIncreaseHp

    /// <summary> 技能 - BOSS前回复生命值 </summary>
    public void BossIncreaseHp()
    {
        // Adds gas in the same way as RefillGas, but it has no once-only flag and applies every
        // matching entry rather than the first. It is also skipped once the player has died in the
        // boss battle.
        if (ssPlayerVehicle.Instance && ssPlayerVehicle.Instance.IsSelfVehicle
            && ssGameWorld.Instance.IsInDFBossMode && ssRacerInfo.CurRacerInfo != null && !ssPlayerVehicle.Instance.HasDieInBossBattle)
        {
            for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; i++)
            {
                Protocol.RacerDFSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                if (skillInfo.bID == (int)Protocol.ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_BOSSHP)
                {
                    float percent = (float)skillInfo.dwPara1 * .001f;
                    GameDataStaticMgr.AddGasEvent(ENMGAMEADDGASEVENTTYPE.ENMGAMEADDGASEVENT_RACERREFILLGAS,
                                                   percent * ssPlayerVehicle.Instance.MaxFuelTankCapacity, 0);
                    ssAudioManager.Instance.playVoice(VoiceType.EVT_ADDOIL, ssPlayerVehicle.Instance.CachedTM.position);
                    if (MenuComponent<MenuInGame>.HasInstance)
                    {
                        MenuComponent<MenuInGame>.Instance.StartBigBoost(false,false, EBufferType.EBT_RacerAddBossBattleHp);
                    }
                    ssPlayerVehicle.Instance.AddGas(percent, true);
                }
            }
        }
    }

    #endregion

    #region Update

    /// <summary>
    /// Per-frame entry point. Haste fly and war god skip pause themselves, and the random buffer
    /// freezes outside PLAY. The Npc2Oil, MonsterTruck and oil-saving cooldowns count down on every
    /// call.
    /// </summary>
    public void Update()
    {
        UpdateHasteFly();
        UpdateRandomBuffer(Time.deltaTime);
        UpdateWarGodAngry();
        UpdateNpc2Oil(Time.deltaTime);
        UpdateMonsterTruck(Time.deltaTime);
        UpdateOilComsumeReduce(Time.deltaTime);
    }
    #endregion

    #region common
    /// <summary>
    /// An entry counts only when its first parameter is above 0, the same rule the init methods
    /// use.
    /// </summary>
    public bool HasDFSkill(ENMRACERDFSKILLType skillType)
    {
        if (ssRacerInfo.CurRacerInfo != null)
        {
            for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; i++)
            {
                Protocol.RacerDFSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                if (skillInfo.bID == (int)skillType
                    && skillInfo.dwPara1 > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool HasSkill(ENMRACERSKILLTYPE skillType)
    {
        if (ssRacerInfo.CurRacerInfo != null)
        {
            for (int i = 0; i < ssRacerInfo.CurRacerInfo.bSkillInfoNum; i++)
            {
                Protocol.RacerSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerSkillInfo[i];
                if (skillInfo.bID == (int)skillType
                    && skillInfo.iPara1 > 0)
                {
                    return true;
                }
            }
        }
        return false;
    }
    #endregion


    #region RacerNPC2Oil

    /// <summary>
    /// Whether the racer in play owns the NPC-to-oil skill; cleared and re-read by InitNpc2Oil.
    /// </summary>
    private BoolCrypto _HasNpc2OilSkill = new BoolCrypto(false);
    private FloatCrypto _Npc2OilCDTime = new FloatCrypto(0);
    /// <summary>
    /// Seconds of cooldown left; it may go slightly below 0, and only values above 0 mean cooling.
    /// </summary>
    private FloatCrypto _Npc2OilLeftCDTime = new FloatCrypto(0);
    private IntCrypto _Npc2OilLeftSkillNum = new IntCrypto(0);

    public bool HasNpc2OilSkill
    {
        get { return _HasNpc2OilSkill.Value; }
        set { _HasNpc2OilSkill.Value = value; }
    }

    public float Npc2OilCDTime
    {
        get { return _Npc2OilCDTime.Value; }
        set { _Npc2OilCDTime.Value = value; }
    }

    public float Npc2OilLeftCDTime
    {
        get { return _Npc2OilLeftCDTime.Value; }
        set { _Npc2OilLeftCDTime.Value = value; }
    }

    public int Npc2OilLeftSkillNum
    {
        get { return _Npc2OilLeftSkillNum.Value; }
        set { _Npc2OilLeftSkillNum.Value = value; }
    }

    /// <summary>
    /// Reads the use count from the fourth parameter and the cooldown, in thousandths of a second,
    /// from the fifth of the racer's NPC-to-oil info. The skill applies only to the racer in play.
    /// </summary>
    public void InitNpc2Oil()
    {
        HasNpc2OilSkill = false;
        if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null
            && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID
            && ssRacerInfo.CurRacerInfo.bIsOwnNpcToOilSkill != 0)
        {
            HasNpc2OilSkill = true;
            Npc2OilLeftSkillNum = (int)ssRacerInfo.CurRacerInfo.stRacerNpcToOilSkillInfo.dwPara3;
            Npc2OilCDTime = ssRacerInfo.CurRacerInfo.stRacerNpcToOilSkillInfo.dwPara4 * .001f;
        }
    }

    public void UpdateNpc2Oil(float deltaTime)
    {
        if (Npc2OilLeftCDTime > 0)
        {
            Npc2OilLeftCDTime -= deltaTime;
        }
    }

    public void SetNpc2OilEnableState(bool _enable)
    {
        if (MenuComponent<MenuInGame>.HasInstance && HasNpc2OilSkill)
        {
            MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_Npc2Oil(_enable);
        }
    }

    /// <summary>
    /// Acts only when the buffer manager holds a buffer item of this type. It restarts the full
    /// cooldown and activates the buffer.
    /// </summary>
    public void TriggerNpc2Oil()
    {
        Npc2OilSkillBuffer item = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_RacerNpc2OilSkill) as Npc2OilSkillBuffer;
        if (item)
        {
            Npc2OilLeftCDTime = Npc2OilCDTime;
            ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_RacerNpc2OilSkill);
        }
    }

    #endregion

    #region RacerSkill MonsterTrunk

    /// <summary>
    /// The defaults here are replaced on init: InitMonsterTrunk clears the flag first, and only the
    /// skill data sets it again.
    /// </summary>
    private BoolCrypto _HasMonsterTrunk = new BoolCrypto(true);
    private FloatCrypto _MonsterTrunkCDTime = new FloatCrypto(30);
    private FloatCrypto _MonsterTrunkLeftCDTime = new FloatCrypto(0);
    private IntCrypto _MonsterTrunkLeftSkillNum = new IntCrypto(30);

    public bool HasMonsterTrunk
    {
        get { return _HasMonsterTrunk.Value; }
        set { _HasMonsterTrunk.Value = value; }
    }

    public float MonsterTrunkCDTime
    {
        get { return _MonsterTrunkCDTime.Value; }
        set { _MonsterTrunkCDTime.Value = value; }
    }

    public float MonsterTrunkLeftCDTime
    {
        get { return _MonsterTrunkLeftCDTime.Value; }
        set { _MonsterTrunkLeftCDTime.Value = value; }
    }

    public int MonsterTrunkLeftSkillNum
    {
        get { return _MonsterTrunkLeftSkillNum.Value; }
        set { _MonsterTrunkLeftSkillNum.Value = value; }
    }

    /// <summary>
    /// Looks for the ZOMBIE entry in DF mode and the MONSTERTRUNK entry otherwise, taking the first
    /// one whose first parameter is above 0.
    /// </summary>
    public void InitMonsterTrunk()
    {
        HasMonsterTrunk = false;
        if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null
            && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID)
        {
            if (ssGameWorld.Instance.IsInDFBossMode)
            {
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; i++)
                {
                    Protocol.RacerDFSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                    if (skillInfo.bID == (int)Protocol.ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_ZOMBIE
                        && skillInfo.dwPara1 > 0)
                    {
                        InitMonsterTrunkData((int)skillInfo.dwPara1, (int)skillInfo.dwPara2, (int)skillInfo.dwPara3);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bSkillInfoNum; i++)
                {
                    Protocol.RacerSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerSkillInfo[i];
                    if (skillInfo.bID == (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_MONSTERTRUNK
                        && skillInfo.iPara1 > 0)
                    {
                        InitMonsterTrunkData(skillInfo.iPara1, skillInfo.iPara2, skillInfo.iPara3);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the cooldown, scaled to seconds (e.g. 30000 becomes 30 s), and the use count. The
    /// first parameter is not stored.
    /// </summary>
    public void InitMonsterTrunkData(int _MonsterTrunkTimeTemp, int _MonsterTrunkCdTime, int _MonsterTrunkNum)
    {
        HasMonsterTrunk = true;

        MonsterTrunkCDTime = _MonsterTrunkCdTime * .001f;
        MonsterTrunkLeftSkillNum = _MonsterTrunkNum;
    }

    public void UpdateMonsterTruck(float deltaTime)
    {
        if (MonsterTrunkLeftCDTime > 0)
        {
            MonsterTrunkLeftCDTime -= deltaTime;
        }
    }

    /// <summary>
    /// Enables the button based on the normal skill list through Instance.HasSkill, not on
    /// HasMonsterTrunk.
    /// </summary>
    public void SetMonsterTrunkEnableState(bool _enalbe)
    {
        if (Instance.HasSkill(ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_MONSTERTRUNK) && MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_MonsterTrunk(_enalbe);
        }
    }

    /// <summary>
    /// Same pattern as TriggerNpc2Oil: it needs the MonsterTruck buffer item, then restarts the
    /// cooldown and activates the buffer.
    /// </summary>
    public void TriggerMonsterTruck()
    {
        MonsterTruckBuffer item = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_RacerMonsterTruck) as MonsterTruckBuffer;
        if (item)
        {
            MonsterTrunkLeftCDTime = MonsterTrunkCDTime;
            ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_RacerMonsterTruck);
        }
    }

    #endregion


    #region RacerSkill OilComsumReduce

    /// <summary>
    /// Defaults are replaced on init; InitOilComsumeReduce clears the flag before reading skill
    /// data.
    /// </summary>
    private BoolCrypto _HasOilComsumReduce = new BoolCrypto(true);
    private FloatCrypto _OilComsumeReduceCDTime = new FloatCrypto(60);
    private FloatCrypto _OilComsumeReduceLeftCDTime = new FloatCrypto(0);
    private IntCrypto _OilComsumeReduceLeftSkillTime = new IntCrypto(0);
    private IntCrypto _OilComsumeReduceScoreRadio = new IntCrypto(0);
    /// <summary>
    /// Multiplier on gas use while the skill is active; the default 0.2 is overwritten when data
    /// loads.
    /// </summary>
    private FloatCrypto _OilComsumeReduce_GasRadio = new FloatCrypto(0.2f);
    private IntCrypto _OilComsumeReduceLeftSkillNum = new IntCrypto(20);

    public bool HasOilComsumReduce
    {
        get { return _HasOilComsumReduce.Value; }
        set { _HasOilComsumReduce.Value = value; }
    }

    public float OilComsumeReduceCDTime
    {
        get { return _OilComsumeReduceCDTime.Value; }
        set { _OilComsumeReduceCDTime.Value = value; }
    }

    public float OilComsumeReduceLeftCDTime
    {
        get { return _OilComsumeReduceLeftCDTime.Value; }
        set { _OilComsumeReduceLeftCDTime.Value = value; }
    }

    public int OilComsumeReduceLeftSkillTime
    {
        get { return _OilComsumeReduceLeftSkillTime.Value; }
        set { _OilComsumeReduceLeftSkillTime.Value = value; }
    }

    public int OilComsumeReduceScoreRadio
    {
        get { return _OilComsumeReduceScoreRadio.Value; }
        set { _OilComsumeReduceScoreRadio.Value = value; }
    }

    public float OilComsumeReduce_GasRadio
    {
        get { return _OilComsumeReduce_GasRadio.Value; }
        set { _OilComsumeReduce_GasRadio.Value = value; }
    }

    public int OilComsumeReduceLeftSkillNum
    {
        get { return _OilComsumeReduceLeftSkillNum.Value; }
        set { _OilComsumeReduceLeftSkillNum.Value = value; }
    }

    /// <summary>
    /// Picks the DF list when IsInBossMode is set and the normal list otherwise, using the first
    /// matching entry whose first parameter is above 0.
    /// </summary>
    public void InitOilComsumeReduce()
    {
        HasOilComsumReduce = false;
        if (ssGameWorld.Instance && ssRacerInfo.CurRacerInfo != null
            && ssRacerInfo.CurRacerInfo.dwID == ssPlayerInfo.CurRacerID)
        {
            if (ssGameWorld.Instance.IsInBossMode)
            {
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bDFSkillInfoNum; i++)
                {
                    Protocol.RacerDFSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerDFSkillInfo[i];
                    if (skillInfo.bID == (int)Protocol.ENMRACERDFSKILLType.ENMRACERDFSKILLTYPE_OILSAVE
                        && skillInfo.dwPara1 > 0)
                    {
                        InitOilComsumeReduceData((int)skillInfo.dwPara1, (int)skillInfo.dwPara2, (int)skillInfo.dwPara3);
                        break;
                    }
                }
            }
            else
            {
                for (int i = 0; i < ssRacerInfo.CurRacerInfo.bSkillInfoNum; i++)
                {
                    Protocol.RacerSkillInfo skillInfo = ssRacerInfo.CurRacerInfo.astRacerSkillInfo[i];
                    if (skillInfo.bID == (int)Protocol.ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_OILCOMUSMEREDUCE
                        && skillInfo.iPara1 > 0)
                    {
                        InitOilComsumeReduceData(skillInfo.iPara1, skillInfo.iPara2, skillInfo.iPara3);
                        break;
                    }
                } 
            }
            
        }
    }

    /// <summary>
    /// Turns the second parameter, given in thousandths, into a remaining-gas factor: 200 gives 1 -
    /// 0.2 = 0.8. The third parameter is stored unscaled as the score ratio, and the first is not
    /// stored.
    /// </summary>
    public void InitOilComsumeReduceData(int _OilComsumeReduceTimeTemp, int _OilComsumeReduce_GasRadioTemp, int _OilComsumeReduceScoreRadioTemp)
    {
        HasOilComsumReduce = true;

        OilComsumeReduceScoreRadio = _OilComsumeReduceScoreRadioTemp;
        OilComsumeReduce_GasRadio = 1 - _OilComsumeReduce_GasRadioTemp * .001f;
    }

    public void UpdateOilComsumeReduce(float deltaTime)
    {
        if (OilComsumeReduceLeftCDTime > 0)
        {
            OilComsumeReduceLeftCDTime -= deltaTime;
        }
    }

    public void SetOilComsumeReduceEnablState(bool _enable)
    {
        if (Instance.HasSkill(ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_OILCOMUSMEREDUCE) && MenuComponent<MenuInGame>.HasInstance)
        {
            MenuComponent<MenuInGame>.Instance.SetRacerSKillEnableState_OilComsumeReduce(_enable);
        }
    }

    /// <summary>
    /// Needs the oil-saving buffer item to exist, then restarts the cooldown and activates the
    /// buffer.
    /// </summary>
    public void TriggerOilComsumeReduce()
    {
        OilComsumeReduceBuffer item = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_RacerOilComsumeReduce) as OilComsumeReduceBuffer;
        if (item)
        {
            OilComsumeReduceLeftCDTime = OilComsumeReduceCDTime;
            ssBufferMgr.Instance.ActiveBuffer(EBufferType.EBT_RacerOilComsumeReduce);
        }
    }

    #endregion

    /// <summary>
    /// Int-typed mirror of the protocol's RacerSkillStatInfo. Each field is kept in a wrapped value
    /// and exposed as a plain int property, and FillAntiAddonData casts them to uint on export.
    /// </summary>
    public class CryptoRacerSkillStatInfo
    {
        private IntCrypto _dwSkillID = new IntCrypto(0);
        private IntCrypto _dwSkillBeginTime = new IntCrypto(0);
        private IntCrypto _dwSkillEndTime = new IntCrypto(0);
        private IntCrypto _dwStatPara1 = new IntCrypto(0);
        private IntCrypto _dwStatPara2 = new IntCrypto(0);
        private IntCrypto _dwStatPara3 = new IntCrypto(0);

        public int dwSkillID
        {
            get { return _dwSkillID.Value; }
            set { _dwSkillID.Value = value; }
        }

        public int dwSkillBeginTime
        {
            get { return _dwSkillBeginTime.Value; }
            set { _dwSkillBeginTime.Value = value; }
        }

        public int dwSkillEndTime
        {
            get { return _dwSkillEndTime.Value; }
            set { _dwSkillEndTime.Value = value; }
        }

        public int dwStatPara1
        {
            get { return _dwStatPara1.Value; }
            set { _dwStatPara1.Value = value; }
        }

        public int dwStatPara2
        {
            get { return _dwStatPara2.Value; }
            set { _dwStatPara2.Value = value; }
        }

        public int dwStatPara3
        {
            get { return _dwStatPara3.Value; }
            set { _dwStatPara3.Value = value; }
        }
    }

    #region singleton

    /// <summary>
    /// Assigned before any Init call in CreateRacer, because nested code reaches back to it during
    /// init.
    /// </summary>
    private static ssRacer instance = null;

    /// <summary>
    /// Replaces any previous racer with a fresh one and initialises each skill in turn. Every init
    /// reads the current ssRacerInfo, so the racer data must be set before this is called.
    /// </summary>
    public static void CreateRacer()
    {
        instance = new ssRacer();
        instance.InitHasteFly();
        instance.InitRandomBuffer();
        instance.InitWarGodAngry();
        instance.InitNpc2Oil();
        instance.InitMonsterTrunk();
        instance.InitOilComsumeReduce();
    }

    /// <summary>
    /// After this, Instance returns null until the next CreateRacer, so callers must check for
    /// null.
    /// </summary>
    public static void DestroyRacer()
    {
        instance = null;
    }

    public static ssRacer Instance
    {
        get
        {
            return instance;
        }
    }
    #endregion
}
#endregion
