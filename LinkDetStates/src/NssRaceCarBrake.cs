/*
 * Applies one frame of braking to a race car's engine speed and extra speed. The caller fills
 * mInput, calls UpdateBrake with the frame time, then reads mOutData. The stages run in a fixed
 * order: border-collision slowdown, a top-speed cap that counts lateral speed, then either user
 * braking or acceleration-limit braking, and finally drift braking. Any later stage that acts
 * overwrites mBrakingType. The user, acceleration-limit and drift stages share one brake
 * coefficient that eases toward 1 while braking lasts.
 */
using UnityEngine;

public class NssRaceCarBrake : NssVehicleBraker
{
    /// <summary>
    /// Inputs set before each UpdateBrake call; an acceleration or drift limit at or below 0.001
    /// switches that stage off.
    /// </summary>
    public class InputParam
    {
        public float mEngineSpeed;
        public float mExtraSpeed;
        public float mUserBrakeVal = 1;
        public bool mIsUserBraking;
        public bool mIsBorderCollide;
        public float mBrakePowerVal;
        public float mAccLimitSpeed;
        public float mDriftLimitSpeed;
        public float mDriftBrakeVal;
        public float mBorderCollDurtion;
        public float mBorderCollDeceleration;
        public float mBorderCollVelLimit;
        public float mLaneMoveSpeed;
        public float mLaneMoveMaxSpeed;
        public float mCarTopSpeed;
        public float mDriftBrakeTime = USER_BREAK_TIME;
    }

    public class OutputData
    {
        public float mEngineSpeed;
        public float mExtraSpeed;
    }

    enum BrakingType
    {
        None,
        Drifting,
        ACCLimit,
        User,
        BorderColl,
    }

    const float USER_BREAK_TIME = 0.3f;
    const float AUTO_BREAK_TIME = 0.5f;
    const float DRIFT_BRAKE_TIME = 0.3f;
    /// <summary>
    /// Velocity state for the shared brake-coefficient ramp, passed by reference to SmoothDamp.
    /// </summary>
    float mBrakeCoefVel;
    float mBrakeCoef;
    /// <summary>
    /// Strength of the border slowdown, held at the largest lateral-speed ratio seen and kept
    /// within 0.3 to 1.
    /// </summary>
    float mBorderCollCoef;
    NssRaceCar mCar;
    NssRaceCarBrake.BrakingType mBrakingType = NssRaceCarBrake.BrakingType.None;
    public NssRaceCarBrake.InputParam mInput = new NssRaceCarBrake.InputParam();
    public NssRaceCarBrake.OutputData mOutData = new NssRaceCarBrake.OutputData();
    NssTimeCoef mBorderCollTimer = new NssTimeCoef();

    public NssRaceCarBrake(NssRaceCar c)
    {
        mCar = c;
    }


    public void UpdateBrake(float deltaTime)
    {
        mBrakingType = NssRaceCarBrake.BrakingType.None;

        float speed = mInput.mEngineSpeed;
        float extraSpeed = mInput.mExtraSpeed;
        float curSpeed = speed + extraSpeed;

        float latSpeed = Mathf.Abs(mInput.mLaneMoveSpeed);
        if (mInput.mIsBorderCollide)
        {
            // For example, a lateral speed of 6 against a maximum of 10 gives 0.6, while 2 gives
            // 0.2, which is raised to 0.3 below; a NaN from 0/0 also ends up at 0.3.
            float newCoef = latSpeed / mInput.mLaneMoveMaxSpeed;
            newCoef = float.IsNaN(newCoef) ? 0 : newCoef;
            if (newCoef >= mBorderCollCoef)
            {
                mBorderCollCoef = newCoef;
            }
            mBorderCollCoef = Mathf.Clamp(mBorderCollCoef, 0.3f, 1);
            mBorderCollTimer.Start(mInput.mBorderCollDurtion);
        }
        if (mBorderCollTimer.TimePass(deltaTime) && mInput.mBorderCollVelLimit < curSpeed)
        {
            float decel = mBorderCollCoef * mInput.mBorderCollDeceleration * deltaTime;
            // Extra speed is removed first, and engine speed drops only once extra speed is near
            // zero. For example, coefficient 0.5, deceleration 20 and a frame of 0.1 take off 1
            // per frame.
            if (extraSpeed > 0.001f)
            {
                extraSpeed = Mathf.Clamp(extraSpeed - decel, 0, float.MaxValue);
            }
            else
            {
                speed = Mathf.Clamp(speed - decel, 0, float.MaxValue);
            }
            curSpeed = speed + extraSpeed;
            mBrakingType = NssRaceCarBrake.BrakingType.BorderColl;
        }
        else
        {
            // Resetting here lets the next collision take its own ratio rather than an old
            // maximum.
            mBorderCollCoef = 0;
        }

        // With a top speed of 50, a lateral speed of 5 and an engine speed of 48, the sum of 53
        // caps engine speed at 45. Extra speed is not part of this check.
        float cur = speed + latSpeed;

        if (cur > mInput.mCarTopSpeed)
        {
            speed = Mathf.Clamp(mInput.mCarTopSpeed - latSpeed, 0, float.MaxValue);
            curSpeed = speed + extraSpeed;
        }

        bool isBrake = false;
        if (mInput.mIsUserBraking)
        {
            mBrakeCoef = NssTools.SmoothDamp(mBrakeCoef, 1, ref mBrakeCoefVel, USER_BREAK_TIME, float.PositiveInfinity, deltaTime);
            // The eased coefficient scales brake power; mUserBrakeVal defaults to 1.
            float deltaSpeed = NssTools.Sin01(mBrakeCoef) * mInput.mBrakePowerVal * mInput.mUserBrakeVal * deltaTime;
            if (extraSpeed > 0.001f)
            {
                extraSpeed = Mathf.Clamp(extraSpeed - deltaSpeed, 0, float.MaxValue);
            }
            else
            {
                speed = Mathf.Clamp(speed - deltaSpeed, 0, float.MaxValue);
            }
            isBrake = true;
            mBrakingType = NssRaceCarBrake.BrakingType.User;
        }
        else if (mInput.mAccLimitSpeed > 0.001f)
        {
            // Automatic braking ramps over 0.5 seconds, slower than the user's 0.3.
            mBrakeCoef = NssTools.SmoothDamp(mBrakeCoef, 1, ref mBrakeCoefVel, AUTO_BREAK_TIME, float.PositiveInfinity, deltaTime);
            float deltaSpeed = NssTools.Sin01(mBrakeCoef) * mInput.mBrakePowerVal * deltaTime;
            curSpeed = speed + extraSpeed;
            if (curSpeed > mInput.mAccLimitSpeed && extraSpeed > 0.001f)
            {
                extraSpeed = Mathf.Clamp(extraSpeed - deltaSpeed, 0, float.MaxValue);
            }
            curSpeed = speed + extraSpeed;
            if (curSpeed > mInput.mAccLimitSpeed && extraSpeed < 0.001f)
            {
                // The floor at the limit stops overshoot. For example, a limit of 30, a speed of
                // 32 and a step of 5 give 30.
                speed = Mathf.Clamp(speed - deltaSpeed, mInput.mAccLimitSpeed, float.MaxValue);
            }
            // Marks braking so the coefficient keeps its ramp into the next frame.
            isBrake = true;
            mBrakingType = NssRaceCarBrake.BrakingType.ACCLimit;
        }

        // Drift braking uses the raw coefficient, without Sin01, and never pushes speed below the
        // drift limit.
        if (mInput.mDriftLimitSpeed > 0.001f && speed > mInput.mDriftLimitSpeed)
        {
            mBrakeCoef = NssTools.SmoothDamp(mBrakeCoef, 1, ref mBrakeCoefVel, mInput.mDriftBrakeTime, float.PositiveInfinity, deltaTime);
            float deltaSpeed = mBrakeCoef * mInput.mDriftBrakeVal * deltaTime;
            speed = Mathf.Clamp(speed - deltaSpeed, mInput.mDriftLimitSpeed, float.MaxValue);
            isBrake = true;
            mBrakingType = NssRaceCarBrake.BrakingType.Drifting;
        }

        // With no braking, the ramp restarts from zero next time.
        if (!isBrake)
        {
            mBrakeCoef = 0;
            mBrakeCoefVel = 0;
        }

        mOutData.mEngineSpeed = speed;
        mOutData.mExtraSpeed = extraSpeed;
    }

}
