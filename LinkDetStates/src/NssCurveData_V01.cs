/*
 * An asset that stores curve points and segments; each segment gives start and end indices into
 * those points, plus a length and a rate.
 */
using UnityEngine;

public class NssCurveData_V01 : ScriptableObject
{
    [System.Serializable]
    public struct CurveSegment
    {
        public float mCurveLength;
        public int mStartIndex;
        public int mEndIndex;
        public float mCurveRate;
    }

    public Vector3[] mCurvePoints = new Vector3[0];
    public CurveSegment[] mCurveSegments = new CurveSegment[0];
}
