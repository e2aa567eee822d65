/// <summary>
/// A countdown fed with frame times: TimePass answers true while the time given to Start has not
/// yet run out, optionally giving the elapsed share (0..1).
/// </summary>
public class NssTimeCoef
{
    float mDuration;
    float mElapsed;
    bool mStarted;

    public bool IsStarted
    {
        get { return mStarted; }
    }

    public void Start(float duration)
    {
        mDuration = duration;
        mElapsed = 0f;
        mStarted = duration > 0f;
    }

    public void Terminate()
    {
        mStarted = false;
        mElapsed = 0f;
    }

    public bool TimePass(float deltaTime)
    {
        float ratio = 1f;
        return TimePass(ref ratio, deltaTime);
    }

    /// <summary>
    /// Advances by deltaTime; while running, ratio is the elapsed share of the duration and the
    /// answer is true. Once the time has run out the timer stops and ratio is left as given.
    /// </summary>
    public bool TimePass(ref float ratio, float deltaTime)
    {
        if (!mStarted)
        {
            return false;
        }
        mElapsed += deltaTime;
        if (mElapsed >= mDuration)
        {
            mStarted = false;
            return false;
        }
        ratio = mElapsed / mDuration;
        return true;
    }
}
