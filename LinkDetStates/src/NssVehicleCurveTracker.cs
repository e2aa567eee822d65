using UnityEngine;

/// <summary>
/// Moves a position along a closed track curve by a speed: gives the new distance, position,
/// direction and normal, and reports each completed lap.
/// </summary>
public class NssVehicleCurveTracker
{
    public delegate void OnTurnsNumInc(int turnsNum);

    public class InputParam
    {
        public ITrackCurve mCurve;
        public float mSrcLenOnCurve;
        public float mSrcCurveVelVal;
    }

    public class OutputParam
    {
        public float mDstLenOnCurve;
        public Vector3 mWorldPosOnCurve;
        public Vector3 mCurveDir;
        public Vector3 mWorldNorOnCurve;
    }

    public OnTurnsNumInc mOnTurnsNumInc;

    readonly InputParam mInput = new InputParam();
    readonly OutputParam mOutput = new OutputParam();
    int mTurnsNum;

    public InputParam InputParams
    {
        get { return mInput; }
    }

    public OutputParam OutputData
    {
        get { return mOutput; }
    }

    public void Update(float deltaTime)
    {
        ITrackCurve curve = mInput.mCurve;
        // Distance grows by speed times frame time, so 100 + 20 * 0.05 gives 101.
        float len = mInput.mSrcLenOnCurve + mInput.mSrcCurveVelVal * deltaTime;
        if (curve == null)
        {
            // With no curve, only the distance is updated. Position, direction and normal keep
            // their last values.
            mOutput.mDstLenOnCurve = len;
            return;
        }
        float curveLength = curve.CurveLength;
        if (curveLength > 0f)
        {
            // Wraps past the end once per lap, counting and reporting each one. On a 1000-long
            // curve, 2050 becomes 50 after two laps.
            while (len >= curveLength)
            {
                len -= curveLength;
                mTurnsNum++;
                if (mOnTurnsNumInc != null)
                {
                    mOnTurnsNumInc(mTurnsNum);
                }
            }
            // A negative speed stops at the start rather than wrapping back onto the previous lap.
            if (len < 0f)
            {
                len = 0f;
            }
        }
        mOutput.mDstLenOnCurve = len;
        mOutput.mWorldPosOnCurve = curve.SampleCurvePoint(len);
        // The direction is the chord to a point 0.1 ahead, wrapped past the end so that the last
        // stretch points onto the start.
        float aheadLen = len + 0.1f;
        if (curveLength > 0f && aheadLen >= curveLength)
        {
            aheadLen -= curveLength;
        }
        Vector3 dir = curve.SampleCurvePoint(aheadLen) - mOutput.mWorldPosOnCurve;
        // A near-zero chord keeps the previous direction instead of normalizing to zero.
        if (dir.sqrMagnitude > 1e-8f)
        {
            mOutput.mCurveDir = dir.normalized;
        }
        mOutput.mWorldNorOnCurve = curve.SampleCurveNormal(len);
    }
}
