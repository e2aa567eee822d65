using UnityEngine;

/// <summary>
/// One drift car's N2O tank. The tank fills from pickups, overtakes, drifts and, while idle, by
/// itself at AutoCollectSpeed. N2O starts once the tank holds MinActiveValue and burns at its cost
/// speed with its acceleration until empty or stopped. While it burns, a second press turns it into
/// super N2O, or perfect N2O when pressed between SuperNo2DeltaMinTime and SuperNo2DeltaMaxTime
/// after the start (the tank amounts of that window are MinSuperN2o..MaxSuperN2o). The host car's
/// use is recorded in the race statistics.
/// </summary>
public class N2oUnit : IN2oUnit
{
    private readonly IVehicle mVehicle;
    private readonly N2oMgr mMgr;
    private VehicleNo2Param mParam;
    private N2oInfo mInfo;
    private float mActiveTime;
    private float mActiveStartN2o;
    private IVehicleEffect mEffect;

    public N2oUnit(N2oMgr mgr, IVehicle vehicle)
    {
        mMgr = mgr;
        mVehicle = vehicle;
    }

    public void Init()
    {
        GameObject root = mVehicle.GetRootGO();
        mParam = root.GetComponent<VehicleNo2Param>();
        // An existing component is used as it stands; an added one is filled from the car data, or
        // keeps its defaults when there is no data.
        if (mParam == null)
        {
            mParam = root.AddComponent<VehicleNo2Param>();
            SSRes.DrifRaceCarParams data = mVehicle.GetDataRes();
            if (data != null)
            {
                mParam.MaxNo2 = data.fMaxN2o;
                mParam.MinActiveValue = data.fMinActiveValue;
                mParam.AutoCollectSpeed = data.fAutoCollectNo2Speed;
                mParam.DriftCoef = data.fDriftCoef;
                mParam.DriftCompensateNo2 = data.fDriftCompensateNo2;
                mParam.No2AccValue = data.fNo2AccValue;
                mParam.No2CostSpeed = data.fNo2CostSpeed;
                mParam.SuperNo2AccValue = data.fSuperNo2AccValue;
                mParam.SuperCostSpeed = data.fSuperNo2CostSpeed;
                mParam.PerfectNo2AccValue = data.fPerfectNo2AccValue;
                mParam.PerfectNo2CostSpeed = data.fPerfectNo2CostSpeed;
                mParam.SuperNo2DeltaMinTime = data.fSuperNo2DeltaMinTime;
                mParam.SuperNo2DeltaMaxTime = data.fSuperNo2DeltaMaxTime;
            }
        }
        // A fresh struct, so HasSmallBoost starts false.
        mInfo = new N2oInfo();
        mInfo.statu = N2oStatu.DeActive;
        mInfo.MaxN2o = mParam.MaxNo2;
        mInfo.CurN2o = 0f;
        // InitN2o is never copied from the car data; it is the component's own value. AddN2o
        // ignores zero or less and caps the amount at MaxN2o.
        AddN2o(mParam.InitN2o, N2oAddType.InitGet);
        DataStatistics.DriftGameData stats = HostStats;
        if (stats != null)
        {
            // Recorded after the cap, so it is the amount actually held.
            stats._No2Init.Value = mInfo.CurN2o;
        }
    }

    public void Release()
    {
        // The tank amount is kept; only a running burn and its effect end.
        StopN2o();
    }

    public void Update(float deltatime)
    {
        if (mInfo.statu == N2oStatu.DeActive)
        {
            // The tank refills by itself only while idle, never during a burn.
            if (mParam.AutoCollectSpeed > 0f)
            {
                AddN2o(mParam.AutoCollectSpeed * deltatime, N2oAddType.AutoCollect);
            }
            return;
        }
        mActiveTime += deltatime;
        // The tank is floored at zero, so an overshooting frame ends at 0 and stops. For example,
        // 10 left at a cost of 30/s over 0.5 s gives 0, and the burn stops.
        mInfo.CurN2o = Mathf.Max(0f, mInfo.CurN2o - CurrentCostSpeed * deltatime);
        if (mInfo.CurN2o <= 0f)
        {
            StopN2o();
        }
    }

    public void AddN2o(float fNo2, N2oAddType addType)
    {
        if (fNo2 <= 0f)
        {
            return;
        }
        float before = mInfo.CurN2o;
        // Stats count only what fit. For example, 90 held of 100 plus 25 records 10.
        mInfo.CurN2o = Mathf.Min(mInfo.MaxN2o, mInfo.CurN2o + fNo2);
        DataStatistics.DriftGameData stats = HostStats;
        if (stats == null)
        {
            return;
        }
        float added = mInfo.CurN2o - before;
        switch (addType)
        {
            // InitGet and AutoCollect change the tank but add nothing to the stats.
            case N2oAddType.N2oItem:
                stats._GetNo2.Value += 1;
                stats._ItemNo2AddMax.Value = Mathf.Max(stats._ItemNo2AddMax.Value, added);
                stats._TotalNO2BottleValue.Value += added;
                break;
            case N2oAddType.ChaseCollect:
                stats._OvertakCount.Value += 1;
                stats._OverTakeNo2AddMax.Value = Mathf.Max(stats._OverTakeNo2AddMax.Value, added);
                stats._OverTakeNo2AddTotal.Value += added;
                break;
            case N2oAddType.Drift:
                stats._DriftNo2AddMax.Value = Mathf.Max(stats._DriftNo2AddMax.Value, added);
                stats._DriftNo2AddTotal.Value += added;
                break;
        }
    }

    public void LoseN2o(float fNo2)
    {
        if (fNo2 > 0f)
        {
            // Losing N2O does not stop a burn here; the next Update stops it once the tank is at
            // 0.
            mInfo.CurN2o = Mathf.Max(0f, mInfo.CurN2o - fNo2);
        }
    }

    public void ActiveN2o()
    {
        // The second test means a MinActiveValue of 0 still needs some N2O in the tank.
        if (mInfo.statu != N2oStatu.DeActive || mInfo.CurN2o < mParam.MinActiveValue || mInfo.CurN2o <= 0f)
        {
            return;
        }
        mInfo.statu = N2oStatu.ActiveN2o;
        mActiveTime = 0f;
        mActiveStartN2o = mInfo.CurN2o;
        // These are the tank amounts at the end and start of the perfect window at normal cost.
        // For example, 80 held, cost 20/s and a window of 0.5..1.5 s give 50..70.
        mInfo.MinSuperN2o = Mathf.Max(0f, mInfo.CurN2o - mParam.No2CostSpeed * mParam.SuperNo2DeltaMaxTime);
        mInfo.MaxSuperN2o = Mathf.Max(0f, mInfo.CurN2o - mParam.No2CostSpeed * mParam.SuperNo2DeltaMinTime);
        StartEffect(NssVehicleEffectType.No2Accelerate, mParam.No2AccValue);
        DataStatistics.DriftGameData stats = HostStats;
        if (stats != null)
        {
            stats._NormalNo2UseCount.Value += 1;
        }
    }

    public void ActiveSuperN2o()
    {
        // Only plain N2O can be upgraded; a super or perfect burn cannot be pressed again.
        if (mInfo.statu != N2oStatu.ActiveN2o)
        {
            return;
        }
        // The window is inclusive at both ends and counts burn time summed by Update.
        bool perfect = mActiveTime >= mParam.SuperNo2DeltaMinTime && mActiveTime <= mParam.SuperNo2DeltaMaxTime;
        // The state is set first, so StartEffect sizes the new effect with the super or perfect
        // cost speed.
        mInfo.statu = perfect ? N2oStatu.ActivePerfectN2o : N2oStatu.ActiveSuperN2o;
        StartEffect(perfect ? NssVehicleEffectType.No2Perfect : NssVehicleEffectType.No2Super,
                    perfect ? mParam.PerfectNo2AccValue : mParam.SuperNo2AccValue);
        DataStatistics.DriftGameData stats = HostStats;
        if (stats != null)
        {
            if (perfect)
            {
                stats._PerfectNo2UseCount.Value += 1;
            }
            else
            {
                stats._SuperNo2UseCount.Value += 1;
            }
        }
    }

    /// <summary>
    /// Uses the pending small boost (HasSmallBoost) with the manager's small boost acceleration
    /// and time.
    /// </summary>
    public void ActiveSmallBoost()
    {
        if (!mInfo.HasSmallBoost)
        {
            return;
        }
        // The boost is cleared before the effect manager is asked, so it is used up even when
        // there is no effect manager.
        mInfo.HasSmallBoost = false;
        IVehicleEffectMgr effectMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
        if (effectMgr != null)
        {
            effectMgr.AddVehicleEffect(NssVehicleEffectType.BoostSmall, mVehicle, mMgr.SmallBoostAcceleration, mMgr.SmallBoostTime);
        }
        DataStatistics.DriftGameData stats = HostStats;
        if (stats != null)
        {
            stats._SmallRushCount.Value += 1;
        }
    }

    public void StopN2o()
    {
        if (mInfo.statu == N2oStatu.DeActive)
        {
            return;
        }
        // The state changes before recording, so a repeated call returns early and nothing is
        // counted twice.
        mInfo.statu = N2oStatu.DeActive;
        StopEffect();
        DataStatistics.DriftGameData stats = HostStats;
        if (stats != null)
        {
            float cost = mActiveStartN2o - mInfo.CurN2o;
            // The first recorded cost sets the minimum outright; later ones can only lower it.
            stats._No2CostMin.Value = stats._No2CostCount.Value == 0 ? cost : Mathf.Min(stats._No2CostMin.Value, cost);
            stats._No2CostMax.Value = Mathf.Max(stats._No2CostMax.Value, cost);
            stats._No2CostTotal.Value += cost;
            stats._No2CostCount.Value += 1;
            // No2End holds the amount left at the latest stop.
            stats._No2End.Value = mInfo.CurN2o;
        }
    }

    public N2oStatu GetCurStatu()
    {
        return mInfo.statu;
    }

    public N2oInfo GetN2oInfo()
    {
        // Returns a copy; changing it does not change the tank.
        return mInfo;
    }

    public VehicleNo2Param GetNo2Param()
    {
        // The same component the tank reads, so changes to it take effect on the tank.
        return mParam;
    }

    public IVehicle Vehicle
    {
        get { return mVehicle; }
    }

    float CurrentCostSpeed
    {
        get
        {
            switch (mInfo.statu)
            {
                case N2oStatu.ActiveSuperN2o: return mParam.SuperCostSpeed;
                case N2oStatu.ActivePerfectN2o: return mParam.PerfectNo2CostSpeed;
                default: return mParam.No2CostSpeed;
            }
        }
    }

    /// <summary>
    /// The effect lasts as long as the tank does at the new cost speed; StopN2o ends it earlier.
    /// </summary>
    void StartEffect(NssVehicleEffectType type, float acceleration)
    {
        // One effect per tank: the old effect is removed first.
        StopEffect();
        IVehicleEffectMgr effectMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
        float cost = CurrentCostSpeed;
        // With zero cost speed no effect is added. Otherwise it lasts tank over cost; for example,
        // 60 held at 30/s lasts 2 s.
        if (effectMgr != null && cost > 0f)
        {
            mEffect = effectMgr.AddVehicleEffect(type, mVehicle, acceleration, mInfo.CurN2o / cost);
        }
    }

    void StopEffect()
    {
        IVehicleEffectMgr effectMgr = GamePub.GetInstance().GetModule<IVehicleEffectMgr>();
        if (mEffect != null && effectMgr != null)
        {
            effectMgr.RemoveVehicleEffect(mVehicle, mEffect);
        }
        mEffect = null;
    }

    DataStatistics.DriftGameData HostStats
    {
        get
        {
            IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
            IDataStatisticsMgr dataMgr = GamePub.GetInstance().GetModule<IDataStatisticsMgr>();
            // Only the host car is recorded; for other cars this returns null and recording is
            // skipped.
            if (vehicleMgr == null || dataMgr == null || !vehicleMgr.IsHost(mVehicle))
            {
                return null;
            }
            return dataMgr.DriftGameData;
        }
    }
}
