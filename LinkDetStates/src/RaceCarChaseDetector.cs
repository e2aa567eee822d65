using UnityEngine;

/// <summary>
/// Chase detector of one drift car. The car chases the nearest car ahead of it within the good
/// length and the side detector's width; the closest gap reached decides the grade (perfect, great,
/// good). Passing the chased car completes the chase: the car collects the grade's N2O and gets the
/// grade's extra acceleration for its time. Colliding with the chased car cancels the chase.
/// </summary>
public class RaceCarChaseDetector : IRaceCarChaseDetector
{
    private enum ChaseGrade
    {
        None,
        Good,
        Great,
        Perfect,
    }

    private IVehicle mCar;
    private readonly SSRes.DrifRaceCarParams mParams;

    private IVehicle mChased;
    /// <summary>
    /// Smallest forward gap during the current chase; float.MaxValue means no chase and grades as
    /// None.
    /// </summary>
    private float mClosestGap;
    private float mAccLeftTime;
    private readonly ChaseUIShowInfo mShowInfo = new ChaseUIShowInfo();

    public RaceCarChaseDetector(IVehicle car, SSRes.DrifRaceCarParams param)
    {
        mParams = param;
        Init(car);
    }

    public void Init(IVehicle racecar)
    {
        mCar = racecar;
        mChased = null;
        // MaxValue so the first measured gap always replaces it.
        mClosestGap = float.MaxValue;
        mAccLeftTime = 0f;
    }

    public void Release()
    {
        // Clears the extra acceleration only while a reward is running, so a released detector
        // does not leave the car boosted.
        if (mAccLeftTime > 0f && mCar != null)
        {
            mCar.MotionCtrl.SetExtraAcceleration(0f);
        }
        mAccLeftTime = 0f;
        mChased = null;
        mCar = null;
    }

    public IVehicle GetMyCar()
    {
        return mCar;
    }

    /// <summary>The chase hint for the HUD while a chase runs; null otherwise.</summary>
    public ChaseUIShowInfo GetChaseUIShowInfo()
    {
        return mChased != null ? mShowInfo : null;
    }

    /// <summary>The car hit collisionObject: a chase of that car is cancelled.</summary>
    public void ResetDetector(GameObject collisionObject)
    {
        if (mChased == null || collisionObject == null)
        {
            return;
        }
        GameObject chasedRoot = mChased.GetRootGO();
        for (Transform t = collisionObject.transform; t != null; t = t.parent)
        {
            // The collider may sit on a child of the chased car, so the hit object's parents are
            // walked up to its root or model.
            if (t.gameObject == chasedRoot || t.gameObject == mChased.GetModelGO())
            {
                mChased = null;
                mClosestGap = float.MaxValue;
                return;
            }
        }
    }

    public void UpdateCollisionDetect(float deltaTime)
    {
        if (mCar == null || mParams == null)
        {
            return;
        }
        // The reward timer runs down even while a new chase runs; when it ends the extra
        // acceleration goes back to zero.
        if (mAccLeftTime > 0f)
        {
            mAccLeftTime -= deltaTime;
            if (mAccLeftTime <= 0f)
            {
                mCar.MotionCtrl.SetExtraAcceleration(0f);
            }
        }

        Vector3 pos = mCar.ECU.ReadVehiclePosition();
        Vector3 forward = mCar.ECU.ReadVehicleForwardDir();
        Vector3 right = mCar.ECU.ReadVehicleRightDir();

        // While a chase runs no other car is searched; the frame only updates that one chase.
        if (mChased != null)
        {
            Vector3 delta = mChased.ECU.ReadVehiclePosition() - pos;
            // Distance ahead along this car's forward direction; zero or less means the chased car
            // is level or behind, so it was passed.
            float gap = Vector3.Dot(delta, forward);
            if (gap <= 0f)
            {
                // The grade uses the closest gap reached, not the gap at passing: with perfect
                // length 2 and great 5, closing to 1.5 then passing grades Perfect.
                Reward(GradeOf(mClosestGap));
                mChased = null;
                mClosestGap = float.MaxValue;
            }
            else if (gap > mParams.fGoodLength || Mathf.Abs(Vector3.Dot(delta, right)) > mParams.fSideChaseDetectorX * 0.5f)
            {
                // Falling beyond the good length or outside half the detector width drops the
                // chase with no reward.
                mChased = null;
                mClosestGap = float.MaxValue;
            }
            else
            {
                mClosestGap = Mathf.Min(mClosestGap, gap);
            }
            return;
        }

        IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
        if (vehicleMgr == null)
        {
            return;
        }
        float bestGap = float.MaxValue;
        for (int i = 0; i < vehicleMgr.GetVehicleCount(); ++i)
        {
            IVehicle other = vehicleMgr.GetVehicleByIndex(i);
            if (other == null || other == mCar)
            {
                continue;
            }
            Vector3 delta = other.ECU.ReadVehiclePosition() - pos;
            float gap = Vector3.Dot(delta, forward);
            // A candidate must be ahead, within the good length and inside half the detector width
            // (width 4 allows 2 each side); the nearest ahead wins.
            if (gap > 0f && gap <= mParams.fGoodLength && Mathf.Abs(Vector3.Dot(delta, right)) <= mParams.fSideChaseDetectorX * 0.5f && gap < bestGap)
            {
                bestGap = gap;
                mChased = other;
            }
        }
        if (mChased != null)
        {
            mClosestGap = bestGap;
        }
    }

    ChaseGrade GradeOf(float gap)
    {
        // Checked from tightest to loosest, so the lengths only grade correctly when perfect,
        // great and good grow in that order.
        if (gap <= mParams.fPerfectLength) return ChaseGrade.Perfect;
        if (gap <= mParams.fGreatLength) return ChaseGrade.Great;
        if (gap <= mParams.fGoodLength) return ChaseGrade.Good;
        return ChaseGrade.None;
    }

    void Reward(ChaseGrade grade)
    {
        float n2o, acc, accTime;
        switch (grade)
        {
            case ChaseGrade.Perfect:
                n2o = mParams.fSidePerfectN2oValue; acc = mParams.fSidePerfectAccValue; accTime = mParams.fSidePerfectAccTime;
                break;
            case ChaseGrade.Great:
                n2o = mParams.fSideGreatN2oValue; acc = mParams.fSideGreatAccValue; accTime = mParams.fSideGreatAccTime;
                break;
            case ChaseGrade.Good:
                n2o = mParams.fSideGoodN2oValue; acc = mParams.fSideGoodAccValue; accTime = mParams.fSideGoodAccTime;
                break;
            default:
                return;
        }
        IN2oMgr n2oMgr = GamePub.GetInstance().GetModule<IN2oMgr>();
        IN2oUnit unit = n2oMgr != null ? n2oMgr.GetN2oUnit(mCar) : null;
        // Each part is given only when positive; a new acceleration reward restarts the timer
        // rather than adding to it.
        if (unit != null && n2o > 0f)
        {
            unit.AddN2o(n2o, N2oAddType.ChaseCollect);
        }
        if (acc > 0f && accTime > 0f)
        {
            mCar.MotionCtrl.SetExtraAcceleration(acc);
            mAccLeftTime = accTime;
        }
    }
}
