/*
 * Runs the client side of a drift race round: it asks the server to start a round, keeps the
 * returned game data in static fields, loads the drift scene, and at the end sends results and
 * statistics back and shows the outcome. All state is static and shared. DriftGameDataParam is
 * filled either by ResponseStartGameDrift or, for the tutorial, by FillSingleDriftGameData, and
 * InitStartSkill, LoadDriftWorldScene and RequestEndGameDrift read it afterwards. m_IsStartGame
 * blocks repeated start requests until a failed response, ClearData or a scheduled reset clears
 * it. The end-of-round request is kept in EndGameDriftForRetry so a failed send can be resent
 * unchanged from the retry popup.
 */
using UnityEngine;
using System.Collections;
using Protocol;

public class dwNetWorkManager
{
    public static int levelID = 1;

    /// <summary>
    /// Guard against sending a second start request. RequestStartGameDrift sets it;
    /// ResetStartGameFlag, ClearData and the failure branches of ResponseStartGameDrift clear it. A
    /// successful start response leaves it set, so it stays set until the scheduled reset runs.
    /// </summary>
    private static bool m_IsStartGame = false;
    /// <summary>
    /// CoroutineManager schedules and cancels this method by its string name, so renaming it would
    /// silently stop the delayed reset.
    /// </summary>
    public static void ResetStartGameFlag()
    { m_IsStartGame = false; }

    /// <summary>
    /// Round description: car counts, per-car parameters with skills, track ID and round count. It
    /// is null before a round starts and after InitStartGameData or ClearData, and
    /// LoadDriftWorldScene does nothing while it is null.
    /// </summary>
    public static DriftGameData DriftGameDataParam{ set; get; }
    /// <summary>
    /// Sums of bCarSkillNum over each side's cars, worked out by InitStartSkill and read by
    /// HasStartSkill.
    /// </summary>
    public static int MyTeamStartSkillNum;
    public static int EnemyTeamStartSkillNum;

    /// <summary>
    /// Set together by StartDriftWorldTutorialGame and cleared by ResponseStartGameDrift and
    /// Return2DriftWorld. While either one is true, CoverByServerData leaves client car data
    /// untouched.
    /// </summary>
    public static bool bStartSingleGame = false;
	public static bool bTutorialGame=false;

    /// <summary>
    /// Last end-of-round request built by RequestEndGameDrift. It is kept so DoRetry can resend
    /// exactly the same results after a network failure without reading actor statistics again.
    /// </summary>
    public static CSReqDriftEndRound EndGameDriftForRetry;

    /// <summary>
    /// Server result of the last successful end-of-round request. RequestEndGameDrift sets it to
    /// null before sending, so null means no result has arrived for the current round yet.
    /// </summary>
    public static CSResDriftEndRound stCSResDriftEndRound {set; get; }

    /// <summary>
    /// Resets every per-round static field, including the level config and the retry request, so
    /// the next round starts clean. levelID is not reset here.
    /// </summary>
    public static void ClearData() {
        DriftGameDataParam = null;
        stCSResDriftEndRound = null;
        m_IsStartGame = false;
        MyTeamStartSkillNum = 0;
        EnemyTeamStartSkillNum = 0;
        bStartSingleGame = false;
		bTutorialGame = false;

        m_DriftModeLevelCfg = null;
        
        EndGameDriftForRetry = null;
    }
    /// <summary>
    /// 检查是否进游戏时，有开局技能效果
    /// </summary>
    /// <returns></returns>
    public static bool HasStartSkill() {
        // Uses the counts from the last InitStartSkill call. For example, my cars with 1 and 0
        // skills and a rival with 0 skills give 1 + 0 = 1, so the result is true.
        return (MyTeamStartSkillNum + EnemyTeamStartSkillNum) > 0;
    }

    public static void InitStartSkill() {

        // Counters are zeroed first so repeated calls do not add up. If DriftGameDataParam is null
        // they stay 0 and HasStartSkill returns false.
        MyTeamStartSkillNum = 0;
        EnemyTeamStartSkillNum = 0;

        if (DriftGameDataParam != null)
        {
            // The loops are bounded by the byte counts bMyCarNum and bRivalCarNum, not by the
            // array lengths, so each car array must hold at least that many entries.
            for (int i = 0; i < DriftGameDataParam.bMyCarNum; ++i)
            {
                MyTeamStartSkillNum += DriftGameDataParam.astMyCarParam[i].bCarSkillNum;
            }
            for (int i = 0; i < DriftGameDataParam.bRivalCarNum; ++i)
            {
                EnemyTeamStartSkillNum += DriftGameDataParam.astRivalCarParam[i].bCarSkillNum;
            }
        }

    }

	/// <summary>
	/// Overwrites the tuning fields of a client car record with the server's values for the same
	/// car. The ref parameter lets the caller's record be updated in place.
	/// </summary>
	public static void CoverByServerData(Protocol.DriCarBaseParam SeverCarData, ref SSRes.DrifRaceCarParams stClientCarData)
	{
		// Single-player and tutorial rounds use data from FillSingleDriftGameData, where only the
		// car ID of DriCarBaseParam is set. Those rounds skip the copy.
		if (bStartSingleGame || bTutorialGame)
		{
			return;
		}
		// The copy happens only when both records exist and the server car ID equals the client
		// iIndex. Otherwise the client record keeps its own values and nothing is reported. Each
		// value is a plain integer-to-float cast with no scaling, so a server value of 1500
		// becomes 1500.0f.
		if (SeverCarData != null && stClientCarData != null && SeverCarData.dwDriftCarID == stClientCarData.iIndex)
		{
			stClientCarData.fEnginePowerLevel					= (float)SeverCarData.dwEnginePowerLevel;
			stClientCarData.fForwardTopSpeedLevel				= (float)SeverCarData.dwForwardTopSpeedLevel;
			stClientCarData.fOffsetAccelerationLevel			= (float)SeverCarData.dwOffsetAccelerationLevel;
			stClientCarData.fOffsetMaxSpeedLevel				= (float)SeverCarData.dwOffsetMaxSpeedLevel;
			stClientCarData.fWheelSideGripLevel					= (float)SeverCarData.dwWheelSideGripLevel;
            stClientCarData.fDriftOffsetAccelerationLevel       = (float)SeverCarData.dwDriftOffsetAccelerationLevel;
			stClientCarData.fForwardTopSpeed					= (float)SeverCarData.dwForwardTopSpeed;
			stClientCarData.fBrakePowerValue					= (float)SeverCarData.dwBrakePowerValue;
			stClientCarData.fOffsetMaxSpeedCoef					= (float)SeverCarData.dwOffsetMaxSpeedCoef;
			stClientCarData.fOffsetDampTimeForward				= (float)SeverCarData.dwOffsetDampTimeForward;
			stClientCarData.fOffsetDampTimeTurn					= (float)SeverCarData.dwOffsetDampTimeTurn;
			stClientCarData.fOffCenterAccCoef					= (float)SeverCarData.dwOffCenterAccCoef;
			stClientCarData.fWheelFriction						= (float)SeverCarData.dwWheelFriction;
			stClientCarData.fWheelSideGrip						= (float)SeverCarData.dwWheelSideGrip;
			stClientCarData.fDriftStartSpeed					= (float)SeverCarData.dwDriftStartSpeed;
			stClientCarData.fDriftMaxSpeedCoef					= (float)SeverCarData.dwDriftMaxSpeedCoef;
			stClientCarData.fDriftSpeedDumpThreshold			= (float)SeverCarData.dwDriftSpeedDumpThreshold;
			stClientCarData.fDriftBrakeTime						= (float)SeverCarData.dwDriftBrakeTime;
			stClientCarData.fDriftBrakeDeceleration				= (float)SeverCarData.dwDriftBrakeDeceleration;
			stClientCarData.fDriftLeaveTime						= (float)SeverCarData.dwDriftLeaveTime;
			stClientCarData.fDriftLeaveAngle					= (float)SeverCarData.dwDriftLeaveAngle;
			stClientCarData.fDriftOppSteerDuration				= (float)SeverCarData.dwDriftOppSteerDuration;
			stClientCarData.fDriftTurnDuration					= (float)SeverCarData.dwDriftTurnDuration;
			stClientCarData.fDriftOppTurnDuration				= (float)SeverCarData.dwDriftOppTurnDuration;
			stClientCarData.fSideChaseDetectorZ					= (float)SeverCarData.dwSideChaseDetectorZ;
			stClientCarData.fSideChaseDetectorX					= (float)SeverCarData.dwSideChaseDetectorX;
			stClientCarData.fSideChaseDetectorY					= (float)SeverCarData.dwSideChaseDetectorY;
			stClientCarData.fGoodLength							= (float)SeverCarData.dwGoodLength;
			stClientCarData.fGreatLength						= (float)SeverCarData.dwGreatLength;
			stClientCarData.fPerfectLength						= (float)SeverCarData.dwPerfectLength;
			stClientCarData.fSideGoodAccValue					= (float)SeverCarData.dwSideGoodAccValue;
			stClientCarData.fSideGoodAccTime					= (float)SeverCarData.dwSideGoodAccTime;
			stClientCarData.fSideGoodN2oValue					= (float)SeverCarData.dwSideGoodN2oValue;
			stClientCarData.fSideGreatAccValue					= (float)SeverCarData.dwSideGreatAccValue;
			stClientCarData.fSideGreatAccTime					= (float)SeverCarData.dwSideGreatAccTime;
			stClientCarData.fSideGreatN2oValue					= (float)SeverCarData.dwSideGreatN2oValue;
			stClientCarData.fSidePerfectAccValue				= (float)SeverCarData.dwSidePerfectAccValue;
			stClientCarData.fSidePerfectAccTime					= (float)SeverCarData.dwSidePerfectAccTime;
			stClientCarData.fSidePerfectN2oValue				= (float)SeverCarData.dwSidePerfectN2oValue;
			stClientCarData.fMaxN2o								= (float)SeverCarData.dwMaxN2o;
			stClientCarData.fMinActiveValue						= (float)SeverCarData.dwMinActiveValue;
			stClientCarData.fSuperNo2DeltaMinTime				= (float)SeverCarData.dwSuperNo2DeltaMinTime;
			stClientCarData.fSuperNo2DeltaMaxTime				= (float)SeverCarData.dwSuperNo2DeltaMaxTime;
			stClientCarData.fNo2AccValue						= (float)SeverCarData.dwNo2AccValue;
			stClientCarData.fSuperNo2AccValue					= (float)SeverCarData.dwSuperNo2AccValue;
			stClientCarData.fPerfectNo2AccValue					= (float)SeverCarData.dwPerfectNo2AccValue;
			stClientCarData.fNo2CostSpeed						= (float)SeverCarData.dwNo2CostSpeed;
			stClientCarData.fSuperNo2CostSpeed					= (float)SeverCarData.dwSuperNo2CostSpeed;
			stClientCarData.fPerfectNo2CostSpeed				= (float)SeverCarData.dwPerfectNo2CostSpeed;
			stClientCarData.fDriftCoef							= (float)SeverCarData.dwDriftCoef;
			stClientCarData.fDriftCompensateNo2					= (float)SeverCarData.dwDriftCompensateNo2;
			stClientCarData.fAutoCollectNo2Speed				= (float)SeverCarData.dwAutoCollectNo2Speed;
            stClientCarData.fCollisionCoef                      = (float)SeverCarData.dwCollisionCoef;
            stClientCarData.fAccAditionTopSpeed                 = (float)SeverCarData.dwAccAditionTopSpeed;
            stClientCarData.fSmallBoostAditionTopSpeed          = (float)SeverCarData.dwSmallBoostAditionTopSpeed;
		}
	}

    /// <summary>
    /// 请求开始飙车游戏
    /// </summary>
    /// <param name="type"></param>
    /// <param name="subtype"></param>
    /// <param name="stationID"></param>
    /// <param name="cars"></param>
    public static void RequestStartGameDrift(ENMDRIFTROUNDTYPE type, byte subtype, ushort stationID, DriftCarInfo[] cars)
    {
        //防止连点
        if (m_IsStartGame)
        {
            return;
        }
        // The flag is set before the message is built. RemoveInvoke cancels any pending reset
        // first, so only one delayed reset (delay argument 10) is waiting at a time. That reset
        // frees the guard even if no response ever arrives.
        m_IsStartGame = true;
        CoroutineManager.RemoveInvoke(typeof(dwNetWorkManager), "ResetStartGameFlag");
        CoroutineManager.Invoke(typeof(dwNetWorkManager), "ResetStartGameFlag", 10, null);

        //构造请求数据
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_DRIFT_STARTROUND_REQ);
        // The request structure lives inside msg and is filled in place. Nothing is copied back
        // into msg before sending.
        CSReqDriftStartRound request = msg.stMsgPara.stCSReqDriftStartRound;        
        request.bRoundType = (byte)type;
        request.bRoundSubType = subtype;
        request.wRoundID = stationID;
        request.bMyCarNum = 0;
        // Null slots are skipped and the instance IDs are packed to the front. For example, cars
        // [A, null, B] give MyCarInstanceID[0] = A, MyCarInstanceID[1] = B and bMyCarNum = 2.
        // MyCarInstanceID must have room for every non-null car.
        for (int i = 0; i < cars.Length; i++)
        {
            if (cars[i] != null)
            {
                request.MyCarInstanceID[request.bMyCarNum] = cars[i].ullInstanceID;
                request.bMyCarNum++;
            }
        }
        // The cast keeps only the low 16 bits of the seed, so 70000 is sent as 4464.
        // ResponseStartGameDrift zeroes the seed only when the server accepts the request.
        request.dwSequence = (ushort)ssPlayerInfo.StartGameRandSeed;
        // send req 
        Network.Instance.SendCSMsg(ref msg, ResponseStartGameDrift);

        // This loading indicator is released at the end of ResponseStartGameDrift on every result
        // path.
        MenuLoading.Create(string.Empty);

    }

    /// <summary>
    /// Clears the previous round's data and skill counts. Because ResponseStartGameDrift calls this
    /// before checking the result, a failed start leaves no stale round data behind.
    /// </summary>
    private static void InitStartGameData()
    {
        DriftGameDataParam = null;

        MyTeamStartSkillNum = 0;
        EnemyTeamStartSkillNum = 0;
    }
    /// <summary>
    /// 请求开始飙车游戏 - 回调
    /// </summary>
    /// <param name="result"></param>
    /// <param name="msg"></param>
    private static void ResponseStartGameDrift(CSMsgResult result, CSMsg msg)
    {
        // Runs for every outcome. On failure DriftGameDataParam therefore stays null, and the
        // single-player flags are cleared because this is a server round.
        InitStartGameData();
        bStartSingleGame = false;
		bTutorialGame	 = false;
        Logger.DebugLog("ResponseStartGameDrift"); 

        if (result == CSMsgResult.enRetNormal)
        {
            CSResDriftStartRound response = msg.stMsgPara.stCSResDriftStartRound;
            if (ssUtil.IsSuccessfulResponse(response.stResultInfo))
            {
                // The seed is zeroed only on success, so a rejected request keeps it for the next
                // attempt.
                ssPlayerInfo.StartGameRandSeed = 0;
                DriftGameDataParam = response.stDriftGameData;

                //重置开局技能列表
                InitStartSkill();
                
                // m_IsStartGame is not cleared on this path. It stays set while the scene loads,
                // until the scheduled reset or ClearData.
                LoadDriftWorldScene();
            }
            else
            {
                // The server refused the start. Its tip text is shown, and the guard is cleared so
                // the player can try again at once instead of waiting for the scheduled reset.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, ssUtil.GetTipsString(response.stResultInfo));
                ResetStartGameFlag();

            }

            
        }
        else
        {
            // A transport-level failure gets the same guard reset, then the shared network error
            // handling.
            ResetStartGameFlag();
            Network.Instance.DefaultErrorHandler(true);
		}
		// Releases the indicator created in RequestStartGameDrift, whatever the result was.
		MenuLoading.ReleaseObject();
	}

	/// <summary>
	/// Starts the tutorial with no server round. The order matters: the flags are set first so
	/// CoverByServerData skips the copy, then local data is built, then skills are counted (1 + 1 =
	/// 2, so HasStartSkill is true), then the scene is loaded.
	/// </summary>
	public static void StartDriftWorldTutorialGame()
	{
		bStartSingleGame = true;
		bTutorialGame	 = true;
		FillSingleDriftGameData();
		InitStartSkill();
		LoadDriftWorldScene();
		MenuLoading.ReleaseObject();
	}

    /// <summary>
    /// 填充单机飙车游戏数据
    /// </summary>
	public static void FillSingleDriftGameData(){
		// Builds a fixed local round: one car per side, each with one skill and one effect taken
		// from literal IDs and values. Track ID 0 picks the first entry of the level config in
		// LoadDriftWorldScene.
		DriftGameDataParam = new DriftGameData ();
		DriftGameDataParam.bMyCarNum = 1;
		DriftGameDataParam.astMyCarParam = new DriftCarParam[DriftGameDataParam.bMyCarNum];		
		for (int i=0; i<DriftGameDataParam.bMyCarNum; ++i) {
			DriftGameDataParam.astMyCarParam [i] = new DriftCarParam ();
			DriftGameDataParam.astMyCarParam [i].bCarSkillNum = 1;
			DriftGameDataParam.astMyCarParam [i].astSkillResult = new SkillResult[DriftGameDataParam.astMyCarParam[i].bCarSkillNum];
			DriftGameDataParam.astMyCarParam [i].astSkillResult[0] = new SkillResult ();
			DriftGameDataParam.astMyCarParam [i].astSkillResult[0].dwSkillID = 1001;
			DriftGameDataParam.astMyCarParam [i].astSkillResult[0].bEffectNum = 1;
			DriftGameDataParam.astMyCarParam [i].astSkillResult[0].astSkillEffect = new SkillEffect[DriftGameDataParam.astMyCarParam[i].astSkillResult[0].bEffectNum];
			DriftGameDataParam.astMyCarParam [i].astSkillResult[0].astSkillEffect[0] = new SkillEffect ();
			DriftGameDataParam.astMyCarParam [i].astSkillResult[0].astSkillEffect[0].bEffectPos = 0;
			DriftGameDataParam.astMyCarParam [i].astSkillResult[0].astSkillEffect[0].dwEffectValue = 2000;
			DriftGameDataParam.astMyCarParam [i].stDriCarBaseParam = new DriCarBaseParam ();
			DriftGameDataParam.astMyCarParam [i].stDriCarBaseParam.dwDriftCarID = 1510005;
            DriftGameDataParam.astMyCarParam[i].dwAIFactor = 0;
		}
		// The rival side mirrors the player side, but with its own skill ID, effect value, car ID
		// and AI factor.
		DriftGameDataParam.bRivalCarNum = 1;
		DriftGameDataParam.astRivalCarParam = new DriftCarParam[DriftGameDataParam.bRivalCarNum];		
		for (int i=0; i<DriftGameDataParam.bRivalCarNum; ++i) {
			DriftGameDataParam.astRivalCarParam [i] = new DriftCarParam ();
			DriftGameDataParam.astRivalCarParam [i].bCarSkillNum = 1;
			DriftGameDataParam.astRivalCarParam [i].astSkillResult = new SkillResult[DriftGameDataParam.astRivalCarParam[i].bCarSkillNum];
			DriftGameDataParam.astRivalCarParam [i].astSkillResult[0] = new SkillResult ();
			DriftGameDataParam.astRivalCarParam [i].astSkillResult[0].dwSkillID = 1009;
			DriftGameDataParam.astRivalCarParam [i].astSkillResult[0].bEffectNum = 1;
			DriftGameDataParam.astRivalCarParam [i].astSkillResult[0].astSkillEffect = new SkillEffect[DriftGameDataParam.astRivalCarParam[i].astSkillResult[0].bEffectNum];
			DriftGameDataParam.astRivalCarParam [i].astSkillResult[0].astSkillEffect[0] = new SkillEffect ();
			DriftGameDataParam.astRivalCarParam [i].astSkillResult[0].astSkillEffect[0].bEffectPos = 0;
			DriftGameDataParam.astRivalCarParam [i].astSkillResult[0].astSkillEffect[0].dwEffectValue = 1000;
			DriftGameDataParam.astRivalCarParam [i].stDriCarBaseParam = new DriCarBaseParam ();
			DriftGameDataParam.astRivalCarParam [i].stDriCarBaseParam.dwDriftCarID = 1310004;
            DriftGameDataParam.astRivalCarParam[i].dwAIFactor = 4;
		}
		DriftGameDataParam.dwRacingTrackID = 0;
		DriftGameDataParam.bRoundNum = 1;
		DriftGameDataParam.dwNPCFormationID = 0;
	}
    /// <summary>
    /// 请求中途退出飙车游戏
    /// </summary>
    /// <param name="nextState"></param>
    public static void RequestQuitGameDrift(ViewGarage.UIState nextState = ViewGarage.UIState.DRIFTWORLD_HOME)
    {
        // Quits the round without waiting for the server. Return2DriftWorld runs right after the
        // send, so the response callback only reacts to a server-side rejection.
        Logger.DebugLog("RequestQuitGameDrift"); 
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_DRIFT_ENDROUND_REQ);
        CSReqDriftEndRound request = msg.stMsgPara.stCSReqDriftEndRound;
        // Reason 1 marks a quit; RequestEndGameDrift sends 0 for a finished round.
        request.bEndGameReason = (byte)1;              // 游戏结束原因
        // Client time in whole seconds since 1970, cast to uint.
        request.dwClientTime = (uint)ssUtil.GetNowSecondsSinc1970();

        // send req 
            Network.Instance.SendCSMsg(ref msg, ResponseQuitGameDrift);
        Return2DriftWorld(nextState);
    }

    /// <summary>
    /// 请求中途退出飙车游戏 - 回调
    /// </summary>
    /// <param name="result"></param>
    /// <param name="msg"></param>
    private static void ResponseQuitGameDrift(CSMsgResult result, CSMsg msg)
    {
        // A non-normal network result is ignored here. Only a server refusal shows a popup, and
        // that popup resets to the main menu.
        Logger.DebugLog("ResponseQuitGameDrift"); 
        if (result == CSMsgResult.enRetNormal)
        {
            if (!ssUtil.IsSuccessfulResponse(msg.stMsgPara.stCSResDriftEndRound.stResultInfo))
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssGame.Instance.ResetToMainMenu, null, ssUtil.GetTipsString(msg.stMsgPara.stCSResDriftEndRound.stResultInfo));
            }
        }
    }

    /// <summary>
    /// 返回测速UI界面
    /// </summary>
    public static void DoReturn2DriftWorldHome(){
        // Parameterless wrapper so it can be passed as a popup callback. It returns to the default
        // DRIFTWORLD_HOME state.
        Return2DriftWorld();
    }

    /// <summary>
    /// 返回测速UI界面
    /// </summary>
    /// <param name="nextState"></param>
    public static void Return2DriftWorld(ViewGarage.UIState nextState = ViewGarage.UIState.DRIFTWORLD_HOME)
    {
        // Clears the single-player flags, restarts the tire, energy and physical-point refill
        // timers, and unpauses the game. The garage UI state is set before the garage scene loads
        // so the garage opens in that state. Fog is switched off afterwards.
        bStartSingleGame = false;
        bTutorialGame = false;

        ssHeartData.StartRefillTireTiming();
        ssEnergyData.StartRefillEnergyTiming();
        dwPhysicalPointDate.StartRefillPhysicalPointTiming();

        ssGame.Instance.PauseImmediatelly(false);
        ViewGarage.m_CurrentUIState = nextState;
        ssSceneLoader.LoadGarageScene();
        UnityEngine.RenderSettings.fog = false;
    }

    /// <summary>
    /// 发送PVE飙车比赛结束验证请求包
    /// </summary>
    public static void RequestEndGameDrift()
    {
        Logger.DebugLog("RequestEndGameDrift"); 
        // Clears the previous result first, so the ended menu cannot show an earlier round's
        // result while this request is pending.
        stCSResDriftEndRound = null;

        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_DRIFT_ENDROUND_REQ);
        CSReqDriftEndRound request = msg.stMsgPara.stCSReqDriftEndRound;
        request.bEndGameReason = (byte)0;              // 游戏结束原因
        request.dwClientTime = (uint)ssUtil.GetNowSecondsSinc1970();

        IActorMgr actorMgrnew = GamePub.GetInstance().GetModule<IActorMgr>();
        IDataStatisticsMgr dataSever = GamePub.GetInstance().GetModule<IDataStatisticsMgr>();
        //我方比赛结果
        IActorTeam teamMine = actorMgrnew.GetActorTeam(ActorTeamType.TeamTypeMine);
        // Car counts come from the live actor teams, not from DriftGameDataParam. The same index i
        // is used for both, so actor order must match the order of the start data. If the car IDs
        // differ at an index, an error is logged and that entry is left unchanged.
        request.stDriftEndGameData.bMyCarNum = (byte)teamMine.GetActorCount();//get team player counts
        for (int i = 0; i < request.stDriftEndGameData.bMyCarNum; ++i)
        {
            IActor pActor = teamMine.GetActor(i);

            Protocol.DriCarBaseParam DriCarBaseParam = pActor.GetVehicleDriBaseParam();
            if (DriCarBaseParam.dwDriftCarID == DriftGameDataParam.astMyCarParam[i].stDriCarBaseParam.dwDriftCarID)
            {
                // Writes the car's final base parameters back into the round data, which is
                // attached to the request below.
                DriftGameDataParam.astMyCarParam[i].stDriCarBaseParam = DriCarBaseParam;
            }
            else 
            {
                Logger.ErrorLog("Fill Back MyTeam Car Param Position Error! pActor Pos = " + i);
            }
            request.stDriftEndGameData.astMyDriftGameResult[i].dwDriftCarID = (uint)pActor.GetVehicle().GetDataRes().iIndex;            
            dwFinishRaceData finishdata = dataSever.GetActorFinishData(pActor);
            // A finished actor reports its rank and time with distance 0. An unfinished one
            // reports rank 0, time 0 and its remaining distance, truncated to uint.
            if (finishdata != null)
            {
                request.stDriftEndGameData.astMyDriftGameResult[i].dwRank = finishdata.Rank;
                request.stDriftEndGameData.astMyDriftGameResult[i].dwFinishTime = (uint)finishdata.FinishTime;//expend time
                request.stDriftEndGameData.astMyDriftGameResult[i].dwFinishLineDistance = 0;
            }
            else
            {
                request.stDriftEndGameData.astMyDriftGameResult[i].dwRank = 0;
                request.stDriftEndGameData.astMyDriftGameResult[i].dwFinishTime = 0;
                request.stDriftEndGameData.astMyDriftGameResult[i].dwFinishLineDistance = (uint)pActor.GetRemainDistance();//distance toward the final line
            }
        }

        //发送敌方队伍的比赛结果
        IActorTeam teamEnemy = actorMgrnew.GetActorTeam(ActorTeamType.TeamTypeEnemy);
        // The rival team is handled in the same way, indexing astRivalCarParam by actor position.
        request.stDriftEndGameData.bRivalCarNum = (byte)teamEnemy.GetActorCount();//get team player counts
        for (int i = 0; i < request.stDriftEndGameData.bRivalCarNum; ++i)
        {
            IActor pActor = teamEnemy.GetActor(i);

            Protocol.DriCarBaseParam DriCarBaseParam = pActor.GetVehicleDriBaseParam();
            if (DriCarBaseParam.dwDriftCarID == DriftGameDataParam.astRivalCarParam[i].stDriCarBaseParam.dwDriftCarID)
            {
                DriftGameDataParam.astRivalCarParam[i].stDriCarBaseParam = DriCarBaseParam;
            }
            else
            {
                Logger.ErrorLog("Fill Back EnemyTeam Car Param Position Error! pActor Pos = " + i);
            }
                          
            request.stDriftEndGameData.astRivalDriftGameResult[i].dwDriftCarID = (uint)pActor.GetVehicle().GetDataRes().iIndex;                        
            dwFinishRaceData finishdata = dataSever.GetActorFinishData(pActor);

            if (finishdata != null)
            {
                request.stDriftEndGameData.astRivalDriftGameResult[i].dwRank = finishdata.Rank;
                request.stDriftEndGameData.astRivalDriftGameResult[i].dwFinishTime = (uint)finishdata.FinishTime;//expend time
                request.stDriftEndGameData.astRivalDriftGameResult[i].dwFinishLineDistance = 0;
            }
            else
            {
                request.stDriftEndGameData.astRivalDriftGameResult[i].dwRank = 0;
                request.stDriftEndGameData.astRivalDriftGameResult[i].dwFinishTime = 0;
                request.stDriftEndGameData.astRivalDriftGameResult[i].dwFinishLineDistance = (uint)pActor.GetRemainDistance();//distance toward the final line
            }
        }

        // Sends the whole round data back, including the car parameters written back in the loops
        // above.
        request.stDriftEndGameData.stDriftGameData = DriftGameDataParam;

        // Float statistics are multiplied by 1000 and truncated, keeping three decimals. For
        // example, an effect of 1.2345 is sent as 1234. Counts are cast directly without scaling.
        float MultipleNum = 1000f;//3位小数，数据服务器先乘以1000

         request.stDriftEndGameData.stSTNO2StatInfo.dwNO2UseCount       = (uint)dataSever.DriftGameData._NormalNo2UseCount.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwPerfectNO2UseCount= (uint)dataSever.DriftGameData._PerfectNo2UseCount.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwSuperNO2UseCount  = (uint)dataSever.DriftGameData._SuperNo2UseCount.Value;

         request.stDriftEndGameData.stSTNO2StatInfo.dwSmallNO2Count     = (uint)dataSever.DriftGameData._SmallRushCount.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwSmallNO2Effect    = (uint)(dataSever.DriftGameData._SmallRushEffect.Value* MultipleNum);                      //float to integer
         request.stDriftEndGameData.stSTNO2StatInfo.dwSmallNO2TimeMax   = (uint)(dataSever.DriftGameData._SmallRushSkillTimeMax.Value* MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwSmallNO2TotalTime = (uint)(dataSever.DriftGameData._SmallRushSkillTimeTotal.Value* MultipleNum);

         request.stDriftEndGameData.stSTNO2StatInfo.dwPerfectNO2Count    = (uint)dataSever.DriftGameData._PNo2RushCount.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwPerfectNO2Effect   = (uint)(dataSever.DriftGameData._PNo2Effect.Value* MultipleNum);                       //float to integer
         request.stDriftEndGameData.stSTNO2StatInfo.dwPerfectNO2TimeMax  = (uint)(dataSever.DriftGameData._PNo2SkillTimeMax.Value* MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwPerfectNO2TotalTime= (uint)(dataSever.DriftGameData._PNo2SkillTimeTotal.Value * MultipleNum);

         request.stDriftEndGameData.stSTNO2StatInfo.dwSuperNO2Count      = (uint)dataSever.DriftGameData._SNo2RushCount.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwSuperNO2Effect     = (uint)(dataSever.DriftGameData._SNo2Effect.Value* MultipleNum);                            //float to integer
         request.stDriftEndGameData.stSTNO2StatInfo.dwSuperNO2TimeMax    = (uint)(dataSever.DriftGameData._SNo2SkillTimeMax.Value * MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwSuperNO2TotalTime  = (uint)(dataSever.DriftGameData._SNo2SkillTimeTotal.Value * MultipleNum);

         request.stDriftEndGameData.stSTNO2StatInfo.dwOrdinaryNO2Count      = (uint)dataSever.DriftGameData._ONo2RushCount.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwOrdinaryNO2Effect     = (uint)(dataSever.DriftGameData._ONo2Effect.Value* MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwOrdinaryNO2TimeMax    = (uint)(dataSever.DriftGameData._ONo2SkillTimeMax.Value * MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwOrdinaryNO2TotalTime  = (uint)(dataSever.DriftGameData._ONo2SkillTimeTotal.Value * MultipleNum);

         request.stDriftEndGameData.stSTNO2StatInfo.dwNO2BottleNum               = (uint)dataSever.DriftGameData._GetNo2.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwNO2BottleAddEnergyValue    = (uint)(dataSever.DriftGameData._ItemNo2AddMax.Value* MultipleNum);               //float to integer
         request.stDriftEndGameData.stSTNO2StatInfo.dwTotalNO2BottleValue        = (uint)(dataSever.DriftGameData._TotalNO2BottleValue.Value * MultipleNum);


         request.stDriftEndGameData.stSTNO2StatInfo.dwOvertakCount              = (uint)dataSever.DriftGameData._OvertakCount.Value;
         request.stDriftEndGameData.stSTNO2StatInfo.dwOvertakeAddEnergyMax      = (uint)(dataSever.DriftGameData._OverTakeNo2AddMax.Value * MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwOvertakAddEnergyTotal     = (uint)(dataSever.DriftGameData._OverTakeNo2AddTotal.Value * MultipleNum);

         request.stDriftEndGameData.stSTNO2StatInfo.dwEnergyCostMax     = (uint)(dataSever.DriftGameData._No2CostMax.Value * MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwEnergyCostMin     = (uint)(dataSever.DriftGameData._No2CostMin.Value * MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwEnergyCostTotal   = (uint)(dataSever.DriftGameData._No2CostTotal.Value * MultipleNum);
         request.stDriftEndGameData.stSTNO2StatInfo.dwEnergyCountTotal  = (uint)dataSever.DriftGameData._No2CostCount.Value;

         // Speeds and lengths are truncated without the 1000 factor. The elapsed racing time is
         // already an integer and is sent as is.
         request.stDriftEndGameData.stSTDriftCommonStat.dwSpeedMax              = (uint)(dataSever.DriftGameData._SpeedMax1.Value);
         request.stDriftEndGameData.stSTDriftCommonStat.dwNormalSpeedMax        = (uint)(dataSever.DriftGameData._NormalSpeedMax.Value);
         request.stDriftEndGameData.stSTDriftCommonStat.dwRaceLength            = (uint)(dataSever.DriftGameData._PveRaceLength.Value);
         request.stDriftEndGameData.stSTDriftCommonStat.dwRoadLength            = (uint)(dataSever.DriftGameData._PveRoadLength.Value);
         request.stDriftEndGameData.stSTDriftCommonStat.dwGameLastTime          = dataSever.GetSinceRacingStartTime();                                                              //时间不用转换
         request.stDriftEndGameData.stSTDriftCommonStat.dwEnergyInit            = (uint)(dataSever.DriftGameData._No2Init.Value * MultipleNum);
         request.stDriftEndGameData.stSTDriftCommonStat.dwEnergyEnd             = (uint)(dataSever.DriftGameData._No2End.Value * MultipleNum);
         request.stDriftEndGameData.stSTDriftCommonStat.dwAccelerationMax       = (uint)(dataSever.DriftGameData._AccelerationMax.Value * MultipleNum);
         request.stDriftEndGameData.stSTDriftCommonStat.dwNormalAccelerationMax = (uint)(dataSever.DriftGameData._NormalAccelerationMax.Value * MultipleNum);

         request.stDriftEndGameData.stSTDriftStatInfo.dwDriftAddNO2Value        = (uint)(dataSever.DriftGameData._DriftNo2AddMax.Value * MultipleNum);
         request.stDriftEndGameData.stSTDriftStatInfo.dwTotalDriftAddNO2Value  = (uint)(dataSever.DriftGameData._DriftNo2AddTotal.Value * MultipleNum);
         request.stDriftEndGameData.stSTDriftStatInfo.dwDriftTotalCount        = (uint)dataSever.DriftGameData._DriftCount.Value;
         request.stDriftEndGameData.stSTDriftStatInfo.dwDriftTimeMax           = (uint)(dataSever.DriftGameData._DriftTimeMax.Value * MultipleNum);
         request.stDriftEndGameData.stSTDriftStatInfo.dwDriftTimeMin           = (uint)(dataSever.DriftGameData._DriftTimeMin.Value * MultipleNum);
         request.stDriftEndGameData.stSTDriftStatInfo.dwDirftTotalTime         = (uint)(dataSever.DriftGameData._DriftTimeTotal.Value * MultipleNum);

		// Stored before sending, so DoRetry can resend the same request if this send fails.
		EndGameDriftForRetry = request;
        // send req 
        Network.Instance.SendCSMsg(ref msg, ResponseEndGameDrift);

        // The refill timers restart as the round ends. ForceCreate is true only around this Create
        // call and is reset right after it.
        ssHeartData.StartRefillTireTiming();
        ssEnergyData.StartRefillEnergyTiming();
        dwPhysicalPointDate.StartRefillPhysicalPointTiming();
        MenuLoading.ForceCreate = true;
        MenuLoading.Create(Localization.instance.Get("Settlement"));
        MenuLoading.ForceCreate = false;  
    }

	/// <summary>
	/// Level-specific config chosen by LoadDriftWorldScene from the racing track ID. It is null
	/// until a config entry is found, and ClearData sets it back to null.
	/// </summary>
	public static SSRes.DriftModeLevelSpecialsCfg m_DriftModeLevelCfg;
    /// <summary>
    /// PVE飙车比赛结束验证请求包-回调
    /// </summary>
    /// <param name="result"></param>
    /// <param name="msg"></param>
    private static void ResponseEndGameDrift(CSMsgResult result, CSMsg msg)
    {
        Logger.DebugLog("ResponseEndGameDrift"); 
        // Releases the settlement loading indicator before any branch, so it is closed on every
        // outcome.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.enRetNormal)
        {
            CSResDriftEndRound response = msg.stMsgPara.stCSResDriftEndRound;
            if (ssUtil.IsSuccessfulResponse(response.stResultInfo))
            {
                // The response is stored before entering the EndedMenu step so that step can read
                // it. Awards are added through ssMailData first.
                stCSResDriftEndRound = response;
                ssMailData.AddAwardsToMe(response.stAwards.bAwardNum, response.stAwards.astAwards);
                if(GamePub.GetInstance() != null)
                {
                    IInGameMgr module = GamePub.GetInstance().GetModule<IInGameMgr>();
                    if(module != null)
                    {
                        module.EnterStep(InGameStep.EndedMenu);
                    }
                }
			}
            else
            {
                // A server rejection cannot be retried; confirming the popup returns to the drift
                // world home.
                MenuPopUp.Create(MenuPopUp.eStyle.Done, DoReturn2DriftWorldHome, null, ssUtil.GetTipsString(response.stResultInfo));
            }
        }
        else
        {
            // A transport failure offers a retry with the stored request, or a logout on cancel.
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, DoRetry, DoLogout, Localization.instance.Get("RetryGameEnd"));
            Network.Instance.DefaultErrorHandler(false);
        }
    }

    /// <summary>
    /// If no request is stored, it rebuilds one from the current actors and statistics. Otherwise
    /// it builds a fresh message envelope, puts the stored request into it, and repeats the same
    /// timer and loading steps as RequestEndGameDrift.
    /// </summary>
    static void DoRetry()
    {
        Logger.DebugLog("DoRetry_RequestEndGameDrift"); 
		if(EndGameDriftForRetry==null)
		{
			RequestEndGameDrift();
		}
		else
		{
			CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_DRIFT_ENDROUND_REQ);
            msg.stMsgPara.stCSReqDriftEndRound = EndGameDriftForRetry;

            // send req 
            Network.Instance.SendCSMsg(ref msg, ResponseEndGameDrift);

			ssHeartData.StartRefillTireTiming();
			ssEnergyData.StartRefillEnergyTiming();
            dwPhysicalPointDate.StartRefillPhysicalPointTiming();
			MenuLoading.ForceCreate = true;
			MenuLoading.Create(Localization.instance.Get("Settlement"));
			MenuLoading.ForceCreate = false;  
		}
    }
    /// <summary>
    /// Turns fog off and unpauses the game before logging out.
    /// </summary>
    static void DoLogout()
    {
        RenderSettings.fog = false;
        ssGame.Instance.SetPause(false);
        ssPlayerInfo.Instance.Logout();
    }

    //加载飙车场景
    public static void LoadDriftWorldScene()
    {
        // Nothing happens while there is no round data. The level config table is read from a
        // per-language file, and the scene is loaded only after a config entry is found.
        if (DriftGameDataParam != null)
        {
            m_DriftModeLevelCfg = null;
            byte[] tmpData = Utility.ReadFile("Config/" + Localization.instance.currentLanguage, "DriftModeLevelSpecialsCfg.bytes");
            if (tmpData != null)
            {
                SSRes.DriftModeLevelSpecialsCfg[] tmpDriftModeLevelCfgTmpl = ResourceManager.GetTDRData<SSRes.DriftModeLevelSpecialsCfg>(tmpData);
                if (tmpDriftModeLevelCfgTmpl != null)
                {
                    int m_RacingTrackID = 0;
                    Logger.DebugLog("dwRacingTrackID=" + DriftGameDataParam.dwRacingTrackID);
                    // An out-of-range track ID falls back to entry 0. For example, track 7 with 5
                    // entries uses entry 0, while track 3 uses entry 3.
                    if (DriftGameDataParam.dwRacingTrackID < tmpDriftModeLevelCfgTmpl.Length)
                    {
                        m_RacingTrackID = (int)DriftGameDataParam.dwRacingTrackID;
                    }
                    m_DriftModeLevelCfg = tmpDriftModeLevelCfgTmpl[m_RacingTrackID];
					if(m_DriftModeLevelCfg!=null)
                    {
                        // Starts the drift scene load. OnGameSceneCustomLoadingDriftMode runs as a
                        // coroutine during the load, and OnGameSceneLoadingCompleteDrift runs when
                        // it finishes.
                        ssSceneLoader.LoadSpecialGameScene(ESceneType.ST_DriftWorld, dwNetWorkManager.OnGameSceneLoadingCompleteDrift, OnGameSceneCustomLoadingDriftMode);
                    }
                    else
                    {
                        ssLogger.LogError("m_DriftModeLevelCfg == null >> Can not Find dwRacingTrackID = " + DriftGameDataParam.dwRacingTrackID);
                    }
                }
            }
			else
			{
				Logger.DebugLog("can't find LocalConfig/DriftModeLevelSpecialsCfg file.");
			}
        }
    }


    /// <summary>
    /// Clears ssGameData.m_IsStartGame, which is a different flag from this class's guard, and
    /// restores normal time scale once the scene is ready.
    /// </summary>
    private static void OnGameSceneLoadingCompleteDrift(){
        Logger.DebugLog("OnGameSceneLoadingCompleteDrift");
		ssGameData.m_IsStartGame = false;
		ssUtil.SetGameTimeScale(1.0f);
    }

	/// <summary>
	/// Loads the drift sound list synchronously, prepares the play-once sound tracking, and starts
	/// the drift background music, then yields once.
	/// </summary>
	private static IEnumerator OnGameSceneCustomLoadingDriftMode(){		
		Logger.DebugLog("OnGameSceneCustomLoadingDriftMode");
        ssAudioManager.Instance.LoadSoundEffectSync("LocalConfig/EffectSoundListDrift");
        ssAudioManager.Instance.InitPlayOnlyOnceSoundType();
		ssAudioManager.PlayBGM(BGStatus.BGS_GAME_DriftWorld_Begin, true);
		yield return null;
	}

}
