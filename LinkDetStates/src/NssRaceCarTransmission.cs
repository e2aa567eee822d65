using UnityEngine;

/// <summary>
/// Power chain of a drift car: turns the throttle into engine acceleration through the engine,
/// and integrates the engine speed (up to the car's top speed while auto braking) and the extra
/// boost speed (up to the boost's top speed).
/// </summary>
public class NssRaceCarTransmission
{
    public class InputParam
    {
        public float mEngineSpeed;
        public float mEngineAcceleration;
        public float mExtraSpeed;
        public float mExtraAcceleration;
        public float mExtraTopSpeed;
        public bool mIsAutoBraking;
    }

    public class OutputParam
    {
        public float EngineSpeed;
        public float ExtraSpeed;
    }

    readonly NssRaceCar mRaceCar;
    readonly NssRaceCarParams mParams;
    readonly InputParam mInput = new InputParam();
    readonly OutputParam mOutput = new OutputParam();
    NssRaceCarEngine mEngine;
    NssRaceCarTrackMotionCtrl mMotionCtrl;
    NssRaceCarACC mACC;
    NssCurveSampler mSampler;

    public NssRaceCarTransmission(NssRaceCar car, NssRaceCarParams carParams)
    {
        mRaceCar = car;
        mParams = carParams;
    }

    public InputParam InputParams
    {
        get { return mInput; }
    }

    public OutputParam OutputData
    {
        get { return mOutput; }
    }

    public void Initialize(NssRaceCarEngine engine, NssRaceCarTrackMotionCtrl motionCtrl, NssRaceCarACC acc, NssCurveSampler sampler)
    {
        mEngine = engine;
        mMotionCtrl = motionCtrl;
        mACC = acc;
        mSampler = sampler;
    }

    float TopSpeed
    {
        get
        {
            NssRaceCarParamsWrap wrap = mRaceCar != null ? mRaceCar.GetParamsWrap() : null;
            return wrap != null ? wrap.GetForwardTopSpeed() : (mParams != null ? mParams.ForwardTopSpeed : 0f);
        }
    }

    /// <summary>
    /// Engine acceleration for the throttle (1 full forward, negative reverse) at the current
    /// engine speed.
    /// </summary>
    public float TransEnginePower(float throttleVal, float deltaTime)
    {
        if (mEngine == null)
        {
            return 0f;
        }
        NssVehicleEngine.State state = throttleVal > 0f ? NssVehicleEngine.State.Forward : NssVehicleEngine.State.Idle;
        mEngine.UpdateEngine(mOutput.EngineSpeed, state, deltaTime);
        float power = mEngine.GetPowerOutput();
        if (throttleVal < 0f)
        {
            float brakePower = mParams != null ? mParams.BrakePowerValue : 0f;
            return throttleVal * brakePower;
        }
        return power * throttleVal;
    }

    public void UpdatePowerChain(float deltaTime)
    {
        float engineSpeed = mInput.mEngineSpeed + mInput.mEngineAcceleration * deltaTime;
        float top = TopSpeed;
        if (mInput.mIsAutoBraking && top > 0f)
        {
            engineSpeed = Mathf.Min(engineSpeed, top);
        }
        mOutput.EngineSpeed = Mathf.Max(0f, engineSpeed);

        float extraSpeed = mInput.mExtraSpeed + mInput.mExtraAcceleration * deltaTime;
        mOutput.ExtraSpeed = Mathf.Clamp(extraSpeed, 0f, Mathf.Max(0f, mInput.mExtraTopSpeed));

        mInput.mEngineSpeed = mOutput.EngineSpeed;
        mInput.mExtraSpeed = mOutput.ExtraSpeed;
    }

    /// <summary>
    /// Stops the chain: no speed, no acceleration.
    /// </summary>
    public void Reset()
    {
        mInput.mEngineSpeed = 0f;
        mInput.mEngineAcceleration = 0f;
        mInput.mExtraSpeed = 0f;
        mInput.mExtraAcceleration = 0f;
        mOutput.EngineSpeed = 0f;
        mOutput.ExtraSpeed = 0f;
    }
}
