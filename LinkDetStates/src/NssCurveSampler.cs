/*
 * Evaluates AnimationCurves through Unity's Animation system. Each curve becomes a one-curve
 * AnimationClip that animates one of fifteen public float fields. To sample, it sets the clip
 * time, samples the Animation, and reads that field back. Awake must run first, because it creates
 * the Animation component and the getter delegates that BindCurve passes to each CurveSampler. The
 * index-free BindCurve takes the first free slot and returns CurveIndexEnd once all fifteen are
 * used.
 */
using System;
using UnityEngine;

public class NssCurveSampler : MonoBehaviour
{
    public class CurveSampler<T>
    {
        Animation mAnimComp = null;
        AnimationState mAnim = null;
        Func<T> getCurveVel = null;

        public CurveSampler(string valuename, Type t, Animation anim, AnimationCurve curve, Func<T> getv)
        {
            getCurveVel = getv;
            mAnimComp = anim;

            AnimationClip clip = new AnimationClip();

            clip.name = valuename;

            // An empty path targets the field on this same GameObject; t is the component type and
            // valuename is the field name.
            clip.SetCurve(string.Empty, t, valuename, curve);
            mAnimComp.AddClip(clip, clip.name);

            mAnim = mAnimComp[clip.name];
        }

        public T SampleCurveValue(float time)
        {
            if (float.IsNaN(time))
            {
                Debug.LogError(new Exception("SampleCurveValue::time is NaN"));
            }

            // With weight 1 the clip sets the field fully. The state is enabled only around
            // Sample, so the Animation does not keep playing it afterwards. A NaN time is logged
            // and still used.
            mAnim.weight = 1;
            mAnim.time = time;

            mAnim.enabled = true;
            mAnimComp.Sample();
            mAnim.enabled = false;

            // The value is read after Sample because Sample is what writes the bound field.
            T v = getCurveVel();

            return v;
        }
    }

    public enum CurveIndex
    {
        CurveVal01,
        CurveVal02,
        CurveVal03,
        CurveVal04,
        CurveVal05,
        CurveVal06,
        CurveVal07,
        CurveVal08,
        CurveVal09,
        CurveVal10,
        CurveVal11,
        CurveVal12,
        CurveVal13,
        CurveVal14,
        CurveVal15,
        CurveIndexEnd,
    }

    protected const int INDEX_STATE_ENABLE = 0;
    protected const int INDEX_STATE_ISUSED = 1;

    /// <summary>
    /// These fields are the animation targets. Their names must match the CurveIndex names, because
    /// BindCurve uses index.ToString() as the property name.
    /// </summary>
    public float CurveVal01 = 0;
    public float CurveVal02 = 0;
    public float CurveVal03 = 0;
    public float CurveVal04 = 0;
    public float CurveVal05 = 0;
    public float CurveVal06 = 0;
    public float CurveVal07 = 0;
    public float CurveVal08 = 0;
    public float CurveVal09 = 0;
    public float CurveVal10 = 0;
    public float CurveVal11 = 0;
    public float CurveVal12 = 0;
    public float CurveVal13 = 0;
    public float CurveVal14 = 0;
    public float CurveVal15 = 0;

    protected Animation mAnimComp = null;
    protected CurveSampler<float>[] mCurveSampler = new CurveSampler<float>[(int)CurveIndex.CurveIndexEnd];	
	protected Func<float>[] mFuncs = new Func<float>[(int)CurveIndex.CurveIndexEnd];
    protected int[] mIndexsState = new int[(int)CurveIndex.CurveIndexEnd];

    void Awake()
    {
		mAnimComp = GetComponent<Animation>();
        if (mAnimComp == null)
        {
            mAnimComp = gameObject.AddComponent<Animation>();
        }

		_BindFunc (CurveIndex.CurveVal01, () => { return CurveVal01; });
		_BindFunc (CurveIndex.CurveVal02, () => { return CurveVal02; });
		_BindFunc (CurveIndex.CurveVal03, () => { return CurveVal03; });
		_BindFunc (CurveIndex.CurveVal04, () => { return CurveVal04; });
		_BindFunc (CurveIndex.CurveVal05, () => { return CurveVal05; });
		_BindFunc (CurveIndex.CurveVal06, () => { return CurveVal06; });
		_BindFunc (CurveIndex.CurveVal07, () => { return CurveVal07; });
		_BindFunc (CurveIndex.CurveVal08, () => { return CurveVal08; });
		_BindFunc (CurveIndex.CurveVal09, () => { return CurveVal09; });
		_BindFunc (CurveIndex.CurveVal10, () => { return CurveVal10; });
		_BindFunc (CurveIndex.CurveVal11, () => { return CurveVal11; });
		_BindFunc (CurveIndex.CurveVal12, () => { return CurveVal12; });
		_BindFunc (CurveIndex.CurveVal13, () => { return CurveVal13; });
		_BindFunc (CurveIndex.CurveVal14, () => { return CurveVal14; });
		_BindFunc (CurveIndex.CurveVal15, () => { return CurveVal15; });
    }

    public CurveIndex BindCurve(AnimationCurve curve)
    {
        CurveIndex index = _GetEnableIndex();

        if (index != CurveIndex.CurveIndexEnd)
        {
            BindCurve(index, curve);
        }

        return index;
    }

    /// <summary>
    /// An explicit index leaves mIndexsState unchanged, so the automatic overload can still hand
    /// out this slot later.
    /// </summary>
    public void BindCurve(CurveIndex index, AnimationCurve curve)
    {
		mCurveSampler[(int)index] = new CurveSampler<float>(index.ToString(), typeof(NssCurveSampler), mAnimComp, curve, mFuncs[(int)index]);
    }

    public float SampleCurve(CurveIndex index, float time)
    {
        // CurveIndexEnd is what BindCurve returns when every slot is taken, so it is rejected here
        // and 0 is returned.
        if (index == CurveIndex.CurveIndexEnd)
        {
            Debug.LogError(new Exception("NssCurveSampler::SampleCurve::index == CurveIndex.CurveIndexEnd"));
            return 0;
        }

       return mCurveSampler[(int)index].SampleCurveValue(time);
    }

    protected void _BindFunc(CurveIndex index, Func<float> f)
    {
        mFuncs[(int)index] = f;
    }

    /// <summary>
    /// Scans the slots in order and claims the first free one. Nothing in this class sets a slot
    /// back to free.
    /// </summary>
    protected CurveIndex _GetEnableIndex()
    {
        for(int i = 0; i < (int)CurveIndex.CurveIndexEnd; ++i)
        {
            if (mIndexsState[i] == INDEX_STATE_ENABLE)
            {
                mIndexsState[i] = INDEX_STATE_ISUSED;
                return (CurveIndex)i;
            }
        }

        return CurveIndex.CurveIndexEnd;
    }
    
}
