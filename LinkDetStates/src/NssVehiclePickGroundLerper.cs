using UnityEngine;

/// <summary>
/// Fits a drift car's chassis to the ground by the suspension's adjustment; switching the fit off
/// or on blends it out or in over a given time.
/// </summary>
public class NssVehiclePickGroundLerper
{
    bool mPickGround = true;
    float mWeight = 1f;
    float mLerpTime;

    public bool IsPickGround
    {
        get { return mPickGround; }
    }

    public void SetPickGroundOnOff(bool isPickGround, float lerpTime)
    {
        mPickGround = isPickGround;
        mLerpTime = Mathf.Max(0f, lerpTime);
        if (mLerpTime <= 0f)
        {
            mWeight = isPickGround ? 1f : 0f;
        }
    }

    /// <summary>
    /// Moves and turns the car transform by the suspension's chassis adjustment, weighted by how
    /// far the fit is blended in.
    /// </summary>
    public void FixChassisPickGround(Transform carTransform, Vector3 adjustOffset, Quaternion adjustRotate, float deltaTime)
    {
        float target = mPickGround ? 1f : 0f;
        if (mLerpTime > 0f)
        {
            mWeight = Mathf.MoveTowards(mWeight, target, deltaTime / mLerpTime);
        }
        else
        {
            mWeight = target;
        }
        if (carTransform == null || mWeight <= 0f)
        {
            return;
        }
        carTransform.position += adjustOffset * mWeight;
        carTransform.rotation = Quaternion.Slerp(Quaternion.identity, adjustRotate, mWeight) * carTransform.rotation;
    }
}
