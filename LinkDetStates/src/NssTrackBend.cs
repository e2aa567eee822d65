/*
 * Models one drift bend of the track. The constructor copies tuning values from a params
 * component. Initialize samples the track curve at the enter and leave distances to get world
 * positions, directions, the bend side, the bend ratio and a target leave direction, and builds
 * eight graded drift areas around each of the two distances. The IsInBend checks use the outer
 * bounds of those areas once they exist, and fall back to the raw enter and leave distances before
 * Initialize has run. The two Get...Info methods turn a QTE grade into an acceleration and a
 * duration.
 */
using UnityEngine;

public class NssTrackBend : ITrackBend
{
    private const float BEND_SCALE_MAX = 0.5f;
    /// <summary>
    /// Number of areas built around each end of the bend; it matches the eight area IDs below.
    /// </summary>
    private const int DRIFT_LEVEL = 8;
    /// <summary>
    /// IDs run from the outer miss span before the centre (M0) to the outer miss span after it
    /// (M1), so array index follows track distance when the lengths grow from Perfect to Miss.
    /// </summary>
    private const int ID_M0 = 0, ID_N0 = 1, ID_G0 = 2, ID_P0 = 3, ID_P1 = 4, ID_G1 = 5, ID_N1 = 6, ID_M1 = 7;

    private float mTurnCoef;
    private float mLeaveAngle;
    /// <summary>
    /// Degrees of heading change per unit of track distance, set in Initialize.
    /// </summary>
    private float mBendRatio;

    private string mName = string.Empty;

    private Vector3 mEnterWorldPos = Vector3.zero;
    private Vector3 mLeaveWorldPos = Vector3.zero;
    private Vector3 mEnterWorldDir = Vector3.zero;
    private Vector3 mLeaveWorldDir = Vector3.zero;
    private Vector3 mBestLeaveDir = Vector3.zero;
    /// <summary>
    /// Rotation that carries mLeaveWorldDir onto mBestLeaveDir.
    /// </summary>
    private Quaternion mLeaveToBestRot = Quaternion.identity;
    private float mEnterCurveDist = 0;
    private float mLeaveCurveDist = 0;

    private TrackBendDir mBendDir;

    private ITrackBendArea[] mDriftEnterAreas = new ITrackBendArea[0];
    private ITrackBendArea[] mDriftLeaveAreas = new ITrackBendArea[0];

    private float mPerfectCurveLen = 0;
    private float mGreatCurveLen = 0;
    private float mNiceCurveLen = 0;
    private float mMissCurveLen = 0;

    public NssTrackBend(NssTrackBendParams p)
    {
        mEnterCurveDist = p.EnterCurveDist;
        mLeaveCurveDist = p.LeaveCurveDist;
        mLeaveAngle = p.LeaveAngle;
        mTurnCoef = p.TurnCoef;
        mName = p.gameObject.name;
        mPerfectCurveLen = p.PerfectCurveLen;
        mGreatCurveLen = p.GreatCurveLen;
        mNiceCurveLen = p.NiceCurveLen;
        mMissCurveLen = p.MissCurveLen;

        mDumpAcceleration = p.DumpAcceleration;

        mPerfectDumpTime = p.PerfectDumpTime;
        mGreatDumpTime = p.GreatDumpTime;
        mNiceDumpTime = p.NiceDumpTime;
        mMissDumpTime = p.MissDumpTime;

        mBoostAcceleration = p.BoostAcceleration;

        mPerfectBoostTime = p.PerfectBoostTime;
        mGreatBoostTime = p.GreatBoostTime;
        mNiceBoostTime = p.NiceBoostTime;
        mMissBoostTime = p.MissBoostTime;
    }

    public void Initialize(ITrackCurve curve)
    {
        mEnterWorldPos = curve.SampleCurvePoint(mEnterCurveDist);
        mLeaveWorldPos = curve.SampleCurvePoint(mLeaveCurveDist);
        // Samples a point 0.1 further along the curve so the difference gives an approximate
        // tangent at the enter point.
        Vector3 enterWorldPos2 = curve.SampleCurvePoint(mEnterCurveDist + 0.1f);
        Vector3 enterWorldDir = Vector3.Normalize(enterWorldPos2 - mEnterWorldPos);
        // For a direction along +z this cross product is +x, and a positive dot of it with the
        // enter-to-leave chord is classified below as Right.
        Vector3 enterWorldLeft = Vector3.Cross(Vector3.up, enterWorldDir);
        mEnterWorldDir = enterWorldDir;
        Vector3 bendDir1 = Vector3.Normalize(mLeaveWorldPos - mEnterWorldPos);
        float leftDirDot = NssTools.CalcuDirDotSign(enterWorldLeft, bendDir1);
        if (leftDirDot > 0.0f)
        {
            mBendDir = TrackBendDir.Right;
        }
        else if (leftDirDot < 0.0f)
        {
            mBendDir = TrackBendDir.Left;
        }
        else
        {
            mBendDir = TrackBendDir.None;
        }
        Vector3 leaveWorldPos2 = curve.SampleCurvePoint(mLeaveCurveDist + 0.1f);
        Vector3 leaveWorldDir = Vector3.Normalize(leaveWorldPos2 - mLeaveWorldPos);
        Vector3 leaveWorldLeft = Vector3.Cross(Vector3.up, leaveWorldDir);
        // The second cross product gives an axis perpendicular to the leave direction; for a level
        // +z direction it is straight up, so the best-direction rotation is a turn about the
        // vertical.
        Vector3 leaveWorldAxis = Vector3.Cross(leaveWorldDir, leaveWorldLeft);
        // Vector3.Angle is unsigned (0 to 180), so the bend ratio carries no side; the side is in
        // mBendDir.
        float angle = Vector3.Angle(leaveWorldDir, enterWorldDir);
        float curveLength = mLeaveCurveDist - mEnterCurveDist;
        // Guards against dividing by a near-zero bend length. Example: 90 degrees over distances
        // 100 to 145 gives a ratio of 2.
        if (Mathf.Abs(curveLength) < 0.00001f)
        {
            mBendRatio = 0.0f;
        }
        else
        {
            mBendRatio = angle / curveLength;
        }
        mLeaveWorldDir = leaveWorldDir;
        // The sign value is scaled by 60 degrees, so its magnitude matters as well as its sign; a
        // zero value means no rotation, and the best direction equals the leave direction.
        float bestAngle = leftDirDot * 60.0f;
        Quaternion bestRot = Quaternion.AngleAxis(bestAngle, leaveWorldAxis);
        mBestLeaveDir = Vector3.Normalize(bestRot * leaveWorldDir);
        mLeaveToBestRot = Quaternion.FromToRotation(leaveWorldDir, mBestLeaveDir);
        // Builds areas around both distances; this is what switches IsInBend from the raw
        // distances to the area bounds.
        _InitDriftAreas(mEnterCurveDist, ref mDriftEnterAreas);
        _InitDriftAreas(mLeaveCurveDist, ref mDriftLeaveAreas);
    }

    public bool IsInBend(float trackDistance)
    {
        // The bounds are the BegTrackDistance of the first enter area and of the last leave area;
        // before Initialize both arrays are empty, so the raw distances are used.
        if (mDriftEnterAreas != null && mDriftEnterAreas.Length > 0 && mDriftLeaveAreas != null && mDriftLeaveAreas.Length > 0)
        {
            return trackDistance >= mDriftEnterAreas[0].BegTrackDistance && trackDistance <= mDriftLeaveAreas[mDriftLeaveAreas.Length - 1].BegTrackDistance;
        }
        return trackDistance >= mEnterCurveDist && trackDistance <= mLeaveCurveDist;
    }

    /// <summary>
    /// Checks that a window of half-width scale × bend length, centred on trackDistance, lies
    /// wholly inside the bend.
    /// </summary>
    public bool IsInBend(float trackDistance, float scale)
    {
        float originLen = mLeaveCurveDist - mEnterCurveDist;
        // Scale is clamped to [0, 0.5]. Example: enter 100, leave 200, scale 0.1 gives delta 10,
        // so 150 tests [140, 160]; at 0.5 only the exact midpoint can pass the raw-distance test.
        float deltaLen = originLen * Mathf.Clamp(scale, 0.0f, BEND_SCALE_MAX);
        float minTrackDistance = trackDistance - deltaLen;
        float maxTrackDistance = trackDistance + deltaLen;
        if (mDriftEnterAreas != null && mDriftEnterAreas.Length > 0 && mDriftLeaveAreas != null && mDriftLeaveAreas.Length > 0)
        {
            return minTrackDistance >= mDriftEnterAreas[0].BegTrackDistance && maxTrackDistance <= mDriftLeaveAreas[mDriftLeaveAreas.Length - 1].BegTrackDistance;
        }
        return minTrackDistance >= mEnterCurveDist && maxTrackDistance <= mLeaveCurveDist;
    }

    public bool GetDriftDumpInfo(DriftQTELevelType t, ref float dumpAcceleration, ref float duration)
    {
        // The acceleration is written for every grade, but duration is only written for the four
        // known grades; any other value returns false and leaves duration as it was.
        dumpAcceleration = mDumpAcceleration;
        bool ret = true;
        switch (t)
        {
            case DriftQTELevelType.Perfect:
                duration = mPerfectDumpTime;
                break;
            case DriftQTELevelType.Great:
                duration = mGreatDumpTime;
                break;
            case DriftQTELevelType.Nice:
                duration = mNiceDumpTime;
                break;
            case DriftQTELevelType.Miss:
                duration = mMissDumpTime;
                break;
            default:
                ret = false;
                break;
        }
        return ret;
    }

    public bool GetDriftBoostInfo(DriftQTELevelType t, ref float boostAcceleration, ref float duration)
    {
        // Same contract as GetDriftDumpInfo: the acceleration is always written, and the duration
        // only for a known grade.
        boostAcceleration = mBoostAcceleration;
        bool ret = true;
        switch (t)
        {
            case DriftQTELevelType.Perfect:
                duration = mPerfectBoostTime;
                break;
            case DriftQTELevelType.Great:
                duration = mGreatBoostTime;
                break;
            case DriftQTELevelType.Nice:
                duration = mNiceBoostTime;
                break;
            case DriftQTELevelType.Miss:
                duration = mMissBoostTime;
                break;
            default:
                ret = false;
                break;
        }
        return ret;
    }

    /// <summary>
    /// Replaces the array with eight spans laid out symmetrically around centerLen. Example: centre
    /// 100, perfect 2, great 4, nice 6, miss 8 gives M0 92–94, N0 94–96, G0 96–98, P0 98–100, P1
    /// 100–102, G1 102–104, N1 104–106, M1 106–108; the last argument ranks them from 3 (perfect)
    /// to 0 (miss).
    /// </summary>
    private void _InitDriftAreas(float centerLen, ref ITrackBendArea[] areas)
    {
        areas = new ITrackBendArea[DRIFT_LEVEL];
        float MLen0 = centerLen - mMissCurveLen;
        float NLen0 = centerLen - mNiceCurveLen;
        float GLen0 = centerLen - mGreatCurveLen;
        float PLen0 = centerLen - mPerfectCurveLen;
        float PLen1 = centerLen + mPerfectCurveLen;
        float GLen1 = centerLen + mGreatCurveLen;
        float NLen1 = centerLen + mNiceCurveLen;
        float MLen1 = centerLen + mMissCurveLen;
        NssTrackBendDriftArea P0 = new NssTrackBendDriftArea(ID_P0, PLen0, centerLen, 3);
        NssTrackBendDriftArea G0 = new NssTrackBendDriftArea(ID_G0, GLen0, PLen0, 2);
        NssTrackBendDriftArea N0 = new NssTrackBendDriftArea(ID_N0, NLen0, GLen0, 1);
        NssTrackBendDriftArea M0 = new NssTrackBendDriftArea(ID_M0, MLen0, NLen0, 0);
        NssTrackBendDriftArea P1 = new NssTrackBendDriftArea(ID_P1, centerLen, PLen1, 3);
        NssTrackBendDriftArea G1 = new NssTrackBendDriftArea(ID_G1, PLen1, GLen1, 2);
        NssTrackBendDriftArea N1 = new NssTrackBendDriftArea(ID_N1, GLen1, NLen1, 1);
        NssTrackBendDriftArea M1 = new NssTrackBendDriftArea(ID_M1, NLen1, MLen1, 0);
        areas[ID_P0] = P0;
        areas[ID_P1] = P1;
        areas[ID_G0] = G0;
        areas[ID_G1] = G1;
        areas[ID_N0] = N0;
        areas[ID_N1] = N1;
        areas[ID_M0] = M0;
        areas[ID_M1] = M1;
    }

    public string Name { get { return mName; } }
    public TrackBendDir BendDir { get { return mBendDir; } }

    public Vector3 EnterWorldPos { get { return mEnterWorldPos; } }

    public Vector3 LeaveWorldPos { get { return mLeaveWorldPos; } }

    public Vector3 EnterWorldDir { get { return mEnterWorldDir; } }

    public Vector3 LeaveWorldDir { get { return mLeaveWorldDir; } }

    public Vector3 BestLeaveDir { get { return mBestLeaveDir; } }

    /// <summary>
    /// Always the zero vector.
    /// </summary>
    public Vector3 FailLeaveDir { get { return Vector3.zero; } }

    public Quaternion LeaveToBestRot { get { return mLeaveToBestRot; } }

    public float TurnCoef { get { return mTurnCoef; } }

    public ITrackBendArea[] DriftEnterAreas { get { return mDriftEnterAreas; } }

    public ITrackBendArea[] DriftLeaveAreas { get { return mDriftLeaveAreas; } }

    /// <summary>
    /// Unlike LeaveCurveDist, this reports the enter distance moved back by the miss length, which
    /// is the start of the outermost enter span.
    /// </summary>
    public float EnterCurveDist { get { return mEnterCurveDist - mMissCurveLen; } }

    public float LeaveCurveDist { get { return mLeaveCurveDist; } }

    public float BendRatio { get { return mBendRatio; } }

    /// <summary>
    /// Field initializers run before the constructor body, so each default below is overwritten by
    /// the params values.
    /// </summary>
    private float mDumpAcceleration = -10.0f;

    private float mPerfectDumpTime = 0.1f;

    private float mGreatDumpTime = 0.2f;

    private float mNiceDumpTime = 0.3f;

    private float mMissDumpTime = 0.5f;

    private float mBoostAcceleration = 10.0f;

    private float mPerfectBoostTime = 0.5f;

    private float mGreatBoostTime = 0.3f;

    private float mNiceBoostTime = 0.2f;

    private float mMissBoostTime = 0.0f;
}
