/*
 * Computes and records in-race score and coin pickups for the player. It picks a per-event formula
 * by game mode, then layers skill, buffer and upgrade bonuses on top. AddScore is the main entry:
 * it asks AddScoreModeNormal, AddScoreModeBoss, AddScoreModeStation or AddScoreModeRelay for a
 * base value, passes it through the low-gas, addition and extra-base steps, applies a combo crit,
 * books the result in GameDataStaticMgr and shows a floating label. Many base formulas share a
 * tier multiplier from the last decimal digit of the player's VehicleID and the level factor 1 +
 * mLevel * min(0.05 * mLevel, 2.5). Mileage-type scores are deltas against distances remembered in
 * fields, and a T-car destroy event uses values stored earlier by SetTCarSkillDestroyNum.
 */
using UnityEngine;
using AddPowerEventID = Protocol.AddPowerEventID;

/// <summary>
/// Reached through ssGameWorld.Instance.ScoreMgr (see Instance). Its per-run state is the mileage
/// markers, the tutorial pass counter and the pending T-car destroy values.
/// </summary>
public class ssScoreMgr : MonoBehaviour
{
    /// <summary>
    /// Tutorial pass limit: in AddScoreModeNormal, continuePassCount wraps back to 0 once it
    /// exceeds this value. With 5 the counter runs 1 to 5 and resets on the sixth pass.
    /// </summary>
    public int TutorialEndChaCount = 5;

	/// <summary>
	/// Speed bonus table for GetChaSpeedScore, indexed by hundreds of the speed after it is scaled
	/// by 3.6. Index 5 also covers every scaled speed of 500 and above. Example: index 1 gives
	/// 1500/36, about 41.67, before the 0.2 weight.
	/// </summary>
	private float[] speedCoef = new float[] {
		500f/36f, 
		1500f/36f, 
		2500f/36f, 
		3500f/36f, 
		4500f/36f, 
		5500f/36f};

    /// <summary>
    /// Master switch checked by both AddScore overloads and by AddCoins; false makes them return 0
    /// without recording anything.
    /// </summary>
    private bool mEnableScoreAndCoin;

    #region Score Factor
    /// <summary>
    /// Level used by the level factor 1 + mLevel * min(0.05 * mLevel, 2.5), kept in an IntCrypto
    /// wrapper. Example: mLevel 4 gives 1 + 4 * 0.2 = 1.8. From mLevel 50 on, the per-level rate
    /// stays at 2.5.
    /// </summary>
    protected int mLevel
    {
        get { return _Level.Value; }
        set { _Level.Value = value; }
    }

    private IntCrypto _Level = new IntCrypto(0);

    /// <summary>
    /// Starts true. Awake clears it only when the HelpFinished preference exists and equals 0;
    /// while it is false, AddScore and AddCoins may pause the help flow.
    /// </summary>
    private bool helpFinished = true;

    /// <summary>
    /// Reads the persisted help flag once when the component wakes. If the preference key is
    /// absent, help stays treated as finished.
    /// </summary>
    void Awake()
    {
        if (PlayerPrefs.HasKey("HelpFinished") && PlayerPrefs.GetInt("HelpFinished") == 0)
        {
            helpFinished = false;
        }
    }
    /// <summary>
    /// Player level; GetPassScore adds it as flat points on every normal pass.
    /// </summary>
    public int playerLvl
    {
        get { return _playerLvl.Value; }
        set { _playerLvl.Value = value; }
    }

    private IntCrypto _playerLvl = new IntCrypto(0);

    /// <summary>
    /// Write-only, so other code can mark the help flow as done.
    /// </summary>
    public bool HelpFinished
    {
        set { helpFinished = value; }
    }

    public bool EnableScoreAndCoin
    {
        get { return mEnableScoreAndCoin; }
        set { mEnableScoreAndCoin = value; }
    }

    /// <summary>
    /// Base multiplier that AddAdditionScore adds to the per-type ratio; outside relay mode it also
    /// scales the combo buffer display.
    /// </summary>
    public float ScoreFactor
    {
        get { return _ScoreFactor.Value; }
        set { _ScoreFactor.Value = value; }
    }

    public float EnergyScoreFactor
    {
        get { return _EnergyScoreFactor.Value; }
        set { _EnergyScoreFactor.Value = value; }
    }

    public float ShootScoreFactor
    {
        get { return _ShootScoreFactor.Value; }
        set { _ShootScoreFactor.Value = value; }
    }

    /// <summary>
    /// Score multipliers are stored in FloatCrypto wrappers, and all of them start at 1.
    /// </summary>
    private FloatCrypto _ScoreFactor = new FloatCrypto(1.0f);
    private FloatCrypto _EnergyScoreFactor = new FloatCrypto(1.0f);
    private FloatCrypto _ShootScoreFactor = new FloatCrypto(1.0f);

    /// <summary>
    /// Resolves through the game world rather than a static field, so it is null whenever
    /// ssGameWorld.Instance is null.
    /// </summary>
    public static ssScoreMgr Instance
    {
        get
        {
            return ssGameWorld.Instance == null ? null : ssGameWorld.Instance.ScoreMgr;
        }
    }

    private void Start()
    {
        
    }
    #endregion
    #region 连击数
    public int Combo { get;  set; }
    #endregion
    /// <summary>
    /// Setting the level also pushes the value to the pickup and NPC vehicle managers through their
    /// Instance properties, so all three stay in step.
    /// </summary>
    public int Level
    {
        get { return mLevel; }
        set
        {
            mLevel = value;
            ssPickupItemManager.Instance.Level = value;
            ssNPCVehicleManager.Instance.Level = value;
        }
    }
    #region 加金币
    /// <summary>
    /// Applies a coin pickup and returns the number of coins actually credited, which may be
    /// doubled; returns 0 when scoring is off. Coins are booked through GameDataStaticMgr.PickGold.
    /// With the coin-finger skill they are also turned into score through AddScore.
    /// </summary>
    public int AddCoins(int coin, Vector3 eventPos)
    {
        if (mEnableScoreAndCoin == false)
        {
            return 0;
        }

        // Gem doubling roll, skipped with the coin-finger skill or in station mode. dwPara1 is a
        // chance out of 10000, so 2500 gives a 25% roll. dwPara2 caps the doublings per run,
        // compared against PickupGoldDoubleCount.
        if (ssPlayerVehicle.Instance != null 
            && !ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_CAR_COINFINGER)
            && ssGameData.m_GemSkills.ContainsKey((ushort)Protocol.ENMEQUIPMENTSKILL.ENMEQUIPMENTSKILL_COINDOUBLE)
            && !ssGameWorld.Instance.IsInStationMode
            && UnityEngine.Random.value * 10000f < (float)ssGameData.m_GemSkills[(ushort)Protocol.ENMEQUIPMENTSKILL.ENMEQUIPMENTSKILL_COINDOUBLE].dwPara1
            && GameDataStaticMgr.PickupGoldDoubleCount < (float)ssGameData.m_GemSkills[(ushort)Protocol.ENMEQUIPMENTSKILL.ENMEQUIPMENTSKILL_COINDOUBLE].dwPara2)
        {
            GameDataStaticMgr.IncPickupGoldDoubleCount();
            GameDataStaticMgr.PickupGoldDoubleCount++;
            // Doubling happens before PickGold and before the energy and score steps below, so all
            // of them see the doubled amount.
            coin = 2 * coin;
        }
        //拾取金币总量
        GameDataStaticMgr.PickGold(coin);
        Protocol.StartGameData _StartGameData = ssPlayerInfo.Instance.StartGameDataParam;

        // When the start data carries a combo-mode config, each pickup call adds
        // dwAddPowerValueEachGold / 1000 energy; for example, 500 adds 0.5. The amount is per call
        // and is not multiplied by the coin count.
        if (_StartGameData != null && _StartGameData.bHasComboModeCfg == 1)
        {
            Protocol.ComboModeCfg _ComboModeCfg = _StartGameData.stComboModeCfg;
            ssPlayerVehicle.Instance.AddPureEnergy((float)_ComboModeCfg.dwAddPowerValueEachGold/1000f,AddPowerEventID.EVENT_GETCOIN);
			
        }

        // Each pickup also feeds transform energy when that system is enabled.
        if (ssGameWorld.EnableTransformEnergy)
        {
            ssPlayerVehicle.Instance.AddTransformEnergy(Protocol.ENMTRANSFORMENERGYEVENT.PICK_COIN);
		}

        // With coin-finger, the coins become score through AddScore(COIN), passed as combotimes so
        // GetPickGoldScore multiplies them, and AddScore then skips its bonus layering for them.
        // Without the skill no score is added; only pickups of 5 or more coins show a coin label.
        if (ssPlayerVehicle.Instance != null 
            && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_CAR_COINFINGER))
        {
            AddScore(Protocol.ScoreType.COIN, ssPlayerVehicle.Instance.Velocity.z, eventPos, 0, coin);
            GameDataStaticMgr.TotalGoldNumNeedRCarAddition += coin;
        }
        else
        {
            if (coin >= 5)
            {
                // Projects through the child transform named Camera under MainCamera, whereas
                // ShowScoreUI uses CurCamera.
                Vector3 screenPos = ssGameWorld.Instance.MainCamera.transform.Find("Camera").GetComponent<Camera>().WorldToScreenPoint(eventPos);
                Protocol.ScoreType type = Protocol.ScoreType.COIN;
                ScoreAdded addedScore = ssGameWorld.Instance.GameUI.GetComponent<ScoreAdded>();
                addedScore.OnAddScore(type, coin, screenPos, 1);
            }
        }

        // While help is unfinished, a help-step preference that exists and equals 0 pauses the
        // help flow at that step. An absent key does nothing.
        if (!helpFinished)
        {
            if (PlayerPrefs.HasKey(HelpStepType.EST_GETCOIN.ToString()))
            {
                if (PlayerPrefs.GetInt(HelpStepType.EST_GETCOIN.ToString()) == 0)
                {
                    if (ssHelpManager.HelpRootCom != null)
                    {
                        ssHelpManager.HelpRootCom.HelpPause(HelpStepType.EST_GETCOIN.ToString());
                    }
                }
            }
        }

        return coin;
    }
    #endregion
    #region 玩法流程
    /// <summary>
    /// In tutorial runs it resets the pass counter; it returns false in every case.
    /// </summary>
    private bool TutorialProcessCha()
    {
        if (ssGame.bTutorial)
        {
            continuePassCount = 0;
        }
        return false;
    }
    #endregion
    #region 计算分数
    /// <summary>
    /// Consecutive-pass counter, advanced only in tutorial runs; see TutorialEndChaCount.
    /// </summary>
    private int continuePassCount = 0;
    /// <summary>
    /// Distance markers for the mileage-type scores, one per type. A marker moves only when at
    /// least one whole unit is scored, so fractional progress carries over to the next call.
    /// lastMileage is shared by the normal, relay and boss mileage formulas.
    /// </summary>
    private float lastMileage = 0;
    private float lastDriftMileage = 0;
    private float lastAwardMileage = 0;
    /// <summary>
    /// Turns a reported distance into points for MILEAGE, MAXBOOST or DRIFT by differencing against
    /// the stored marker; the speed argument of AddScore carries that distance. Any other type
    /// gives 0 before the level factor.
    /// </summary>
    private int CaculateMileageScore(Protocol.ScoreType type, float mileage)
    {
        int score = 0;
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        // Tier from the last decimal digit of VehicleID: digits 0, 1 and 2 map to 1, 1.05 and
        // 1.10, and any other digit to 1.15. Only MILEAGE uses this boost.
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.10f;
                break;
            default:
				aCoinRateMaxBoost = 1.15f;
				break;
        }
        switch (type)
        {
            case Protocol.ScoreType.MILEAGE:
                // Example: with lastMileage 100, a mileage of 100.7 gives 0 and the marker stays
                // at 100. A later call at 101.2 gives 1 and moves the marker to 101.2.
                score = (int)(mileage - lastMileage);
                if (score > 0)
                {
                    score = (int)(score * aCoinRateMaxBoost);
                    lastMileage = mileage;
                }
                else
                {
                    score = 0;
                }

                break;
            case Protocol.ScoreType.MAXBOOST:
                // The distance is truncated before the ×5 weight, so 2.9 units give 10 points.
                // DRIFT below uses ×3 the same way.
                score = (int)(mileage - lastAwardMileage) * 5;
                if (score > 0)
                {
                    lastAwardMileage = mileage;
                }
                else
                {
                    score = 0;
                }
                break;
            case Protocol.ScoreType.DRIFT:
                score = (int)(mileage - lastDriftMileage) * 3;
                if (score > 0)
                {
                    lastDriftMileage = mileage;
                }
                else
                {
                    score = 0;
                }
                break;
            default:
                break;
        }

        // The level factor is applied last for every type. Example: 10 mileage points at mLevel 4
        // give round(10 * 1.8) = 18.
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    /// <summary>
    /// added for relay mode
    /// </summary>
    /// <param name="type"></param>
    /// <param name="mileage"></param>
    /// <returns></returns>
    private int CaculateMileageScoreRelay(Protocol.ScoreType type, float mileage)
    {
        int score = 0;
        float _CoinSpeed = 2f;
        // Relay mileage ignores type and tier: the whole-unit gain since lastMileage is doubled.
        // For example, a gain of 3.6 units truncates to 3 and gives 6 points. No level factor is
        // applied.
        score = (int)(mileage - lastMileage);

        score = (int)(score * _CoinSpeed);

        if (score > 0)
        {
            lastMileage = mileage;
        }
        else
        {
            score = 0;
        }

        return score;
    }

    /// <summary>
    /// Mileage scoring for boss mode and boss-scored station mode. It uses larger weights (55, 30
    /// and 20) and a per-level rate of 0.02 instead of 0.05.
    /// </summary>
    private int CaculateMileageScoreModeCombo(Protocol.ScoreType type, float mileage)
    {
        int score = 0;
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.10f;
                break;
            default:
                aCoinRateMaxBoost = 1.15f;
                break;
        }
        switch (type)
        {
            case Protocol.ScoreType.MILEAGE:
                score = (int)(mileage - lastMileage);
                if (score > 0)
                {
                    // Example: tier 0, 2 units and mLevel 5 give 2 * 55 = 110, then 110 * (1 + 5 *
                    // 0.1) = 165.
                    score = (int)(score * aCoinRateMaxBoost) * 55;
                    score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.02f * mLevel, 2.5f)));
                    lastMileage = mileage;
                }
                else
                {
                    score = 0;
                }

                break;
            case Protocol.ScoreType.MAXBOOST:
                // For MAXBOOST and DRIFT the level factor comes before the sign check. A
                // non-positive delta still ends at 0 and leaves the marker unchanged.
                score = (int)(mileage - lastAwardMileage) * 30;
                score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.02f * mLevel, 2.5f)));
                if (score > 0)
                {
                    lastAwardMileage = mileage;
                }
                else
                {
                    score = 0;
                }
                break;
            case Protocol.ScoreType.DRIFT:
                score = (int)(mileage - lastDriftMileage) * 20;
                score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.02f * mLevel, 2.5f)));
                if (score > 0)
                {
                    lastDriftMileage = mileage;
                }
                else
                {
                    score = 0;
                }
                break;
            default:
                break;
        }

        return score;
    }


    /// <summary>
    /// type为COIN时，combotimes参数对应拾取的Coin数量
    /// </summary>
    public int AddScore(Protocol.ScoreType scoreType, float speed, Vector3 eventPos, int absDeltachannel = 0, int combotimes = 1,
        bool bPlayerNPC = false, bool bShowScoreLabel = true, ChaLevelType eChaLevel = ChaLevelType.None,
        AWARDLEVELSCORETYPE eALScoreType = AWARDLEVELSCORETYPE.None, ThemeTrackCoinType ThemeCoinType = ThemeTrackCoinType.None)
    {
        // Main scoring entry. It returns 0 with no effect while scoring is off or the game is
        // over. The score is returned only when a label is shown. When the label is suppressed
        // (mileage types, combo crits, bShowScoreLabel false), the score is still recorded but 0
        // is returned.
        if (mEnableScoreAndCoin == false || ssGameWorld.IsGameOver)
        {
            return 0;
        }
        
        // When combo levels are disabled, the graded cha types collapse to plain CHA and the
        // award-level type is cleared. Later checks and the help preference key then only see CHA.
        if (scoreType == (Protocol.ScoreType.CHA) || scoreType == (Protocol.ScoreType.CHAPERFECT) || scoreType == (Protocol.ScoreType.CHAGREAT) || scoreType == (Protocol.ScoreType.CHANORMAL))
        {
            if (ssGameWorld.EnableComboLevel == false)
            {
                scoreType = Protocol.ScoreType.CHA;
                eALScoreType = AWARDLEVELSCORETYPE.None;
            }
        }

        int score = 0;
        BufferAdded aScoreUI = ssGameWorld.Instance.uiBufferAdded;

        bool bShowScore = true;

        // Base score per game mode. Combo-oil and theme-track use the normal formulas with the
        // award-level and theme-coin types passed along; an unlisted mode leaves 0. The out or ref
        // flag lets the mode turn the label off.
        switch (ssGameWorld.gameMode)
        {
            case ssGameWorld.GameMode.GAMEMODE_COMBO_OIL:
            case ssGameWorld.GameMode.GAMEMODE_THEME_TRACK:
                score = AddScoreModeNormal(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, out bShowScore, eChaLevel, eALScoreType, ThemeCoinType);
                break;
            case ssGameWorld.GameMode.GAMEMODE_NORMAL:
                score = AddScoreModeNormal(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, out bShowScore, eChaLevel);
                break;
            case ssGameWorld.GameMode.GAMEMODE_BOSS:
                score = AddScoreModeBoss(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, out bShowScore, eChaLevel);
                break;
            case ssGameWorld.GameMode.GAMEMODE_STATION:
                // Station mode takes the flag by ref, so its early return keeps the true value set
                // above.
                score = AddScoreModeStation(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, ref bShowScore);
                break;
            case ssGameWorld.GameMode.GAMEMODE_RELAY:
                score = AddScoreModeRelay(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, out bShowScore, eChaLevel);
                break;
            default:
                // error
                break;
        }

        // 额外基础分 & 额外分
        int subScore = 0;
        // Low-gas skill bonus, taken from the mode's base score and later scaled by the extra-base
        // ratio. It is kept apart from score and added only after GameDataStaticMgr.AddScore has
        // recorded the main value.
        int lowGasAddScoreBufferAddExtra = 0;
        // Accumulate-buffer multiplier, read once so the same value feeds AddExtraComboAccScore
        // and the combo display.
        int accBufferExCfgMulti = 0;
        if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE))
        {
            accBufferExCfgMulti = ssPlayerVehicle.Instance.GetAccuEnergyScoreCfgMulti();
        }

        // Coin-finger coin scores skip all bonus layering. Otherwise the order matters: the
        // low-gas bonus comes from the unscaled base, AddAdditionScore then applies the factors
        // and extras, and AddExtraBaseScore scales the whole result.
        if (scoreType != Protocol.ScoreType.COIN
            || ssPlayerVehicle.Instance == null 
            || !ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_CAR_COINFINGER))
        {
            subScore = AddAdditionScoreByLowGasAddScoreSkill(score);
            score = AddAdditionScore(scoreType, score, accBufferExCfgMulti);
            lowGasAddScoreBufferAddExtra = AddExtraBaseScore(scoreType, subScore);
            score = AddExtraBaseScore(scoreType, score);
        }

        // 连击分
        if (scoreType == Protocol.ScoreType.CHA
            || scoreType == Protocol.ScoreType.CHAPERFECT
            || scoreType == Protocol.ScoreType.CHAGREAT
            || scoreType == Protocol.ScoreType.CHANORMAL)
        {
            // Combo crit needs the combo-crit skill, a positive interval (which also keeps the
            // modulo from dividing by zero), and TotalChaCount + 1 being a multiple of the
            // interval. For example, interval 5 with 9 recorded chas fires. The score is
            // multiplied by GetComboCritScoreCfgMulti, before and after values are recorded, and
            // the normal label is replaced by the combo display.
            bool isComboCritTriggered = false;
            int realComboMulti = 1;
            if (ssPlayerVehicle.Instance &&
                ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_CARGALS_COMBO_CRIT)
                && ssPlayerVehicle.Instance.ComboCritInterval > 0
                && ((GameDataStaticMgr.TotalChaCount+1)%ssPlayerVehicle.Instance.ComboCritInterval == 0))
            {
                bShowScore = false;
                isComboCritTriggered = true;
                realComboMulti = ssPlayerVehicle.Instance.GetComboCritScoreCfgMulti();
                GameDataStaticMgr.AddComboCritScore(score, score*realComboMulti);
                score *= realComboMulti;
                GameDataStaticMgr.RCarComboScoreCritCount++;
            }
            // Under the accumulate buffer, the multiplier passed for display is the accumulate
            // one, even after a crit. It does not change score.
            if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE))
            {
                realComboMulti = accBufferExCfgMulti;
            }
            // record real subscore
            Transform _SelfTransform = ssPlayerVehicle.Instance.selfTransform;
            // Every cha-type event shows its points, low-gas extra included, through the combo
            // buffer display.
            ShowBufferAddedForCombo(eventPos, score, lowGasAddScoreBufferAddExtra, eChaLevel, isComboCritTriggered, realComboMulti);
        }

        // The recorded score excludes the low-gas extra, which is booked separately below and then
        // added to the value returned or shown.
        GameDataStaticMgr.AddScore(scoreType, score);

        GameDataStaticMgr.AddLowGasAddScoreBufferScore(subScore, lowGasAddScoreBufferAddExtra);
        score = score + lowGasAddScoreBufferAddExtra;

        // Help pause keyed by the score type's name, using the same rule as in AddCoins.
        if (!helpFinished)
        {
            if (PlayerPrefs.HasKey(scoreType.ToString()))
            {
                if (PlayerPrefs.GetInt(scoreType.ToString()) == 0)
                {
                    if (ssHelpManager.HelpRootCom != null)
                    {
                        ssHelpManager.HelpRootCom.HelpPause(scoreType.ToString());
                    }
                }
            }
        }

        // Relay gas stations show the average speed of the station just passed (index Level - 1),
        // scaled by 3.6, next to the awarded score.
        if (ssGameWorld.gameMode == ssGameWorld.GameMode.GAMEMODE_RELAY
            && scoreType == Protocol.ScoreType.GAS_STATION)
        {
            if (MenuComponent<MenuInGame>.HasInstance)
            {
                var stationTime = GameDataStaticMgr.GetStationAverageSpeed(Level - 1);
                MenuComponent<MenuInGame>.Instance.ShowAverageSpeed((uint)(stationTime * 3.6f), (uint)score);
            }
        }


        // Theme bonus points go to the buffer display instead of a floating label, and 0 is
        // returned.
        if (bShowScoreLabel && bShowScore)
        {
            if (scoreType == Protocol.ScoreType.THEMECOIN_BONUS)
            {
                aScoreUI.OnAddBuffer(EBufferType.EBT_THEMETRACK_BONUS, null, Mathf.RoundToInt(score), 0, ChaLevelType.None, false, 1);
                return 0;
            }

            return ShowScoreUI(scoreType, eventPos, score);
        }

        return 0;
    }

    /// <summary>
    /// Shows cha points in the combo buffer widget. The side comes from the sign of the dot product
    /// between the vehicle's right axis and the offset to the event: zero or positive picks
    /// EBT_CHA, negative picks EBT_CHA_RIGHT. Outside relay mode the points are multiplied by
    /// ScoreFactor before rounding. Nothing is shown when the widget is null.
    /// </summary>
    public void ShowBufferAddedForCombo(Vector3 _eventPos, int _subScore, int _LowGasAddScoreAddExtra, ChaLevelType _eChaLevel = ChaLevelType.None, bool _comboScoreCritTriggered = false, int _comboScoreCritMulti = 1)
    {
        BufferAdded aScoreUI = ssGameWorld.Instance.uiBufferAdded;
        Transform _SelfTransform = ssPlayerVehicle.Instance.selfTransform;
        if (aScoreUI != null)
        {
            if (ssGameWorld.gameMode == ssGameWorld.GameMode.GAMEMODE_RELAY)
            {
                if (Vector3.Dot(_SelfTransform.right, _eventPos - _SelfTransform.position) >= 0.0f)
                {
                    aScoreUI.OnAddBuffer(EBufferType.EBT_CHA, null, Mathf.RoundToInt((_subScore + _LowGasAddScoreAddExtra)), 0, _eChaLevel, _comboScoreCritTriggered, _comboScoreCritMulti);
                }
                else
                {
                    aScoreUI.OnAddBuffer(EBufferType.EBT_CHA_RIGHT, null, Mathf.RoundToInt((_subScore + _LowGasAddScoreAddExtra)), 0, _eChaLevel, _comboScoreCritTriggered, _comboScoreCritMulti);
                }
            }
            else
            {
                if (Vector3.Dot(_SelfTransform.right, _eventPos - _SelfTransform.position) >= 0.0f)
                {
                    aScoreUI.OnAddBuffer(EBufferType.EBT_CHA, null, Mathf.RoundToInt((_subScore + _LowGasAddScoreAddExtra) * ScoreFactor), 0, _eChaLevel, _comboScoreCritTriggered, _comboScoreCritMulti);
				}
				else
				{
					aScoreUI.OnAddBuffer(EBufferType.EBT_CHA_RIGHT, null, Mathf.RoundToInt((_subScore + _LowGasAddScoreAddExtra) * ScoreFactor), 0, _eChaLevel, _comboScoreCritTriggered, _comboScoreCritMulti);
				}
			}
        }
    }
    #endregion
    #region Cha Score for NPCToPanny

    /// <summary>
    /// Scores a pass of an NPC from the vehicle's NpcToPannyBaseScore, scaled by the level factor
    /// and a tier boost of 1, 1.05, 1.11 or 1.22. The points go straight into
    /// GameDataStaticMgr.Score, bypassing AddScore's enable and game-over checks and its bonuses.
    /// They are shown as a THEMECOIN_BASE label.
    /// </summary>
    public int AddNPCToPannyScore(Vector3 eventPos)
    {
        int score = 0;

        if (ssPlayerVehicle.Instance)
        {
            score = ssPlayerVehicle.Instance.NpcToPannyBaseScore;
        }

        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.11f;
                break;
            default:
                aCoinRateMaxBoost = 1.22f;
                break;
        }

        // Example: base 200, mLevel 2 and tier digit 3 give 200 * 1.2 * 1.22 = 292.8, which rounds
        // to 293.
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)) * aCoinRateMaxBoost);

        GameDataStaticMgr.Score += score;

        if (score != 0)
        {
            ShowScoreUI(Protocol.ScoreType.THEMECOIN_BASE, eventPos, score);
        }

        return score;
    }

    #endregion

    /// <summary>
    /// Scales the whole score by the player's per-type extra-base ratio and rounds. The result
    /// replaces the score, so a ratio of 1 leaves it as is; 115 at 1.2 gives 138.
    /// </summary>
    protected int AddExtraBaseScore(Protocol.ScoreType _scoreType, int _originalScore)
    {
        float extraBaseScoreRatio = ssPlayerInfo.GetExtraBaseScoreRatio(_scoreType);
        return Mathf.RoundToInt(_originalScore * extraBaseScoreRatio);
    }

    /// <summary>
    /// Computes round(base * (ScoreFactor + additionRatio)) + additionAbs plus five extras. Every
    /// extra is computed from the same unscaled base, so the extras do not compound with each other
    /// or with ScoreFactor. Example: base 100, ScoreFactor 1, ratio 0.1, abs 5 and no extras give
    /// 115.
    /// </summary>
    protected int AddAdditionScore(Protocol.ScoreType _scoreType, int _originalScore, int accEnergyScoreCfgMulti = 0)
    {
        int additionAbs = 0;
        float additionRatio = 0;

        ssPlayerInfo.GetScoreRatio(_scoreType, ref additionRatio, ref additionAbs);

        int extraComboScore = AddExtraComboScore(_scoreType, _originalScore);
        int extraComboCrazyScore = AddExtraComboCrazyScore(_scoreType, _originalScore);
        int extraOilComsumeReduce = AddExtraOilComsumeReduceScore(_scoreType, _originalScore);
        int extraComboAccScore = AddExtraComboAccScore(_scoreType, _originalScore, accEnergyScoreCfgMulti);
		int extraTCarComboScore = AddExtraTCarComboScore(_scoreType, _originalScore);
        return Mathf.RoundToInt(_originalScore * (ScoreFactor + additionRatio))
               + additionAbs + extraComboScore + extraComboAccScore + extraTCarComboScore + extraComboCrazyScore + extraOilComsumeReduce;
    }

	/// <summary>
	/// Extra cha points only for a transform car in robot form that has the matching passive skill.
	/// The extra is the base times TCarComboScoreIncrease, truncated, and it is recorded in
	/// GameDataStaticMgr.
	/// </summary>
	private int AddExtraTCarComboScore(Protocol.ScoreType _scoreType, int _originalScore)
	{
		int _extraScore = 0;
		if (_scoreType == Protocol.ScoreType.CHA
			|| _scoreType == Protocol.ScoreType.CHAPERFECT
			|| _scoreType == Protocol.ScoreType.CHAGREAT
			|| _scoreType == Protocol.ScoreType.CHANORMAL)
		{
			if (null != ssPlayerVehicle.Instance
				&& ssPlayerVehicle.Instance.bTransformCar
				&& ssPlayerVehicle.Instance.bRobotForm
				&& VehicleSkillBuffer.HasSkill(EBufferType.EBT_TCarPassiveSkillComboScoreIncrease))
			{
				_extraScore = (int)(_originalScore * ssPlayerVehicle.Instance.TCarComboScoreIncrease);
				GameDataStaticMgr.AddTCarComboScoreInfo(_extraScore);
			}
		}
		return _extraScore;
	}

    /// <summary>
    /// Cha-only extras from two buffers, which can both apply. The client buffer counts only when
    /// it is an ExtraComboScoreBuffer; for any other kind the cast yields null and adds nothing.
    /// That buffer's own totals track the base and the extra.
    /// </summary>
    private int AddExtraComboScore(Protocol.ScoreType _scoreType, int _originalScore)
    {
        int _extraScore = 0;

        if (_scoreType == Protocol.ScoreType.CHA
            || _scoreType == Protocol.ScoreType.CHAPERFECT
            || _scoreType == Protocol.ScoreType.CHAGREAT
            || _scoreType == Protocol.ScoreType.CHANORMAL)
        {
            if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_CLIENT_BUFFER))
            {
                ExtraComboScoreBuffer _ExtraComboScoreBuffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_CLIENT_BUFFER) as ExtraComboScoreBuffer;
                if (_ExtraComboScoreBuffer)
                {
                    _extraScore = (int)(_originalScore * _ExtraComboScoreBuffer.ExtraScoreRatio);
                    _ExtraComboScoreBuffer.originComboScore.Value += _originalScore;
                    _ExtraComboScoreBuffer.extraComboScore.Value += _extraScore;
                }
            }
            if (ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_GHOST_COMBO_SCORE))
            {
                GhostComboScoreBuffer ghostBuffer = ssBufferMgr.Instance.GetBufferItem(EBufferType.EBT_GHOST_COMBO_SCORE) as GhostComboScoreBuffer;
                if (ghostBuffer)
                {
                    int ghostExtraScore = (int)(_originalScore * ghostBuffer.ComboScoreRatio);
                    GameDataStaticMgr.AddExtraComboScoreWhenUsingBuff(EBufferType.EBT_GHOST_COMBO_SCORE, ghostExtraScore);
                    _extraScore += ghostExtraScore;
                }
            }
        }

        return _extraScore;
    }

    /// <summary>
    /// Applies to every score type while the oil-consumption buffer is active.
    /// OilComsumeReduceScoreRadio is in thousandths, so 200 on a base of 500 adds 100.
    /// </summary>
    private int AddExtraOilComsumeReduceScore(Protocol.ScoreType _scoreType, int _originalScore)
    {
        int _extraScore = 0;

        if(ssBufferMgr.Instance != null && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_RacerOilComsumeReduce))
        {
            // 叠加分
            _extraScore = (int)((float)_originalScore * ssRacer.Instance.OilComsumeReduceScoreRadio / 1000f);
            // 记
            GameDataStaticMgr.AddOilComsumeReduceScore(_originalScore, _originalScore + _extraScore);
        }

        return _extraScore;
    }


    /// <summary>
    /// Applies to every score type while crazy-pass is active. The extra is the base times (1000 +
    /// CrazyPassMultipleScore) / 1000, so a base of 100 with 500 adds 150 on top of the base.
    /// </summary>
    private int AddExtraComboCrazyScore(Protocol.ScoreType _scoreType, int _originalScore)
    {
        int _extraScore = 0;

        if(ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_CRAZYPASS)
           && ssPlayerVehicle.Instance)
        {
            // 叠加分
            _extraScore = (int)((float)_originalScore * (float)(1000 + ssPlayerVehicle.Instance.CrazyPassMultipleScore) / 1000f);
            // 记
            GameDataStaticMgr.AddCrazyPassScore(_originalScore, _extraScore);
        }

        return _extraScore;
    }

    /// <summary>
    /// Cha-only extra under the accumulate buffer: the base times the integer multiplier read in
    /// AddScore, so 100 at 2 adds 200. Called from the second AddScore overload, the multiplier
    /// defaults to 0.
    /// </summary>
    private int AddExtraComboAccScore(Protocol.ScoreType _scoreType, int _originalScore, int accEnergyScoreCfgMulti)
    {
        int _extraScore = 0;

        if (_scoreType == Protocol.ScoreType.CHA
            || _scoreType == Protocol.ScoreType.CHAPERFECT
            || _scoreType == Protocol.ScoreType.CHAGREAT
            || _scoreType == Protocol.ScoreType.CHANORMAL)
        {
            if (ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_COMBO_ACCUMULATE)
                && ssPlayerVehicle.Instance)
            {
                // 叠加分
                _extraScore = (int)((float)_originalScore * (float)accEnergyScoreCfgMulti);
                // 记
                GameDataStaticMgr.AddAccEnergyScore(_originalScore, _extraScore);
            }
        }

        return _extraScore;
    }

    /// <summary>
    /// Skill bonus when the current gas rate is at or below the skill's threshold: the base times
    /// LowGasAddScore_ScoreRate, truncated, so 200 at 0.3 gives 60. Otherwise the bonus is 0.
    /// </summary>
    private int AddAdditionScoreByLowGasAddScoreSkill(int _originalScore)
    {
        int _extraScore = 0;

        if (ssPlayerVehicle.Instance
            && ssPlayerVehicle.Instance.HasSkill(Protocol.ENMVEHICLESKILL.ENMVEHICLESKILL_CAR_LOWGASADDSCORE)
            && ssPlayerVehicle.Instance.CurGasRate <= ssPlayerVehicle.Instance.LowGasAddScore_GasRate)
        {
            _extraScore = (int)(_originalScore * ssPlayerVehicle.Instance.LowGasAddScore_ScoreRate);
        }

        return _extraScore;
    }

    /// <summary>
    /// Floats the points at the event's screen position and returns them. The points are returned
    /// unshown when the world or GameUI is null, but 0 is returned when there is no current camera
    /// or the points are 0. Timer, double-cha and helicopter-shell labels pass ratio 10 instead of
    /// 1.
    /// </summary>
    public int ShowScoreUI(Protocol.ScoreType scoreType, Vector3 eventPos, int subScore)
    {
        ssGameWorld aGameWorld = ssGameWorld.Instance;
        if (aGameWorld == null)
            return subScore;

        Camera aCam = aGameWorld.CurCamera;
        if (!aCam || subScore == 0)
        {
            return 0;
        }

        Vector3 screenPos = aCam.WorldToScreenPoint(eventPos);

        if (aGameWorld.GameUI == null)
            return subScore;

        ScoreAdded addedScore = aGameWorld.GameUI.GetComponent<ScoreAdded>();
        if (addedScore)
        {
            int ratio = 1;
            if (scoreType == Protocol.ScoreType.ITEM_TIMERREACHED || scoreType == Protocol.ScoreType.CHA_DOUBLE
                || scoreType == Protocol.ScoreType.HELICOPTER_SHELL)
            {
                ratio = 10;

                addedScore.OnAddScore(scoreType, subScore, screenPos, ratio);
            }
            else
            {
                addedScore.OnAddScore(scoreType, subScore, screenPos, ratio);
            }
        }

        return subScore;
    }

    /// <summary>
    /// Credits a score the caller has already computed. Unlike the main overload, it skips the mode
    /// formulas, the extra-base ratio, the combo crit and the accumulate multiplier. It books the
    /// low-gas bonus as both of its parts and returns the total whether or not a label is shown.
    /// </summary>
    public int AddScore(int Score, Protocol.ScoreType scoreType, Vector3 eventPos, bool bShowScoreLabel = true)
    {
        if (mEnableScoreAndCoin == false || ssGameWorld.IsGameOver)
        {
            return 0;
        }

        int subScore = AddAdditionScoreByLowGasAddScoreSkill(Score);
        int score = AddAdditionScore(scoreType, Score);

        GameDataStaticMgr.AddScore(scoreType, score);

        GameDataStaticMgr.AddLowGasAddScoreBufferScore(subScore, subScore);
        score = score + subScore;

        if (bShowScoreLabel)
        {
            ShowScoreUI(scoreType, eventPos, score);
        }

        return score;
    }

    /// <summary>
    /// Station scoring follows the station manager's score type. NoScore still runs the normal
    /// formulas for their side effects (energy, counters, mileage markers) and then discards the
    /// result. Boss scoring uses the boss values, and any other type uses normal. With no world or
    /// manager it returns 0 and leaves the flag untouched.
    /// </summary>
    public int AddScoreModeStation(Protocol.ScoreType scoreType, float speed, Vector3 eventPos, int absDeltachannel, int combotimes, bool bPlayerNPC, bool bShowScoreLabel, ref bool needScoreLabel)
    {
        int score = 0;

        if (ssGameWorld.Instance == null || ssGameWorld.Instance.StationModeMgr == null)
            return score;

        switch (ssGameWorld.Instance.StationModeMgr.ScoreType)
        {
            case StationModeManager.StationSocreType.NoScore:
                AddScoreModeNormal(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, out needScoreLabel, ChaLevelType.None);
                score = 0;
                break;
            case StationModeManager.StationSocreType.BossModeScore:
                score = AddScoreModeBoss(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, out needScoreLabel);
                break;
            default:
                score = AddScoreModeNormal(scoreType, speed, eventPos, absDeltachannel, combotimes, bPlayerNPC, bShowScoreLabel, out needScoreLabel, ChaLevelType.None);
                break;
        }

        return score;
    }

    /// <summary>
    /// Normal-mode base scores. The first switch grants pure and transform energy for destroy,
    /// bump, bomb and timer events before any score is computed; the second picks the formula. The
    /// label flag starts true, and only the mileage types clear it.
    /// </summary>
    private int AddScoreModeNormal(Protocol.ScoreType scoreType, float speed, Vector3 eventPos, int absDeltachannel, int combotimes, bool bPlayerNPC, bool bShowScoreLabel, out bool needScoreLabel, ChaLevelType eChaLevelType = ChaLevelType.None, AWARDLEVELSCORETYPE eALScoreType = AWARDLEVELSCORETYPE.None, ThemeTrackCoinType ThemeCoinType = ThemeTrackCoinType.None)
    {
        int score = 0;
        BufferAdded aScoreUI = ssGameWorld.Instance.uiBufferAdded;
        needScoreLabel = true;

        switch (scoreType)
        {
            case Protocol.ScoreType.DESTROY:
            case Protocol.ScoreType.NO2DESTROY:
            case Protocol.ScoreType.BUMP_OTHER:
            case Protocol.ScoreType.BUMP_PLAYER:
            case Protocol.ScoreType.DESTROYBOMB:
            case Protocol.ScoreType.ITEM_TIMERREACHED:
                Protocol.StartGameData _StartGameData = ssPlayerInfo.Instance.StartGameDataParam;
                if (_StartGameData != null && _StartGameData.bHasComboModeCfg == 1)
                {
                    Protocol.ComboModeCfg _ComboModeCfg = _StartGameData.stComboModeCfg;
                    ssPlayerVehicle.Instance.AddPureEnergy((float)_ComboModeCfg.dwAddPowerValueDestroyCar / 1000f, AddPowerEventID.EVENT_DIE);
                }

                if (ssGameWorld.EnableTransformEnergy)
                {
                    ssPlayerVehicle.Instance.AddTransformEnergy(Protocol.ENMTRANSFORMENERGYEVENT.DESTROY_CAR);
                }
                break;
        }
        
        switch (scoreType)
        {
            // A pass of another player's NPC scores by level; a normal pass scores by lane
            // distance and speed. In tutorial runs the pass counter wraps after
            // TutorialEndChaCount.
            case Protocol.ScoreType.PASSED:
                if (!bPlayerNPC)
                {
                    score = GetPassScore(speed, absDeltachannel, combotimes);
                }
                else
                {
                    score = GetPassPlayerNPC(speed, absDeltachannel, combotimes);
                }

                if (ssGame.bTutorial)
                {
                    continuePassCount++;
                    if (continuePassCount > TutorialEndChaCount)
                    {
                        continuePassCount = 0;
                    }
                }
                break;
            case Protocol.ScoreType.DESTROY:
                score = GetHardDestroyScore(50, speed);
                break;
            case Protocol.ScoreType.NO2DESTROY:
                score = GetNo2DestroyScore(speed, absDeltachannel);
                CalculateBigBoostSpecialDamageScore(scoreType, ref score);
                break;
            case Protocol.ScoreType.CHAPERFECT:
            case Protocol.ScoreType.CHAGREAT:
            case Protocol.ScoreType.CHANORMAL:
            case Protocol.ScoreType.CHA:
                score = GetChaChaChaScore(speed, combotimes,eChaLevelType);
                break;
            case Protocol.ScoreType.GAS_STATION:
                score = GetGasStationScore(speed);
                if (aScoreUI != null)
                {
                    aScoreUI.OnAddBuffer(EBufferType.EBT_GASSTATION);
                }
                break;
            case Protocol.ScoreType.RUBY:
                score = GetRubyScore(speed);
                break;
            case Protocol.ScoreType.SUCCESSPASSPROVOCATIVEVEHICLE:
                score = GetSuccessPassProvocativeVehicleScore(speed);
                break;
            case Protocol.ScoreType.PERFECTDODGE:
                score = GetPerfectDodgeScore(speed);
                break;
            case Protocol.ScoreType.BOSS_BONUS:
                score = GetBossBonusScore(speed);
                // BOSS_BONUS also pushes the value to the in-game menu as the win score.
                MenuComponent<MenuInGame>.Instance.SetWinScore(score);
                break;
            case Protocol.ScoreType.ITEM_TIMERREACHED:
                score = ItemTimerReachedScore(speed);
                break;
            case Protocol.ScoreType.DESTROYBOMB:
            case Protocol.ScoreType.BOMB:
                score = GetBombScore(speed);
                break;
            case Protocol.ScoreType.BULLET:
                score = GetBulletShootScore(speed);
                break;
            case Protocol.ScoreType.MILEAGE:
            case Protocol.ScoreType.DRIFT:
            case Protocol.ScoreType.MAXBOOST:
                needScoreLabel = false;
                score = CaculateMileageScore(scoreType, speed);
                break;
            case Protocol.ScoreType.BUMP_OTHER:
            case Protocol.ScoreType.BUMP_PLAYER:
                break;
            case Protocol.ScoreType.ROCK_ESC:
                score = GetRockDodgeScore();
                break;
            case Protocol.ScoreType.ROCK_ESC_PERFECT:
                // Here combotimes carries the collision count. 0 or below shows a perfect escape,
                // 1 a success, and more a danger escape, matching 50000, 10000 and 6000 points.
                score = GetPerfectRockDodgeScore(combotimes);
                if (combotimes <= 0)
                {
                    MenuComponent<MenuInGame>.Instance.ActiveRockEscType(RockEscType.ESC_PERFECT, score, 1.2f);
                }
                else if (combotimes <= 1)
                {
                    MenuComponent<MenuInGame>.Instance.ActiveRockEscType(RockEscType.ESC_SUCCESS, score, 1.2f);
                }
                else
                {
                    MenuComponent<MenuInGame>.Instance.ActiveRockEscType(RockEscType.ESC_DANGER, score, 1.2f);
                }
                break;
            case Protocol.ScoreType.COIN:
                score = GetPickGoldScore(combotimes);
                break;
            case Protocol.ScoreType.AWARDLEVELCOIN:
                score = GetAwardLevelScore(eALScoreType);
                AwardLevelMgr.AddCoinScore((uint)score, eALScoreType);
                break;
            case Protocol.ScoreType.THEMECOIN_BASE:
                score = GetThemeTrackCoinScore(ThemeCoinType);
                break;
            case Protocol.ScoreType.THEMECOIN_BONUS:
                score = GetThemeTrackCoinBonusScore();
                break;
            // Uses the values set by SetTCarSkillDestroyNum: the count times the hard-destroy
            // score of the stored base, or of 1000 if the base is not positive. It then resets the
            // count to 0 and the base to 1000, so a repeat event with no new set scores 0.
            // Example: 3 kills, base 1000, speed 0 and mLevel 0 give 3000.
            case Protocol.ScoreType.T_CAR_DESTROY:
                if (tCarSkillDestroyNpcBaseScore.Value > 0)
                {
                    score = tCarSkillDestroyNum.Value * GetHardDestroyScore(tCarSkillDestroyNpcBaseScore.Value, speed);
                }
                else
                {
                    score = tCarSkillDestroyNum.Value * GetHardDestroyScore(1000, speed);
                }
                tCarSkillDestroyNpcBaseScore.Value = 1000;
                tCarSkillDestroyNum.Value = 0;
                break;
            default:
                break;
        }

        return score;
    }

    /// <summary>
    /// Boss-mode base scores. Destroys, helicopter hits, bombs and bullets give a fixed 1000 and
    /// rubies 75, while mileage, gas stations and cha use the boss-weighted formulas. Unlisted
    /// types score 0.
    /// </summary>
    private int AddScoreModeBoss(Protocol.ScoreType scoreType, float speed, Vector3 eventPos, int absDeltachannel, int combotimes, bool bPlayerNPC, bool bShowScoreLabel, out bool needScoreLabel, ChaLevelType eChaLevelType = ChaLevelType.None)
    {
        int score = 0;
        BufferAdded aScoreUI = ssGameWorld.Instance.uiBufferAdded;
        needScoreLabel = true;

        switch (scoreType)
        {
            case Protocol.ScoreType.DESTROY:
            case Protocol.ScoreType.NO2DESTROY:
            case Protocol.ScoreType.BUMP_OTHER:
            case Protocol.ScoreType.BUMP_PLAYER:
            case Protocol.ScoreType.ITEM_TIMERREACHED:
            case Protocol.ScoreType.HELICOPTER_BLADE:
            case Protocol.ScoreType.HELICOPTER_SHELL:
            case Protocol.ScoreType.DESTROYBOMB:
                Protocol.StartGameData _StartGameData = ssPlayerInfo.Instance.StartGameDataParam;
                if (_StartGameData != null && _StartGameData.bHasComboModeCfg == 1)
                {
                    Protocol.ComboModeCfg _ComboModeCfg = _StartGameData.stComboModeCfg;
                    ssPlayerVehicle.Instance.AddPureEnergy((float)_ComboModeCfg.dwAddPowerValueDestroyCar/1000f,AddPowerEventID.EVENT_DIE);
                }

                if (ssGameWorld.EnableTransformEnergy)
                {
                    ssPlayerVehicle.Instance.AddTransformEnergy(Protocol.ENMTRANSFORMENERGYEVENT.DESTROY_CAR);
                }
                break;
        }
        switch (scoreType)
        {
            case Protocol.ScoreType.MILEAGE:
            case Protocol.ScoreType.DRIFT:
            case Protocol.ScoreType.MAXBOOST:
                needScoreLabel = false;
                score = CaculateMileageScoreModeCombo(scoreType, speed);
                break;
            case Protocol.ScoreType.DESTROY:
            case Protocol.ScoreType.NO2DESTROY:
            case Protocol.ScoreType.HELICOPTER_BLADE:
            case Protocol.ScoreType.HELICOPTER_SHELL:
                // Big-boost damage can multiply the fixed 1000, but only for NO2DESTROY.
                score = 1000;
                CalculateBigBoostSpecialDamageScore(scoreType, ref score);
                break;
            case Protocol.ScoreType.RUBY:
                score = 75;
                break;
            case Protocol.ScoreType.SUCCESSPASSPROVOCATIVEVEHICLE:
                score = GetSuccessPassProvocativeVehicleScore(speed);
                break;
            case Protocol.ScoreType.PERFECTDODGE:
                score = GetPerfectDodgeScore(speed);
                break;
            case Protocol.ScoreType.BOSS_BONUS:
                score = GetBossBonusScore(speed);
                MenuComponent<MenuInGame>.Instance.SetWinScore(score);
                break;
            case Protocol.ScoreType.ITEM_TIMERREACHED:
                score = ItemTimerReachedScore(speed);
                break;
            case Protocol.ScoreType.DESTROYBOMB:
            case Protocol.ScoreType.BOMB:
                score = 1000;
                break;
            case Protocol.ScoreType.BULLET:
                score = 1000;
                break;
            case Protocol.ScoreType.BUMP_OTHER:
            case Protocol.ScoreType.BUMP_PLAYER:
                break;
            case Protocol.ScoreType.GAS_STATION:
                score = GetGasStationScoreModeCombo(speed);
                if (aScoreUI != null)
                {
                    aScoreUI.OnAddBuffer(EBufferType.EBT_GASSTATION);
                }            
                break;
            case Protocol.ScoreType.CHAPERFECT:
            case Protocol.ScoreType.CHAGREAT:
            case Protocol.ScoreType.CHANORMAL:
            case Protocol.ScoreType.CHA:
                score = GetChaChaChaScoreModeCombo(speed, combotimes, eChaLevelType);
                break;
            case Protocol.ScoreType.ROCK_ESC:
                score = GetRockDodgeScore();
                break;
            case Protocol.ScoreType.ROCK_ESC_PERFECT:
                score = GetPerfectRockDodgeScore(combotimes);
                if (combotimes <= 0)
                {
                    MenuComponent<MenuInGame>.Instance.ActiveRockEscType(RockEscType.ESC_PERFECT, score, 1.2f);
                }
                else if (combotimes <= 1)
                {
                    MenuComponent<MenuInGame>.Instance.ActiveRockEscType(RockEscType.ESC_SUCCESS, score, 1.2f);
                }
                else
                {
                    MenuComponent<MenuInGame>.Instance.ActiveRockEscType(RockEscType.ESC_DANGER, score, 1.2f);
                }
                break;
            case Protocol.ScoreType.COIN:
                score = GetPickGoldScore(combotimes);
                break;
            default:
                score = 0;
                break;
        }

        return score;
    }

    /// <summary>
    /// Relay-mode base scores. After the formula, the base is scaled by relayRatio and by 30,
    /// except for coins, which return early and unscaled.
    /// </summary>
    private int AddScoreModeRelay(Protocol.ScoreType scoreType, float speed, Vector3 eventPos, int absDeltachannel, int combotimes, bool bPlayerNPC, bool bShowScoreLabel, out bool needScoreLabel, ChaLevelType eChaLevelType = ChaLevelType.None)
    {
        int score = 0;
        BufferAdded aScoreUI = ssGameWorld.Instance.uiBufferAdded;
        needScoreLabel = true;

        switch (scoreType)
        {
            case Protocol.ScoreType.DESTROY:
            case Protocol.ScoreType.NO2DESTROY:
            case Protocol.ScoreType.BUMP_OTHER:
            case Protocol.ScoreType.BUMP_PLAYER:
            case Protocol.ScoreType.DESTROYBOMB:
            case Protocol.ScoreType.ITEM_TIMERREACHED:
                Protocol.StartGameData _StartGameData = ssPlayerInfo.Instance.StartGameDataParam;
                if (_StartGameData != null && _StartGameData.bHasComboModeCfg == 1)
                {
                    Protocol.ComboModeCfg _ComboModeCfg = _StartGameData.stComboModeCfg;
                    ssPlayerVehicle.Instance.AddPureEnergy((float)_ComboModeCfg.dwAddPowerValueDestroyCar / 1000f, AddPowerEventID.EVENT_DIE);
                }
                if (ssGameWorld.EnableTransformEnergy)
                {
                    ssPlayerVehicle.Instance.AddTransformEnergy(Protocol.ENMTRANSFORMENERGYEVENT.DESTROY_CAR);
                }
                break;
        }

        float speedRelayRadio = 0.05f;
        float coinRelayRadio = 0.05f;
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        // relayRatio adds 0.05 per unit of the last digit of the native ID from
        // ssVehicleInfo.GetNativeID, and 0.05 per unit of the last digit of the current VehicleID.
        // With both digits 0 it is 1, so a 300-point destroy becomes 9000.
        uint nLevel = ssVehicleInfo.GetNativeID(playerVehicle.VehicleID) % 10U;
        uint nResetLevel = playerVehicle.VehicleID % 10U;
        float relayRatio = 1.0f + nLevel * speedRelayRadio + nResetLevel * coinRelayRadio;

        switch (scoreType)
        {
            case Protocol.ScoreType.PASSED:
                // Relay passes are only counted as near or far (more than one lane away) and score
                // 0.
                if (absDeltachannel > 1)
                {
                    GameDataStaticMgr.IncPassedCarNumFar();
                }
                else
                {
                    GameDataStaticMgr.IncPassedCarNumNear();
                }
                break;
            case Protocol.ScoreType.DESTROY:
            case Protocol.ScoreType.DESTROYBOMB:
            case Protocol.ScoreType.BULLET:
            case Protocol.ScoreType.ITEM_TIMERREACHED:
            case Protocol.ScoreType.BOMB:
                score = GetDestroyScoreRelay(speed);
                break;
            case Protocol.ScoreType.NO2DESTROY:
                score = GetNo2DestroyScoreRelay(speed);
                break;
            case Protocol.ScoreType.BUMP_OTHER:
            case Protocol.ScoreType.BUMP_PLAYER:
                break;
            case Protocol.ScoreType.CHAPERFECT:
            case Protocol.ScoreType.CHAGREAT:
            case Protocol.ScoreType.CHANORMAL:
            case Protocol.ScoreType.CHA:
                score = GetChaChaChaScoreRelay(speed, combotimes,eChaLevelType);
                break;
            case Protocol.ScoreType.GAS_STATION:
                score = GetGasStationScoreRelay(speed);
                if (aScoreUI != null)
                {
                    aScoreUI.OnAddBuffer(EBufferType.EBT_GASSTATION);
                }
                break;
            case Protocol.ScoreType.RUBY:
                score = GetRubyScoreRelay(speed);
                break;
            case Protocol.ScoreType.SUCCESSPASSPROVOCATIVEVEHICLE:
                score = GetSuccessPassProvocativeVehicleScoreRelay(speed);
                break;
            case Protocol.ScoreType.MILEAGE:
                needScoreLabel = false;
                score = CaculateMileageScoreRelay(scoreType, speed);
                break;
            case Protocol.ScoreType.COIN:
                //玩家拾取金币itemcollider脚本里有gamedatamgr.pickgold不用加
                return GetPickGoldScore(combotimes);

            default:
                break;
        }      
        
        int scorefinal =(int)(score * relayRatio * 30);
        // Big-boost damage is applied after the relay scaling; in the other modes it multiplies
        // the unscaled base.
        if (scoreType == Protocol.ScoreType.NO2DESTROY)
        {
            CalculateBigBoostSpecialDamageScore(scoreType, ref scorefinal);
        }
        return scorefinal;       
    }

    private int ItemTimerReachedScore(float speed)
    {
        return 200;
    }

    /// <summary>
    /// Bomb hits score 400 plus a fifth of the speed, then the level factor; speed 100 at mLevel 0
    /// gives 420.
    /// </summary>
    private int GetBombScore(float speed)
    {
        int score = 0;
        int baseScore = 400;
        score = Mathf.RoundToInt(baseScore + (speed * 0.2f));
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    /// <summary>
    /// Uses the same formula as GetBombScore.
    /// </summary>
    private int GetBulletShootScore(float speed)
    {
        int score = 0;
        int baseScore = 400;
        score = Mathf.RoundToInt(baseScore + (speed * 0.2f));
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    /// <summary>
    /// Counts the helicopter kill as a side effect; the 50000 is not scaled by level here.
    /// </summary>
    private int GetBossBonusScore(float speed)
    {
        GameDataStaticMgr.IncDestroyHelicopterTimes();

        return 50000; //固定值，不处理血装等级影响
    }

    /// <summary>
    /// Counts the dodge as a side effect and returns a flat 1000.
    /// </summary>
    private int GetPerfectDodgeScore(float speed)
    {
        GameDataStaticMgr.IncPerfectDogeNum();

        return 1000;
    }

    /// <summary>
    /// Counts the defeat, then scales 1000 by a tier boost of 1, 1.05, 1.20 or 1.50 and by the
    /// level factor. Tier 2 at mLevel 0 gives 1200.
    /// </summary>
    private int GetSuccessPassProvocativeVehicleScore(float speed)
    {
        int baseScore = 1000;
        int score = 0;
        GameDataStaticMgr.IncDefeatProvCarNum();

        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.20f;
                break;
            default:
                aCoinRateMaxBoost = 1.50f;
                break;
        }

        score = Mathf.RoundToInt((score + baseScore) * aCoinRateMaxBoost * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    /// <summary>
    /// Relay version: counts the defeat and returns a flat 1000, which AddScoreModeRelay scales
    /// afterwards.
    /// </summary>
    private int GetSuccessPassProvocativeVehicleScoreRelay(float speed)
    {
        int baseScore = 1000;
        int score = 0;
        GameDataStaticMgr.IncDefeatProvCarNum();

        score += baseScore;

        return score;
    }

    /// <summary>
    /// Counts the ruby and scales 50 by the level factor; mLevel 4 gives 90.
    /// </summary>
    private int GetRubyScore(float speed)
    {
        int baseScore = 50;
        int score = 0;
        GameDataStaticMgr.AddRuby();
        score += baseScore;

        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    private int GetRubyScoreRelay(float speed)
    {
        int baseScore = 50;
        int score = 0;
        GameDataStaticMgr.AddRuby();
        score += baseScore;

        return score;
    }

    /// <summary>
    /// Counts the defeat when GameDataStaticMgr has an instance, and scores 500 times (Level + 1),
    /// so Level 0 gives 500.
    /// </summary>
    private int GetPassPlayerNPC(float speed, int absDeltaChannel, int combo)
    {
        if (GameDataStaticMgr.Instance != null)
        {
            GameDataStaticMgr.Instance.wDefeatFriendNum++;
        }

        int score = 0;
        score = 500 * (Level + 1);

        return score;
    }

    /// <summary>
    /// Normal pass score: 30 for a near pass or 10 for one more than a lane away, scaled by the
    /// tier boost. It then adds playerLvl plus a tier bonus of (boost - 1) * 120, and a fifth of
    /// the speed. The total is scaled by the level factor.
    /// </summary>
    private int GetPassScore(float speed, int absDeltachannel, int combo)
    {
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.11f;
                break;
            default:
                aCoinRateMaxBoost = 1.22f;
                break;
        }
        if (absDeltachannel > 1)
        {
            GameDataStaticMgr.IncPassedCarNumFar();
        }
        else
        {
            GameDataStaticMgr.IncPassedCarNumNear();
        }
        int score = 0;
        score = (absDeltachannel > 1) ? 10 : 30;
        score = Mathf.RoundToInt(score * aCoinRateMaxBoost);
        // Example: tier digit 3 (1.22), near pass, playerLvl 5, speed 50, mLevel 0. 30 * 1.22
        // rounds to 37, 5 + 26.4 rounds to 31, speed adds 10, for a total of 78.
        score += Mathf.RoundToInt(playerLvl * 1.0f + (aCoinRateMaxBoost - 1) * 10 * 12);
        score += Mathf.RoundToInt(speed * 0.2f);
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));
        return score;
    }



	/// <summary>
	/// Speed part of the cha scores: scales the speed by 3.6, picks the speedCoef bucket for each
	/// hundred (capped at the last), and takes a fifth. Example: speed 30 gives 108, bucket 1, and
	/// 1500/36 * 0.2 ≈ 8.33.
	/// </summary>
	private float GetChaSpeedScore(float speed)
	{
		float fSpeed = speed * 3.6f;
		float val = speedCoef[Mathf.Min(((int)fSpeed) / 100, speedCoef.Length - 1)];
        return val * 0.2f;
	}

    /// <summary>
    /// 插车加分，根据速度
    /// </summary>
    /// <param name="speed"></param>
    /// <returns></returns>
    private int GetChaChaChaScore(float speed, int combotimes = 1, ChaLevelType eChaLevelType = ChaLevelType.None)
    {
        // The cha is recorded first, so the counters move even if the score later comes out 0.
        GameDataStaticMgr.AddCha(combotimes, eChaLevelType);
        int score = 0;

        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;

        uint usLevel = playerVehicle.VehicleID % 10U;

        // The tier digit sets the per-combo base and the combo cap: 40 and 3, 50 and 5, 70 and 7,
        // or 90 and 10 for any other digit.
        int maxCombotimes = 3;
        float baseScore = 40;
        switch (usLevel)
        {
            case 0U:
                baseScore = 40;
                maxCombotimes = 3;
                break;
            case 1U:
                baseScore = 50;
                maxCombotimes = 5;
                break;
            case 2U:
                baseScore = 70;
                maxCombotimes = 7;
                break;
            default:
                baseScore = 90;
                maxCombotimes = 10;
                break;
        }

        // The combo counts twice: once clamped to the cap, and once less one, clamped to cap - 1.
        // Example: tier 0, combo 2 and speed 30 give 80 + 8.33 + 40 = 128.33, which rounds to 128.
        score = Mathf.RoundToInt(
                            Mathf.Clamp(combotimes, 0, maxCombotimes) * baseScore     //小于等于10
                            + GetChaSpeedScore(speed)
                            + Mathf.Clamp(combotimes - 1, 0, maxCombotimes - 1) * baseScore   //0到9
                );

        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        // With combo levels on, Perfect multiplies by 2.1, Great by 1.5, and any other grade by 1.
        // Example: 128 as Perfect gives 268.8, which rounds to 269.
        if (ssGameWorld.EnableComboLevel)
        {
            float Multiple = 1.0f;

            if (eChaLevelType != ChaLevelType.None)
            {
                if (eChaLevelType == ChaLevelType.Perfect)
                {
                    Multiple = 2.1f;
                }
                else if (eChaLevelType == ChaLevelType.Great)
                {
                    Multiple = 1.5f;
                }
                else
                {
                    Multiple = 1f;
                }
            }

            score = Mathf.RoundToInt(score * Multiple);

	    }

        return score;
    }

    /// <summary>
    /// Relay cha score: (min(combo, 10) * 30 + speed * 0.2 + 50) times a grade multiplier of 2.1
    /// for Perfect, 1.5 for Great and 1 for other graded levels. Example: combo 3, speed 100 and
    /// Great give (90 + 20 + 50) * 1.5 = 240.
    /// </summary>
    private int GetChaChaChaScoreRelay(float speed, int combotimes = 1, ChaLevelType eChaLevelType = ChaLevelType.None)
    {
        GameDataStaticMgr.AddCha(combotimes, eChaLevelType);
        int score = 0;

        int maxCombotimes = 10;
        float baseScore = 30;
        float constantScore = 50;
        float trialScore = 0.2f;
        float Multiple = 0;
        if (eChaLevelType != ChaLevelType.None)
        {
            if (eChaLevelType == ChaLevelType.Perfect)
            {
                Multiple = 2.1f;
            }
            else if (eChaLevelType == ChaLevelType.Great)
            {
                Multiple = 1.5f;
            }
            else
            {
                Multiple = 1f;
            }
        }
        score = Mathf.RoundToInt(
                            (Mathf.Clamp(combotimes, 0, maxCombotimes) * baseScore     //小于等于10
                            + speed * trialScore                        
                            + constantScore) * Multiple
                );

        return score;
    }

    /// <summary>
    /// Cha score for boss mode. It has the same shape as GetChaChaChaScore, with bases of 400, 500,
    /// 550 or 600 and no grade multiplier.
    /// </summary>
    private int GetChaChaChaScoreModeCombo(float speed, int combotimes = 1, ChaLevelType eChaLevelType = ChaLevelType.None)
    {
        GameDataStaticMgr.AddCha(combotimes, eChaLevelType);
        int score = 0;

        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;

        uint usLevel = playerVehicle.VehicleID % 10U;

        int maxCombotimes = 3;
        float baseScore = 400;
        switch (usLevel)
        {
            case 0U:
                baseScore = 400;
                maxCombotimes = 3;
                break;
            case 1U:
                baseScore = 500;
                maxCombotimes = 5;
                break;
            case 2U:
                baseScore = 550;
                maxCombotimes = 7;
                break;
            default:
                baseScore = 600;
                maxCombotimes = 10;
                break;
        }


        score = Mathf.RoundToInt(
                            Mathf.Clamp(combotimes, 0, maxCombotimes) * baseScore     //小于等于10
                            + GetChaSpeedScore(speed)
                            + Mathf.Clamp(combotimes - 1, 0, maxCombotimes - 1) * baseScore   //0到9
            );

        score = Mathf.RoundToInt(score * 1.0f * (1 + Mathf.Max(mLevel,6) * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    /// <summary>
    /// Destroy score: 300 plus a fifth of the speed, then the level factor.
    /// </summary>
    private int GetDestroyScore(float speed)
    {
        int score = 0;
        int baseScore = 300;
        score = Mathf.RoundToInt(baseScore + (speed * 0.2f));
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    /// <summary>
    /// Relay destroy base: 300 plus a fifth of the speed, unscaled here; speed 100 gives 320.
    /// </summary>
    private int GetDestroyScoreRelay(float speed)
    {
        int score = 0;
        int baseScore = 300;
        float speedRadio = 0.2f;
        score = Mathf.RoundToInt(baseScore + (speed * speedRadio));

        return score;
    }

    /// <summary>
    /// Base plus a fifth of the speed, then the level factor. Used for DESTROY with base 50 and for
    /// T-car destroys with the stored base.
    /// </summary>
    private int GetHardDestroyScore(int baseScore, float speed)
    {
        int score = 0;
        score = Mathf.RoundToInt(baseScore + (speed * 0.2f));
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return score;
    }

    /// <summary>
    /// A fixed 150 scaled by the tier boost (1, 1.05, 1.11 or 1.22) and the level factor; speed and
    /// lane distance do not affect it. Tier 3 at mLevel 0 gives 183.
    /// </summary>
    private int GetNo2DestroyScore(float speed, int absDeltachannel)
    {
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.11f;
                break;
            default:
                aCoinRateMaxBoost = 1.22f;
                break;
        }
        int score = 0;
        int baseScore = 150;
        score = Mathf.RoundToInt(baseScore * aCoinRateMaxBoost);
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));
        return score;
    }

    private int GetNo2DestroyScoreRelay(float speed)
    {
        int score = 0;
        int baseScore = 150;
        score = baseScore;

        return score;
    }

    /// <summary>
    /// Boss-mode gas station: a per-level base of 6000 below Level 5, 10000 below 8, 20000 below 12
    /// and 40000 below 16, times (Level + 1) and the tier boost. From Level 16 on it is a flat
    /// 100000 with no tier. Example: Level 3 at tier 0 gives 24000.
    /// </summary>
    private int GetGasStationScoreModeCombo(float speed)
    {
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.11f;
                break;
            default:
                aCoinRateMaxBoost = 1.22f;
                break;
        }
        int score = 0;
        if (Level < 5)
        {
            score = Mathf.RoundToInt(6000 * (Level + 1) * aCoinRateMaxBoost);
        }
        else if (Level < 8)
        {
            score = Mathf.RoundToInt(10000 * (Level + 1) * aCoinRateMaxBoost);
        }
        else if (Level < 12)
        {
            score = Mathf.RoundToInt(20000 * (Level + 1) * aCoinRateMaxBoost);
        }
        else if (Level < 16)
        {
            score = Mathf.RoundToInt(40000 * (Level + 1) * aCoinRateMaxBoost);
        }
        else
        {
            score = 100000;
        }

        return score;
    }

    /// <summary>
    /// Normal gas station: 15000 times the tier boost, then the level factor; tier 3 at mLevel 0
    /// gives 18300.
    /// </summary>
    private int GetGasStationScore(float speed)
    {
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint usLevel = playerVehicle.VehicleID % 10U;
        float aCoinRateMaxBoost = 1f;
        switch (usLevel)
        {
            case 0U:
                aCoinRateMaxBoost = 1f;
                break;
            case 1U:
                aCoinRateMaxBoost = 1.05f;
                break;
            case 2U:
                aCoinRateMaxBoost = 1.11f;
                break;
            default:
                aCoinRateMaxBoost = 1.22f;
                break;
        }
        int score = 0;
        score = Mathf.RoundToInt(15000 * aCoinRateMaxBoost);
        score = Mathf.RoundToInt(score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));
        return score;
    }

    /// <summary>
    /// Relay gas station: 20 times the average speed of the station just passed times (Level / 8 +
    /// 1), later scaled by AddScoreModeRelay. Example: Level 8 with an average of 30 gives 20 * 30
    /// * 2 = 1200.
    /// </summary>
    private int GetGasStationScoreRelay(float speed)
    {
        int score = 0;
        int staticScore = 20;
        float radio = 8f;
        float averageSpeed = GameDataStaticMgr.GetStationAverageSpeed(Level - 1);
        score = Mathf.RoundToInt(staticScore * averageSpeed * (Level / radio + 1));
        return score;
    }

    public static int GetRockDodgeScore()
    {
        return 1500;
    }

    /// <summary>
    /// A collision count of 0 or below gives 50000, 1 gives 10000, and more gives 6000.
    /// </summary>
    public static int GetPerfectRockDodgeScore(int collisiontimes)
    {
        if (collisiontimes <= 0)
        {
            return 50000; //冲刺
        }
        else if (collisiontimes == 1)
        {
            return 10000; //成功
        }
        else
        {
            return 6000; //终于逃脱
        }
    }

    /// <summary>
    /// Coin points: the coin count times the vehicle's PickGoldExtraScore, truncated; 5 coins at
    /// 1.5 give 7.
    /// </summary>
    public static int GetPickGoldScore(int coin)
    {
        return (int)(coin * ssPlayerVehicle.Instance.PickGoldExtraScore);
    }

    /// <summary>
    /// Award-level coin: the stage score for the small or big item (0 for any other type), times 4,
    /// 6, 8 or 10 by tier digit, then the level factor.
    /// </summary>
    int GetAwardLevelScore(AWARDLEVELSCORETYPE eALScoreType)
    {
        int Score = 0;

        switch (eALScoreType)
        {
            case AWARDLEVELSCORETYPE.ScoreItemSmall:
                Score = AwardLevelMgr.stAwardStageInfo.wSmallCoinScore;
                break;
            case AWARDLEVELSCORETYPE.ScoreItemBig:
                Score = AwardLevelMgr.stAwardStageInfo.wBigCoinScore;
                break;
        }

        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint carLev = playerVehicle.VehicleID % 10U;
        int scoreToAddMulti = 4;
        switch (carLev)
        {
            case 0U:
                scoreToAddMulti = 4;
                break;
            case 1U:
                scoreToAddMulti = 6;
                break;
            case 2U:
                scoreToAddMulti = 8;
                break;
            default:
                scoreToAddMulti = 10;
                break;
        }
        Score *= scoreToAddMulti;

        Score = Mathf.RoundToInt(Score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)));

        return Score;
    }

    /// <summary>
    /// Theme-track coin: the small or big coin score from the track info when the manager chain is
    /// all non-null, else 0. That value is then scaled by the level factor and a tier ratio of 1,
    /// 1.05, 1.11 or 1.22.
    /// </summary>
    int GetThemeTrackCoinScore(ThemeTrackCoinType ThemeCoinType = ThemeTrackCoinType.None)
    {
        int Score = 0;

        if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null && ssTrackManager.Instance.themeTrackManager.stThemeTrackInfo != null)
        {
            switch (ThemeCoinType)
            {
                case ThemeTrackCoinType.Small:
                    Score = (int)ssTrackManager.Instance.themeTrackManager.stThemeTrackInfo.wSmallCoinScore;
                    break;
                case ThemeTrackCoinType.Big:
                    Score = (int)ssTrackManager.Instance.themeTrackManager.stThemeTrackInfo.wBigCoinScore;
                    break;
            }
        }

        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint nLevel = playerVehicle.VehicleID % 10U;
        float scoreRatio = 1;

        switch (nLevel)
        {
            case 0U:
                scoreRatio = 1;
                break;
            case 1U:
                scoreRatio = 1.05f;
                break;
            case 2U:
                scoreRatio = 1.11f;
                break;
            default:
                scoreRatio = 1.22f;
                break;
        }

        Score = Mathf.RoundToInt(Score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)) * scoreRatio);

        return Score;
    }

    /// <summary>
    /// Theme-track bonus: wBonusBaseScore scaled the same way as the theme coins. AddScore sends it
    /// to the buffer display instead of a label.
    /// </summary>
    int GetThemeTrackCoinBonusScore()
    {
        int Score = 0;

        if (ssTrackManager.Instance != null && ssTrackManager.Instance.themeTrackManager != null && ssTrackManager.Instance.themeTrackManager.stThemeTrackInfo != null)
        {
            Score = ssTrackManager.Instance.themeTrackManager.stThemeTrackInfo.wBonusBaseScore;
        }
        ssPlayerVehicle playerVehicle = ssPlayerVehicle.Instance;
        uint nLevel = playerVehicle.VehicleID % 10U;
        float scoreRatio = 1;
        switch (nLevel)
        {
            case 0U:
                scoreRatio = 1;
                break;
            case 1U:
                scoreRatio = 1.05f;
                break;
            case 2U:
                scoreRatio = 1.11f;
                break;
            default:
                scoreRatio = 1.22f;
                break;
        }

        Score = Mathf.RoundToInt(Score * 1.0f * (1 + mLevel * Mathf.Min(0.05f * mLevel, 2.5f)) * scoreRatio);

        return Score;
    }

    /// <summary>
    /// Applies only to NO2DESTROY under the big-boost buffer: it records the before and after
    /// values, then multiplies by BigBoostSpecialDamage, so 150 at 3 becomes 450.
    /// </summary>
    private void CalculateBigBoostSpecialDamageScore(Protocol.ScoreType scoreType, ref int score)
    {
        if (scoreType == Protocol.ScoreType.NO2DESTROY)
        {
            if (null != ssBufferMgr.Instance && ssBufferMgr.Instance.IsBufferActive(EBufferType.EBT_BIGBOOST_SPECIAL)
                && null != ssPlayerVehicle.Instance)
            {
                GameDataStaticMgr.AddBigBoostDamageScore(score, score * ssPlayerVehicle.Instance.BigBoostSpecialDamage);
                score = score * ssPlayerVehicle.Instance.BigBoostSpecialDamage;
            }
        }
    }

    /// <summary>
    /// Stores a T-car destroy batch for the next T_CAR_DESTROY score, which reads and resets both
    /// values; the uint arguments are cast to int.
    /// </summary>
    public void SetTCarSkillDestroyNum(uint _num, uint _BaseScore = 1000)
    {
        tCarSkillDestroyNum.Value = (int)_num;
        tCarSkillDestroyNpcBaseScore.Value = (int)_BaseScore;
    }

    /// <summary>
    /// Pending T-car batch: the count starts at 0 and the base at 1000, the same values restored
    /// after each use.
    /// </summary>
    private IntCrypto tCarSkillDestroyNum = new IntCrypto(0);
    private IntCrypto tCarSkillDestroyNpcBaseScore = new IntCrypto(1000);
}
