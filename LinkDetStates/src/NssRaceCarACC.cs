/*
 * Supplies the car's navigation data: road position and lane indices from the motion controller, a
 * forward obstacle sweep, and per-step cornering values (turn angle, curve radius and a grip-based
 * speed limit). NssRaceCar.Update calls Update once per step, before the motion update. With a
 * bend table, Update reads the current bend's entry and exit directions; without one, it sums the
 * curve's turning over the next 10 units. All distances come from the motion controller passed to
 * the constructor.
 */
using UnityEngine;

public class NssRaceCarACC : NssVehicleBaseACC
{
    /// <summary>
    /// Threshold compared with NssTools.CalcuDirDotAngle of the car's up and world up; above it,
    /// _CalcuXZTurningAngle counts no turning.
    /// </summary>
    public const float CIRCLE_DECT_ANGLE = 50.0f;


    private class CornerInfo
    {
        public bool mIsInCorner = false;
        public Vector3 mLeaveDir = Vector3.zero;
    }

    /// <summary>
    /// IsBlockForward reuses one instance, so each call overwrites the result an earlier caller
    /// still holds.
    /// </summary>
    public class BlockInfo : IACCBlockInfo
    {
        public float mBlockDist = 0;
        public ACCBlockPos mBlockPos = ACCBlockPos.None;

        public float BlockDist { get { return mBlockDist; } }
        public ACCBlockPos BlockPos { get { return mBlockPos; } }
    }
    private float mAccTurnedAngle = 0;
    private float mAccCurveRadius = 0;

    private ITrackCurveGroup mTrackGroup = null;
    private RoadPosition mRoadPosition = new RoadPosition(0, 0);
    /// <summary>
    /// Look-ahead length and sample spacing for the curve-based turn estimate; a step of zero would
    /// never end the sampling loop.
    /// </summary>
    private float mAccDectectLength = 10.0f;
    private float mAccDectectStep = 1.0f;
    /// <summary>
    /// -1 means no speed limit was computed for this step.
    /// </summary>
    private float mAccLimitSpeed = -1.0f;
    private float mAccCircleDectAngle = CIRCLE_DECT_ANGLE;

    private NssRaceCar mRaceCar = null;
    private NssRaceCarParams mRaceCarParams = null;
    private float[] mLaneOffset = new float[] { };
    private ITrackBend mCurrentTrackBend = null;
    private ITrackBend mLastTrackBend = null;

    /// <summary>
    /// Speed read from the ECU on the step a different bend is first found; zero outside bends and
    /// on the curve-sampling path.
    /// </summary>
    private float mEnterTrackBendMPS = 0;

    private CarTrackBendFinder mBendFinder = new CarTrackBendFinder();
    private Vector3 mDstDir = Vector3.forward;
    private CornerInfo mCurnerInfo = new CornerInfo();
    private BlockInfo mBlockInfo = new BlockInfo();

    private NssRaceCarTrackMotionCtrl mMotionCtrel = null;
    private Rigidbody mCarRB = null;

    public NssRaceCarACC(NssRaceCar c, NssRaceCarParams p, NssRaceCarTrackMotionCtrl m)
    {
        mRaceCar = c;
        mRaceCarParams = p;
        mMotionCtrel = m;
        mCarRB = mRaceCar.GetModelGO().GetComponent<Rigidbody>();
    }

    public override int GetTotalLanesNum()
    {
        if (null != mLaneOffset)
            return mLaneOffset.Length - 1;

        return 0;
    }

    /// <summary>
    /// The fields are refreshed from the motion controller on every call rather than kept between
    /// updates.
    /// </summary>
    public override RoadPosition GetRoadPosition()
    {
        mRoadPosition.fDistance = mMotionCtrel.CurrentCurveLength;
        mRoadPosition.iChannelID = mMotionCtrel.CurrentTrackLaneIndex;
        return mRoadPosition;
    }

    public override int GetCurrentLaneOffsetIndex()
    {
        return mMotionCtrel.CurrentTrackLaneIndex;
    }

    public override int GetTargetLaneOffsetIndex()
    {
        return mMotionCtrel.TargetTrackLaneIndex;
    }

    public override ITrackCurve GetCurrentAutoNaviCurve()
    {
        if (null != mTrackGroup)
            return mTrackGroup.GetCurve(0);

        return null;
    }

    public override void SetAutoNaviCurveGroup(ITrackCurveGroup trackGroup)
    {
        mTrackGroup = trackGroup;
    }

    public override float GetCurrentAutoNaviCurveDistance()
    {
        return mMotionCtrel.CurrentCurveLength;
    }

    public override float GetCurrentAutoNaviCurveOffset()
    {
        return mMotionCtrel.CurrentCurveOffset;
    }

    public override ITrackBend GetCurrentTrackBend()
    {
        return mCurrentTrackBend;
    }

    public override float GetEnterTrackBendMPS()
    {
        return mEnterTrackBendMPS;
    }

    /// <summary>
    /// Sweeps the model's Rigidbody along the normalised velocity for forwardDist. On a hit it
    /// returns the shared mBlockInfo with the hit distance and the relative position. It returns
    /// null when nothing is hit or the model has no Rigidbody.
    /// </summary>
    public override IACCBlockInfo IsBlockForward(float forwardDist)
    {
        if (null != mCarRB)
        {
            Vector3 dir = Vector3.Normalize(mMotionCtrel.LinearVel);

            RaycastHit hit;
            if (mCarRB.SweepTest(dir, out hit, forwardDist))
            {
                mBlockInfo.mBlockDist = hit.distance;

                if (null != hit.collider && null != hit.collider.transform)
                {
                    mBlockInfo.mBlockPos = _CalcuBlockPos(hit.collider.transform, mRaceCar);
                }
                else
                {
                    Debug.LogWarning("NssRaceCarACC IsBlockForward No Collide");
                    mBlockInfo.mBlockPos = ACCBlockPos.None;
                }

                return mBlockInfo;
            }
        }

        return null;
    }

    public override Vector3 GetCurrentAutoNaviCurveDir()
    {
        return mMotionCtrel.CurrentCurveDir;
    }

    public override float GetDistToTrackBorder(VehicleSteerDir borderDir)
    {
        return mMotionCtrel.GetTrackBorderDist(borderDir);
    }

    public float ACCTurnAngle
    {
        get { return mAccTurnedAngle; }
    }

    public float ACCLimitSpeed
    {
        get { return mAccLimitSpeed; }
    }

    public float ACCCurveRadius
    {
        get { return mAccCurveRadius; }
    }

    /// <summary>
    /// Without a bend group the curve ahead is sampled, so SetAutoNaviCurveGroup must have been
    /// called or sampling dereferences a null curve.
    /// </summary>
    public void Update(Transform t, float deltaTime)
    {
        if (null == mBendGroup)
        {
            _UpdateFromAccDect(t, deltaTime);
        }
        else
        {
            _CalcuOffCenterAcceleration();
        }

        if (mRaceCar.IsHost)
        {
            if (null != mRaceCar.mDataMgr)
            {
                ITrackCurve curve = GetCurrentAutoNaviCurve();
                // Counts completed turns plus the current distance: with 2 turns on a curve 1000
                // long at 350, the result is 2350.
                mRaceCar.mDataMgr.DriftGameData._PveRaceLength.Value = ((null == curve) ? 0 : (int)(mAutoNaviTurnsNum * curve.CurveLength))
                                                        + (int)mMotionCtrel.CurrentCurveLength;
                mRaceCar.mDataMgr.DriftGameData._PveRoadLength.Value = (null == curve) ? 0 : (int)curve.CurveLength;
            }
        }
    }

    /// <summary>
    /// Resets the radius to 0 and the limit to -1 each step. Inside a bend, it treats the bend as a
    /// circular arc: radius = bend length / turn in radians, and limit = sqrt(grip * 9.8 * radius).
    /// For example, a 90-degree bend 100 long gives 1.5708 rad, radius 63.66, and with grip 1.0 a
    /// limit of about 24.98.
    /// </summary>
    private void _CalcuOffCenterAcceleration()
    {
        float dist = mMotionCtrel.CurrentCurveLength;
        float mps = mMotionCtrel.CurrentSpeedOnCurve;

        mCurrentTrackBend = null;

        if (mBendFinder.FindTrackBend(dist, mBendGroup))
        {
            mCurrentTrackBend = mBendFinder.CurTrackBend;
        }

        mAccLimitSpeed = -1.0f;
        mAccCurveRadius = 0.0f;

        if (null != mCurrentTrackBend)
        {
            // Entry speed is captured only on the first step in a bend that differs, by Equals,
            // from the previous step's bend.
            if (null == mLastTrackBend || !mLastTrackBend.Equals(mCurrentTrackBend))
            {
                mEnterTrackBendMPS = mRaceCar.ECU.ReadVehicleMPS();
            }

            float distLen = mCurrentTrackBend.LeaveCurveDist - mCurrentTrackBend.EnterCurveDist;
            Vector3 entryDir = mCurrentTrackBend.EnterWorldDir;
            Vector3 leaveDir = mCurrentTrackBend.LeaveWorldDir;
            entryDir.y = 0;
            leaveDir.y = 0;

            float turnAngle = NssTools.CalcuDirRotAngle(Vector3.Normalize(entryDir), Vector3.Normalize(leaveDir));
            float dAngle = turnAngle * Mathf.Deg2Rad;

            float dAngleOnDist = dAngle / distLen;

            // The radius is set only above 0.5 degrees and the limit only above 5 degrees, so
            // near-straight bends keep radius 0 and limit -1.
            if (turnAngle > 0.5f)
            {
                mAccCurveRadius = 1.0f / dAngleOnDist;
            }

            if (turnAngle > 5.0f)
            {
                float mu = mRaceCar.GetParamsWrap().GetWheelSideGrip();
                float aVal = mu * NssRaceCar.GRAVITY_COEF;
                mAccLimitSpeed = Mathf.Sqrt( aVal * mAccCurveRadius);
            }
        }
        else
        {
            mEnterTrackBendMPS = 0;
        }

        mLastTrackBend = mCurrentTrackBend;
    }


    private void _UpdateFromTrackInfo()
    {
        mBendFinder.FindTrackBend(mMotionCtrel.CurrentCurveLength, mBendGroup);
    }

    /// <summary>
    /// Uses the absolute summed turn over the 10-unit look-ahead: 20 degrees is 0.349 rad, radius
    /// 10 / 0.349 = 28.65, and with grip 1.0 the limit is about 16.76. Bend state is cleared
    /// because no bend table applies.
    /// </summary>
    private void _UpdateFromAccDect(Transform t, float deltaTime)
    {
        ITrackCurve curve = GetCurrentAutoNaviCurve();

        CalcuAccTurnedAngle(curve, mMotionCtrel.CurrentCurveLength, mAccDectectLength, mAccDectectStep,
            ref mAccTurnedAngle, t.up);

        mAccLimitSpeed = -1.0f;

        float turnAngle = Mathf.Abs( mAccTurnedAngle );
        float dAngle = turnAngle * Mathf.Deg2Rad;

        float dAngleOnDist = dAngle / mAccDectectLength;

        if (turnAngle > 0.5f)
        {
            float radius = 1.0f / dAngleOnDist;
            mAccCurveRadius = radius;
        }
        else
        {
            mAccCurveRadius = 0;
        }

        if (turnAngle > 5.0f)
        {
            float mu = mRaceCar.GetParamsWrap().GetWheelSideGrip();
            float aVal = mu * NssRaceCar.GRAVITY_COEF;
            float vVal = Mathf.Sqrt( aVal * mAccCurveRadius );

            mAccLimitSpeed = vVal;
        }

        mCurrentTrackBend = null;
        mLastTrackBend = mCurrentTrackBend;
        mEnterTrackBendMPS = 0;
    }

    /// <summary>
    /// Splits [curveLen, curveLen + dectectLen] into chords one step long and sums the signed turn
    /// between consecutive chords. With length 10 and step 1, the first chord runs 0 to 1 and the
    /// loop adds chords 1-2 through 9-10, giving nine angles. curve must be non-null.
    /// </summary>
    public void CalcuAccTurnedAngle(ITrackCurve curve, float curveLen, float dectectLen, float step,
        ref float outAngle, Vector3 upDir)
    {
        float s = curveLen;
        float e = curveLen + dectectLen;
        float d = step;

        float totalAngle = 0.0f;

        float lenCounter = s;

        Vector3 lastPoint = curve.SampleCurvePoint(lenCounter);
        lenCounter += d;

        Vector3 sampPoint = curve.SampleCurvePoint(lenCounter);
        Vector3 lastDir = Vector3.Normalize(sampPoint - lastPoint);

        Vector3 newDir = Vector3.forward;

        while (lenCounter < e)
        {
            lastPoint = curve.SampleCurvePoint(lenCounter);
            lenCounter += d;

            sampPoint = curve.SampleCurvePoint(lenCounter);
            newDir = Vector3.Normalize(sampPoint - lastPoint);

            float rot = _CalcuXZTurningAngle(lastDir, newDir, upDir);

            totalAngle += rot;

            lastDir = newDir;
        }

        outAngle = totalAngle;
    }

    public void DebugDraw()
    {
    }

    /// <summary>
    /// Compares the two directions flattened onto the XZ plane, and returns 0 when they barely
    /// differ or the up check exceeds mAccCircleDectAngle. Otherwise the unsigned angle takes the
    /// sign of p1 against Cross(up, p0), which points right of p0 in Unity's left-handed axes, so
    /// right turns are positive: p0 (0,0,1) with p1 (0.1,0,0.995) gives a positive angle.
    /// </summary>
    private float _CalcuXZTurningAngle(Vector3 curDir, Vector3 newDir, Vector3 upDir)
    {
        Vector3 p0 = Vector3.zero;
        Vector3 p1 = Vector3.zero;

        p0.Set(curDir.x, 0, curDir.z);
        p1.Set(newDir.x, 0, newDir.z);

        float cosUp = NssTools.CalcuDirDotAngle(upDir, Vector3.up); // is horiz.
        Vector3 off = p1 - p0;

        if (float.IsNaN(off.magnitude) || off.magnitude < 0.00001f || cosUp > mAccCircleDectAngle)
            return 0.0f;

        float rotAngle = NssTools.CalcuDirDotAngle(p0, p1);

        Vector3 normDir = Vector3.Cross(Vector3.up, p0);
        float dot = Vector3.Dot(p1, normDir);
        // Reduces the dot product to +1, -1 or 0, leaving only the turn side.
        dot = (0.0f == dot) ? 0.0f : dot / Mathf.Abs(dot);
        return rotAngle * dot;
    }
}
