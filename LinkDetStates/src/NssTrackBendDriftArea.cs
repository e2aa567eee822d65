using UnityEngine;

/// <summary>
/// One drift timing window of a bend: the track distance range [beg, end) and its score weight.
/// </summary>
public class NssTrackBendDriftArea : ITrackBendArea
{
    readonly int mAreaID;
    readonly float mBegTrackDistance;
    readonly float mEndTrackDistance;
    readonly float mWeight;
    /// <summary>
    /// Nothing assigns this after it is initialised, so AreaBox is always an empty array.
    /// </summary>
    readonly Vector3[] mAreaBox = new Vector3[0];

    public NssTrackBendDriftArea(int id, float begTrackDistance, float endTrackDistance, float weight)
    {
        mAreaID = id;
        mBegTrackDistance = begTrackDistance;
        mEndTrackDistance = endTrackDistance;
        mWeight = weight;
    }

    public float BegTrackDistance { get { return mBegTrackDistance; } }

    public float EndTrackDistance { get { return mEndTrackDistance; } }

    public Vector3[] AreaBox { get { return mAreaBox; } }

    public int AreaID { get { return mAreaID; } }

    public float Weight { get { return mWeight; } }

    public bool IsInArea(float trackDistance)
    {
        // The range is half-open, so a distance equal to the end belongs to the next adjoining
        // area and never to two areas.
        return trackDistance >= mBegTrackDistance && trackDistance < mEndTrackDistance;
    }
}
