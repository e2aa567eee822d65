using UnityEngine;

/// <summary>
/// Slides the lobby's side ranking panel in and out, telling the menu when a slide starts and
/// when it is done; the panel only takes input while it is in.
/// </summary>
public class SideRankAniControl : MonoBehaviour
{
    public enum SlideState
    {
        Out,
        In,
        Sliding,
    }

    public Vector3 InPosition;
    public Vector3 OutPosition;
    public float SlideTime = 0.3f;
    /// <summary>
    /// Touch areas of the panel, enabled only while it is in.
    /// </summary>
    public Collider[] InputColliders;

    [System.NonSerialized]
    public SlideState currentState = SlideState.Out;

    OnSlideDelegate mDoneCallback;
    OnSlideDelegate mStartCallback;
    SlideState mTargetState = SlideState.Out;
    float mSlideElapsed;
    Vector3 mSlideFrom;

    /// <summary>
    /// Sliding toward the in position.
    /// </summary>
    public bool SlidingIn
    {
        get { return currentState == SlideState.Sliding && mTargetState == SlideState.In; }
    }

    public void RegisterDoneCallback(OnSlideDelegate callback)
    {
        mDoneCallback = callback;
    }

    public void RegisterStartCallback(OnSlideDelegate callback)
    {
        mStartCallback = callback;
    }

    /// <summary>
    /// Starts sliding to the other side.
    /// </summary>
    public void OnSlide()
    {
        if (currentState == SlideState.Sliding)
        {
            return;
        }
        mTargetState = currentState == SlideState.In ? SlideState.Out : SlideState.In;
        mSlideFrom = transform.localPosition;
        mSlideElapsed = 0f;
        currentState = SlideState.Sliding;
        RefreshInput();
        if (mStartCallback != null)
        {
            mStartCallback(mTargetState);
        }
    }

    public void RefreshInput()
    {
        if (InputColliders == null)
        {
            return;
        }
        bool enable = currentState == SlideState.In;
        for (int i = 0; i < InputColliders.Length; ++i)
        {
            if (InputColliders[i] != null)
            {
                InputColliders[i].enabled = enable;
            }
        }
    }

    void Update()
    {
        if (currentState != SlideState.Sliding)
        {
            return;
        }
        mSlideElapsed += Time.deltaTime;
        float t = SlideTime > 0f ? Mathf.Clamp01(mSlideElapsed / SlideTime) : 1f;
        Vector3 to = mTargetState == SlideState.In ? InPosition : OutPosition;
        transform.localPosition = Vector3.Lerp(mSlideFrom, to, t);
        if (t >= 1f)
        {
            currentState = mTargetState;
            RefreshInput();
            if (mDoneCallback != null)
            {
                mDoneCallback(currentState);
            }
        }
    }
}
