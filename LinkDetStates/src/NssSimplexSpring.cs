using UnityEngine;

/// <summary>
/// A damped spring along one axis: its length follows the press target set by PressClamp with
/// the given frequency (Hz) and damping ratio, within plus/minus its maximum length.
/// </summary>
public class NssSimplexSpring
{
    readonly float mMaxLength;
    float mFreq;
    float mDamp;
    float mLength;
    float mVelocity;
    float mTarget;

    public NssSimplexSpring(float maxLength, float freq, float damp)
    {
        mMaxLength = Mathf.Abs(maxLength);
        mFreq = freq;
        mDamp = damp;
    }

    public float CurLength
    {
        get { return mLength; }
    }

    /// <summary>
    /// Sets where the spring is pressed to: pressLen, kept between -minClamp and maxClamp.
    /// </summary>
    public void PressClamp(float pressLen, float minClamp, float maxClamp)
    {
        mTarget = Mathf.Clamp(pressLen, -Mathf.Abs(minClamp), Mathf.Abs(maxClamp));
    }

    public void Update(float freq, float damp, float deltaTime)
    {
        mFreq = freq;
        mDamp = damp;
        if (deltaTime <= 0f)
        {
            return;
        }
        float omega = 2f * Mathf.PI * mFreq;
        float accel = -omega * omega * (mLength - mTarget) - 2f * mDamp * omega * mVelocity;
        mVelocity += accel * deltaTime;
        mLength += mVelocity * deltaTime;
        if (mLength > mMaxLength || mLength < -mMaxLength)
        {
            mLength = Mathf.Clamp(mLength, -mMaxLength, mMaxLength);
            mVelocity = 0f;
        }
    }
}
