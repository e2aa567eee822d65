// Stand-in for NGUI 2.x: UITweener and the Tween* family. A tween holds from/to and its duration; Begin starts it and Update moves the value to 'to' as time passes (a zero duration applies 'to' at once and finishes on the next Update).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut, BounceIn, BounceOut }

    public enum Style { Once, Loop, PingPong }

    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public float duration = 1f;
    public bool steeperCurves = false;
    public OnFinished onFinished;

    UIWidget mWidget;
    bool mWidgetLookedUp;

    /// <summary>The widget on the same object (looked up once), or null.</summary>
    private protected UIWidget widget
    {
        get
        {
            if (!mWidgetLookedUp)
            {
                mWidgetLookedUp = true;
                mWidget = GetComponent<UIWidget>();
            }
            return mWidget;
        }
    }

    bool mStarted;
    float mFactor;
    float mAmountPerDelta = 1f;
    float mDuration;
    bool mRealTimeStarted;
    int mLastFrame = -1;

    /// <summary>Progress per second; its sign is the direction of play.</summary>
    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
            }
            return mAmountPerDelta;
        }
    }

    /// <summary>Restarts the unscaled clock each time the component is enabled.</summary>
    protected virtual void OnEnable()
    {
        mRealTimeStarted = false;
    }

    /// <summary>Unscaled seconds since the previous call: the frame's unscaled delta once per frame, 0 on the first call after enabling.</summary>
    protected float UpdateRealTimeDelta()
    {
        int frame = Time.frameCount;
        float delta = (mRealTimeStarted && frame != mLastFrame) ? Time.unscaledDeltaTime : 0f;
        mRealTimeStarted = true;
        mLastFrame = frame;
        return delta;
    }

    void Start() { Update(); }

    void Update()
    {
        float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            delta = 0f;
        }

        mFactor += amountPerDelta * delta;

        // A zero-length tween jumps to its end.
        if (duration == 0f && style == Style.Once) mFactor = mAmountPerDelta > 0f ? 1f : 0f;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);

            if (onFinished != null) onFinished(this);

            // A handler that restarted the tween keeps it running.
            if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
                enabled = false;
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    /// <summary>Applies the value at factor (0..1) after the easing method.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);

        switch (method)
        {
            case Method.EaseIn:
                val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
                if (steeperCurves) val *= val;
                break;
            case Method.EaseOut:
                val = Mathf.Sin(0.5f * Mathf.PI * val);
                if (steeperCurves)
                {
                    val = 1f - val;
                    val = 1f - val * val;
                }
                break;
            case Method.EaseInOut:
                val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
                if (steeperCurves)
                {
                    val = val * 2f - 1f;
                    float sign = Mathf.Sign(val);
                    val = 1f - Mathf.Abs(val);
                    val = 1f - val * val;
                    val = sign * val * 0.5f + 0.5f;
                }
                break;
            case Method.BounceIn:
                val = Bounce(val);
                break;
            case Method.BounceOut:
                val = 1f - Bounce(1f - val);
                break;
        }

        OnUpdate(val, isFinished);
    }

    /// <summary>Ease-out bounce: rises to 1 with three shrinking rebounds.</summary>
    static float Bounce(float t)
    {
        const float n = 7.5625f, d = 2.75f;
        if (t < 1f / d) return n * t * t;
        if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
        if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }

    /// <summary>Goes back to the start of the current direction and applies it.</summary>
    public void Reset()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        Sample(mFactor, false);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    /// <summary>Finds or adds the tween on go and starts it forward from the beginning, once.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 position
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { position = from * (1f - factor) + to * factor; }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.position;
        comp.to = pos;
        if (duration <= 0f) comp.Sample(1f, false);
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 scale
    {
        get { return transform.localScale; }
        set { transform.localScale = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished) { scale = from * (1f - factor) + to * factor; }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.scale;
        comp.to = scale;
        if (duration <= 0f) comp.Sample(1f, false);
        return comp;
    }
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion rotation
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        rotation = Quaternion.Slerp(Quaternion.Euler(from), Quaternion.Euler(to), factor);
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = comp.rotation.eulerAngles;
        comp.to = rot.eulerAngles;
        if (duration <= 0f) comp.Sample(1f, false);
        return comp;
    }
}

/// <summary>Tweens the colour of the widget on the same object; without one the tween keeps the colour itself.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    Color mColor = Color.white;

    public Color color
    {
        get { return widget != null ? widget.color : mColor; }
        set
        {
            mColor = value;
            if (widget != null) widget.color = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { color = Color.Lerp(from, to, factor); }

    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor comp = Begin<TweenColor>(go, duration);
        comp.from = comp.color;
        comp.to = color;
        if (duration <= 0f) comp.Sample(1f, false);
        return comp;
    }
}

/// <summary>Tweens the alpha of the widget on the same object; without one the tween keeps the alpha itself.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    float mAlpha = 1f;

    public float alpha
    {
        get { return widget != null ? widget.alpha : mAlpha; }
        set
        {
            mAlpha = value;
            if (widget != null) widget.alpha = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { alpha = Mathf.Lerp(from, to, factor); }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.alpha;
        comp.to = alpha;
        if (duration <= 0f) comp.Sample(1f, false);
        return comp;
    }
}

/// <summary>Tweens the field of view of the camera on the same object.</summary>
public class TweenFOV : UITweener
{
    public float from = 45f;
    public float to = 45f;

    Camera mCam;
    float mFov = 45f;

    Camera cachedCamera
    {
        get
        {
            if (mCam == null) mCam = GetComponent<Camera>();
            return mCam;
        }
    }

    public float fov
    {
        get { return cachedCamera != null ? cachedCamera.fieldOfView : mFov; }
        set
        {
            mFov = value;
            if (cachedCamera != null) cachedCamera.fieldOfView = value;
        }
    }

    protected override void OnUpdate(float factor, bool isFinished) { fov = Mathf.Lerp(from, to, factor); }

    public static TweenFOV Begin(GameObject go, float duration, float to)
    {
        TweenFOV comp = Begin<TweenFOV>(go, duration);
        comp.from = comp.fov;
        comp.to = to;
        if (duration <= 0f) comp.Sample(1f, false);
        return comp;
    }
}
