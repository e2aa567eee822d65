/*
 * Actor wraps one race participant: a vehicle plus the behaviour that drives it. Init gets manager
 * modules from the game hub, maps the behaviour-tree type to an actor type, builds the vehicle
 * from server car data, and creates the behaviour. Update runs each frame. It brakes fully once
 * the game state is End, records the start-line distance the first time the vehicle is on lap 1,
 * then passes the shared parameter block to the behaviour and returns that behaviour's result.
 * GetRemainDistance combines that recorded distance with lap and curve counters.
 * GetVehicleDriBaseParam copies the car's tuning into a reused protocol message, scaled to
 * unsigned integers.
 */
using UnityEngine;

public class Actor : IActor
{
    /// <summary>
    /// Stored by Init and only read back through GetNpcNpcDiffcultCfgID; nothing else here uses it.
    /// </summary>
    private uint m_NpcDiffcultCfgID;
    private IGamePub mGamePub;

    private IVehicle mVehicle            = null;
    private IGameBehaviourMgr mGameBhvMgr   = null;
    private IVehicleMgr mVehicleMgr      = null;
    private IInGameMgr mInGameMgr        = null;
    private IDataStatisticsMgr mDataStatisticsMgr = null;
    private IGameBehaviour mPlayerBeh    = null;
    /// <summary>
    /// Init seeds this from the actor manager's current state, and SetGameState changes it later;
    /// Update checks it for End.
    /// </summary>
    private ActorGameState mGameState;
    /// <summary>
    /// Only written and read through the setter and getter; no logic in this class depends on it.
    /// </summary>
    private ActorLifeState mLifeState;
    /// <summary>
    /// Written only by SetNpcBornZoneID, so it stays 0 until that setter runs.
    /// </summary>
    private int mZoneID;
    
    /// <summary>
    /// One parameter block is reused for every Update call. Init fills in the hub, the vehicle and
    /// a drift controller, and Update sets the actor reference just before each behaviour update.
    /// </summary>
    private GameBehaviourParams mBehParam = new GameBehaviourParams();
    /// <summary>
    /// The default stays in place when Init receives a type that matches none of its four branches.
    /// </summary>
    private ActorType           mActorType = ActorType.ActorTypeBGNPC;
    /// <summary>
    /// A single instance is overwritten and returned on every GetVehicleDriBaseParam call. Callers
    /// that kept an earlier result see the new values. Fields skipped in a call keep their previous
    /// or default contents.
    /// </summary>
    private Protocol.DriCarBaseParam mDriCarBaseParam = new Protocol.DriCarBaseParam();

    public Actor()
    {
    }

    public void Release()
    {
        // Both objects are created in Init, so calling Release before Init dereferences null.
        mPlayerBeh.Release();
        mVehicle.Release();
    }

    public void Init(IGamePub gamepub, int iVehicleID, BTType type, uint npcDiffcultCfgID, Protocol.DriCarBaseParam SeverCarData)
    {
        mGamePub = gamepub;
        IActorMgr actormgr = mGamePub.GetModule<IActorMgr>();

        // A new actor starts in whatever state the actor manager currently reports, so an actor
        // created mid-race joins in the current phase.
        ActorGameState curGameState = actormgr.GetCurrentGameState();
        SetGameState(curGameState);

        m_NpcDiffcultCfgID = npcDiffcultCfgID;

        mVehicleMgr   = mGamePub.GetModule<IVehicleMgr>();
        mGameBhvMgr   = mGamePub.GetModule<IGameBehaviourMgr>();
        mInGameMgr    = mGamePub.GetModule<IInGameMgr>();
        mDataStatisticsMgr = mGamePub.GetModule<IDataStatisticsMgr>();

        if(type == BTType.Player)
        {
            mActorType = ActorType.ActorTypePlayer;
        }
        else if(type == BTType.GeneralNPCAI)
        {
            mActorType = ActorType.ActorTypeBGNPC;
        }
        else if(type == BTType.BossNPCAI)
        {
            mActorType = ActorType.ActorTypeBossNPC;
        }
        else if(type == BTType.LargeNPCAI)
        {
            mActorType = ActorType.ActorTypeLargeNPC;
        }

        // The actor type must already be mapped here, because it is passed into vehicle creation.
        mVehicle = mVehicleMgr.CreateVehicleFromParams(iVehicleID, SeverCarData, mActorType);

        if(type == BTType.Player)
        {
            // Only the player's model gets this collider component; NPC vehicles are created
            // without it.
            mVehicle.GetModelGO().AddComponent<NssVehicleCollider>();
        }

        mPlayerBeh = mGameBhvMgr.CreateVehicleBehaviour(mVehicle, type);
        mBehParam.mGamePub = mGamePub;
        mBehParam.mVehicle = mVehicle;
        // Each actor gets its own drift controller bound to its own vehicle.
        mBehParam.mDriftCtrl = new CarDriftCtrl(mVehicle);

        if(type == BTType.Player)
        {
            // Sound and suspension are switched on only for the player; NPC vehicles keep whatever
            // the ECU had after creation.
            mVehicle.ECU.ToggleSound(true);
            mVehicle.ECU.ToggleSuspension(true);
        }
    }

    public uint GetNpcNpcDiffcultCfgID()
    {
        return m_NpcDiffcultCfgID;
    }

    public IVehicle GetVehicle()
    {
        return mVehicle;
    }

    public bool Update(float deltaTime)
    {
        // Once the state is End, full braking is applied every frame, but the behaviour still runs
        // below.
        if (mGameState == ActorGameState.End && mVehicle != null)
        {
            //强制刹车
            mVehicle.MotionCtrl.Brake(1.0f);
        }

        //计算起点线的长度
        if(mDataStatisticsMgr != null)
        {
            float StartLineLength = mDataStatisticsMgr.GetStartLineLength();

            // A value below this tiny threshold counts as not yet recorded. Once a larger distance
            // is stored, later frames skip the whole block.
            if(StartLineLength < 1e-05f)
            {
                int currentLapIdx = mVehicle.ECU.GetCurRoundCount();

                float currentDis = mVehicle.ACC.GetRoadPosition().fDistance;

                // The distance is recorded only while the round count is exactly 1. For example,
                // if the first such frame reads 12.5, then 12.5 becomes the start-line length.
                if (StartLineLength < 1e-05f && currentLapIdx == 1)
                {
                    mDataStatisticsMgr.SetStartLineLength(currentDis);
                }
            }
        }

        // Set every frame so the behaviour can reach this actor through the shared block.
        mBehParam.mActor = this;
        return mPlayerBeh.Update(mBehParam, deltaTime);
    }
    
    public ActorGameState GetGameState()
    {
        return mGameState;
    }
    
    public void SetGameState(ActorGameState state)
    {
        mGameState = state;
    }

    public void SetLifeState(ActorLifeState s)
    {
        mLifeState = s;
    }

    public ActorLifeState GetLifeState()
    {
        return mLifeState;
    }

    public ActorType GetActorType()
    {
        return mActorType;
    }

    public int GetNpcBornZoneID()
    {
        return mZoneID;
    }

    public void SetNpcBornZoneID(int zoneID)
    {
        mZoneID = zoneID;
    }

	/// <summary>
	/// The estimate uses the total lap count, the current round, the auto-navigation turn count,
	/// the road distance and the curve length, together with the recorded start-line distance.
	/// </summary>
	public float GetRemainDistance()
	{
		int currentLalNum = mVehicle.ECU.GetCurRoundCount();
		int TotalLalNum = mDataStatisticsMgr.GetTotalRoundNum();
        int currentCurveIndex = mVehicle.ACC.GetCurrentAutoNaviTurnsNum();
		float CurrentDis = mVehicle.ACC.GetRoadPosition().fDistance;
        float curvelength = mVehicle.ACC.GetCurrentAutoNaviCurve().CurveLength;
		// Remain stays 0 when the vehicle has passed the start but the turn count is more than one
		// behind the round count, because no branch below assigns it.
		float remain = 0;
        // Example with 3 laps and a curve length of 1000: before the start line the result is the
        // full 3 × 1000 = 3000.
        if (currentLalNum == 0)
        {
            //还没过起点
            remain = TotalLalNum * curvelength;
        }
        else
        {
            //过了起点
            float startLineDis = mDataStatisticsMgr.GetStartLineLength();
            // Example with a start-line distance of 50, round 2, turn count 1 and distance 300:
            // 3000 − 1000 − (300 − 50) = 1750. With turn count 2 and distance 100, the next branch
            // gives 3000 − 1000 − (1000 − 50 + 100) = 950.
            if(currentCurveIndex == currentLalNum-1)
            {
                //上一圈没有过终点线，可能开着倒车
                remain = TotalLalNum * curvelength - (currentLalNum - 1) * curvelength - (CurrentDis - startLineDis);    
            }
            else if(currentCurveIndex >= currentLalNum)
            {
                //这一圈没过终点线
                remain = TotalLalNum * curvelength - (currentLalNum-1) * curvelength - (curvelength - startLineDis + CurrentDis);
            }
       }
       // Clamping keeps the result between 0 and the full race length, for example 0 to 3000 in
       // the examples above.
       remain = Mathf.Clamp(remain, 0, TotalLalNum * curvelength);
       return remain;
	}

    public Protocol.DriCarBaseParam GetVehicleDriBaseParam()
    {
        if(mVehicle != null)
        {
            // Every float is multiplied by 1000 and then truncated by the uint cast. For example,
            // 2.3456 becomes 2345, so only three decimal places survive.
            int NumberZoomFactor = 1000;
            // The cast requires the vehicle to be an NssRaceCar; any other implementation throws
            // InvalidCastException here.
            NssRaceCarParams race_car_params = ((NssRaceCar)mVehicle).GetRaceCarParams();

            mDriCarBaseParam.dwDriftCarID = (uint)mVehicle.GetDataRes().iIndex;
            mDriCarBaseParam.dwEnginePowerLevel = (uint)(race_car_params.EnginePowerLevel * NumberZoomFactor);
            mDriCarBaseParam.dwForwardTopSpeedLevel = (uint)(race_car_params.ForwardTopSpeedLevel * NumberZoomFactor);
            mDriCarBaseParam.dwOffsetAccelerationLevel = (uint)(race_car_params.OffsetAccelerationLevel * NumberZoomFactor);
            mDriCarBaseParam.dwOffsetMaxSpeedLevel = (uint)(race_car_params.OffsetMaxSpeedLevel * NumberZoomFactor);
            mDriCarBaseParam.dwWheelSideGripLevel = (uint)(race_car_params.WheelSideGripLevel * NumberZoomFactor);
            mDriCarBaseParam.dwDriftOffsetAccelerationLevel = (uint)(race_car_params.DriftOffsetAccelerationLevel * NumberZoomFactor);
            mDriCarBaseParam.dwForwardTopSpeed = (uint)(race_car_params.ForwardTopSpeed * NumberZoomFactor);
            mDriCarBaseParam.dwBrakePowerValue = (uint)(race_car_params.BrakePowerValue * NumberZoomFactor);
            mDriCarBaseParam.dwOffsetMaxSpeedCoef = (uint)(race_car_params.OffsetMaxSpeedCoef * NumberZoomFactor);
            mDriCarBaseParam.dwOffsetDampTimeForward = (uint)(race_car_params.OffsetDampTimeForward * NumberZoomFactor);
            mDriCarBaseParam.dwOffsetDampTimeTurn = (uint)(race_car_params.OffsetDampTimeTurn * NumberZoomFactor);
            mDriCarBaseParam.dwOffCenterAccCoef = (uint)(race_car_params.OffCenterAccCoef * NumberZoomFactor);
            mDriCarBaseParam.dwWheelFriction = (uint)(race_car_params.WheelFriction * NumberZoomFactor);
            mDriCarBaseParam.dwWheelSideGrip = (uint)(race_car_params.WheelSideGrip * NumberZoomFactor);
            mDriCarBaseParam.dwDriftStartSpeed = (uint)(race_car_params.DriftStartSpeed * NumberZoomFactor);
            mDriCarBaseParam.dwDriftMaxSpeedCoef = (uint)(race_car_params.DriftMaxSpeedCoef * NumberZoomFactor);
            mDriCarBaseParam.dwDriftSpeedDumpThreshold = (uint)(race_car_params.DriftSpeedDumpThreshold * NumberZoomFactor);
            mDriCarBaseParam.dwDriftBrakeTime = (uint)(race_car_params.DriftBrakeTime * NumberZoomFactor);
            mDriCarBaseParam.dwDriftBrakeDeceleration = (uint)(race_car_params.DriftBrakeDeceleration * NumberZoomFactor);
            mDriCarBaseParam.dwDriftLeaveTime = (uint)(race_car_params.DriftLeaveTime * NumberZoomFactor);
            mDriCarBaseParam.dwDriftLeaveAngle = (uint)(race_car_params.DriftLeaveAngle * NumberZoomFactor);
            mDriCarBaseParam.dwDriftOppSteerDuration = (uint)(race_car_params.DriftOppSteerDuration * NumberZoomFactor);
            mDriCarBaseParam.dwDriftTurnDuration = (uint)(race_car_params.DriftTurnDuration * NumberZoomFactor);
            mDriCarBaseParam.dwDriftOppTurnDuration = (uint)(race_car_params.DriftOppTurnDuration * NumberZoomFactor);

            NssRaceCarChaseParams race_params = null;
            VehicleNo2Param vehicle_no2_param = null;
            NssRaceCarCollisionParams race_car_collision_params = null;
            GameObject vehicle_go = mVehicle.GetRootGO();

            // The side checker is looked up as a child by name. Its BoxCollider size supplies the
            // side-detector box, and its chase component supplies the good, great and perfect
            // thresholds.
            Transform trans = vehicle_go.transform.FindChild("SideChecker");
            BoxCollider sider_collider = null;

            if (trans != null)
            {
                race_params = trans.gameObject.GetComponent<NssRaceCarChaseParams>();
                sider_collider = trans.gameObject.GetComponent<BoxCollider>();

                if (sider_collider != null)
                {
                    mDriCarBaseParam.dwSideChaseDetectorZ = (uint)(sider_collider.size.z * NumberZoomFactor);
                    mDriCarBaseParam.dwSideChaseDetectorX = (uint)(sider_collider.size.x * NumberZoomFactor);
                    mDriCarBaseParam.dwSideChaseDetectorY = (uint)(sider_collider.size.y * NumberZoomFactor);
                }
            }

            // This stays null when the child or its chase component is missing, and the chase
            // fields then keep their earlier values.
            if (race_params != null)
            {
                mDriCarBaseParam.dwGoodLength = (uint)(race_params.GoodLength * NumberZoomFactor);
                mDriCarBaseParam.dwGreatLength = (uint)(race_params.GreatLength * NumberZoomFactor);
                mDriCarBaseParam.dwPerfectLength = (uint)(race_params.PerfectLength * NumberZoomFactor);
                mDriCarBaseParam.dwSideGoodAccValue = (uint)(race_params.SideGoodAccValue * NumberZoomFactor);
                mDriCarBaseParam.dwSideGoodAccTime = (uint)(race_params.SideGoodAccTime * NumberZoomFactor);
                mDriCarBaseParam.dwSideGoodN2oValue = (uint)(race_params.SideGoodN2oValue * NumberZoomFactor);
                mDriCarBaseParam.dwSideGreatAccValue = (uint)(race_params.SideGreatAccValue * NumberZoomFactor);
                mDriCarBaseParam.dwSideGreatAccTime = (uint)(race_params.SideGreatAccTime * NumberZoomFactor);
                mDriCarBaseParam.dwSideGreatN2oValue = (uint)(race_params.SideGreatN2oValue * NumberZoomFactor);
                mDriCarBaseParam.dwSidePerfectAccValue = (uint)(race_params.SidePerfectAccValue * NumberZoomFactor);
                mDriCarBaseParam.dwSidePerfectAccTime = (uint)(race_params.SidePerfectAccTime * NumberZoomFactor);
                mDriCarBaseParam.dwSidePerfectN2oValue = (uint)(race_params.SidePerfectN2oValue * NumberZoomFactor);
            }

            // Unlike the side checker, this component is read from the root without a null check,
            // so the root must carry it.
            vehicle_no2_param = vehicle_go.GetComponent<VehicleNo2Param>();
            mDriCarBaseParam.dwMaxN2o = (uint)(vehicle_no2_param.MaxNo2 * NumberZoomFactor);
            mDriCarBaseParam.dwMinActiveValue = (uint)(vehicle_no2_param.MinActiveValue * NumberZoomFactor);
            mDriCarBaseParam.dwSuperNo2DeltaMinTime = (uint)(vehicle_no2_param.SuperNo2DeltaMinTime * NumberZoomFactor);
            mDriCarBaseParam.dwSuperNo2DeltaMaxTime = (uint)(vehicle_no2_param.SuperNo2DeltaMaxTime * NumberZoomFactor);
            mDriCarBaseParam.dwNo2AccValue = (uint)(vehicle_no2_param.No2AccValue * NumberZoomFactor);
            mDriCarBaseParam.dwSuperNo2AccValue = (uint)(vehicle_no2_param.SuperNo2AccValue * NumberZoomFactor);
            mDriCarBaseParam.dwPerfectNo2AccValue = (uint)(vehicle_no2_param.PerfectNo2AccValue * NumberZoomFactor);
            mDriCarBaseParam.dwNo2CostSpeed = (uint)(vehicle_no2_param.No2CostSpeed * NumberZoomFactor);
            mDriCarBaseParam.dwSuperNo2CostSpeed = (uint)(vehicle_no2_param.SuperCostSpeed * NumberZoomFactor);
            mDriCarBaseParam.dwPerfectNo2CostSpeed = (uint)(vehicle_no2_param.PerfectNo2CostSpeed * NumberZoomFactor);
            mDriCarBaseParam.dwDriftCoef = (uint)(vehicle_no2_param.DriftCoef * NumberZoomFactor);
            mDriCarBaseParam.dwDriftCompensateNo2 = (uint)(vehicle_no2_param.DriftCompensateNo2 * NumberZoomFactor);
            mDriCarBaseParam.dwAutoCollectNo2Speed = (uint)(vehicle_no2_param.AutoCollectSpeed * NumberZoomFactor);

            // The collision component is also required on the root; its car mass is what fills the
            // collision coefficient.
            race_car_collision_params = vehicle_go.GetComponent<NssRaceCarCollisionParams>();
            mDriCarBaseParam.dwCollisionCoef = (uint)(race_car_collision_params.CarMass * NumberZoomFactor);
            // Logs the scaled coefficient on every call.
            ssLogger.Log("mDriCarBaseParam.dwCollisionCoef=" + mDriCarBaseParam.dwCollisionCoef);

            // These three fields reuse the drive and nitro components read above.
            mDriCarBaseParam.dwAccAditionTopSpeed = (uint)(race_car_params.AccAditionTopSpeed * NumberZoomFactor);
            mDriCarBaseParam.dwSmallBoostAditionTopSpeed = (uint)(race_car_params.SmallBoostAditionTopSpeed * NumberZoomFactor);
            mDriCarBaseParam.dwInitN2oValue = (uint)(vehicle_no2_param.InitN2o * NumberZoomFactor);
        }

        // When there is no vehicle, the same object is returned untouched, holding defaults or the
        // previous snapshot.
        return mDriCarBaseParam;
    }
}
