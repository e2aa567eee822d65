using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The bends of a drift track, built from the NssTrackBendParams components under a bend object
/// and kept ordered by their entry distance on the track curve.
/// </summary>
public class NssTrackBendGroup : ITrackBendGroup
{
    readonly List<ITrackBend> mBends = new List<ITrackBend>();

    public void InitFromObj(ITrackCurve curve, Object _paramObj)
    {
        mBends.Clear();
        GameObject go = _paramObj as GameObject;
        if (go == null || curve == null)
        {
            return;
        }
        NssTrackBendParams[] paramsList = go.GetComponentsInChildren<NssTrackBendParams>(true);
        for (int i = 0; i < paramsList.Length; ++i)
        {
            NssTrackBend bend = new NssTrackBend(paramsList[i]);
            bend.Initialize(curve);
            mBends.Add(bend);
        }
        mBends.Sort((a, b) => a.EnterCurveDist.CompareTo(b.EnterCurveDist));
    }

    public void InitFromPath(ITrackCurve curve, string path)
    {
        InitFromObj(curve, Resources.Load(path));
    }

    public int BendCount
    {
        get { return mBends.Count; }
    }

    public ITrackBend GetBend(int idx)
    {
        if (idx >= 0 && idx < mBends.Count)
        {
            return mBends[idx];
        }
        return null;
    }

    /// <summary>
    /// The bend holding curveLen, or null; bendIndex gives where to look first and returns the
    /// index found (-1 for none).
    /// </summary>
    public ITrackBend FindBendFromCurveLen(float curveLen, ref int bendIndex)
    {
        return Find(curveLen, -1f, ref bendIndex);
    }

    public ITrackBend FindBendFromCurveLen(float curveLen, float scale, ref int bendIndex)
    {
        return Find(curveLen, scale, ref bendIndex);
    }

    ITrackBend Find(float curveLen, float scale, ref int bendIndex)
    {
        int count = mBends.Count;
        int start = bendIndex >= 0 && bendIndex < count ? bendIndex : 0;
        for (int n = 0; n < count; ++n)
        {
            int i = (start + n) % count;
            ITrackBend bend = mBends[i];
            bool inBend = scale < 0f ? bend.IsInBend(curveLen) : bend.IsInBend(curveLen, scale);
            if (inBend)
            {
                bendIndex = i;
                return bend;
            }
        }
        bendIndex = -1;
        return null;
    }
}
