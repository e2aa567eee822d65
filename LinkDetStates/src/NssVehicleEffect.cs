/// <summary>
/// A timed speed effect on a drift car (N2O, super/perfect N2O, small boost, start boost, speed
/// strips): while it runs the car gets the extra acceleration; it stops once its time is up.
/// </summary>
public class NssVehicleEffect : IVehicleEffect
{
    public class Param : VehicleEffectParam
    {
        public IVehicle mVehicle;
        public float mAcceleration;
        public float mDuration;
    }

    private readonly NssVehicleEffectType mType;
    private readonly Param mParam = new Param();
    private float mTimeLeft;
    private bool mStopped = true;

    public NssVehicleEffect(NssVehicleEffectType type, IVehicle vehicle, float acceleration, float duration)
    {
        mType = type;
        mParam.mVehicle = vehicle;
        mParam.mAcceleration = acceleration;
        mParam.mDuration = duration;
    }

    public void Start()
    {
        mTimeLeft = mParam.mDuration;
        mStopped = mTimeLeft <= 0f;
        if (!mStopped && mParam.mVehicle != null)
        {
            mParam.mVehicle.MotionCtrl.SetExtraAcceleration(mParam.mAcceleration);
        }
    }

    public void Stop()
    {
        if (mStopped)
        {
            return;
        }
        mStopped = true;
        if (mParam.mVehicle != null)
        {
            mParam.mVehicle.MotionCtrl.SetExtraAcceleration(0f);
        }
    }

    public void Update(float fDeltaTime)
    {
        if (mStopped)
        {
            return;
        }
        mTimeLeft -= fDeltaTime;
        if (mTimeLeft <= 0f)
        {
            Stop();
        }
    }

    public bool IsStop()
    {
        return mStopped;
    }

    public NssVehicleEffectType GetEffectType()
    {
        return mType;
    }

    public VehicleEffectParam GetVehicleEffectParam()
    {
        return mParam;
    }
}
