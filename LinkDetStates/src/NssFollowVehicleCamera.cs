/*
 * Places and aims the main camera behind the followed vehicle on each UpdateCamera call, and sets
 * its field of view from speed and boost. It reads the vehicle's position, axes and velocity
 * through the ECU. From these it builds a target offset out of CameraOffset plus velocity and
 * acceleration terms, then smooths and clamps that offset on each axis. The camera is finally laid
 * out along a lagged forward axis. State carried between calls makes each frame depend on the one
 * before, so UpdateCamera is meant to be called once per frame.
 */
using UnityEngine;

public class NssFollowVehicleCamera
{
    /// <summary>
    /// Threshold below which the extra-acceleration reading counts as zero for the boost FOV.
    /// </summary>
    protected const float SMALL_VAL = 0.0001f;

    protected ulong mUpdateCounter = 0;

    protected NssFollowVehicleCamParams mCamParams;

    /// <summary>
    /// Boost FOV weight, eased toward 1 while boosting and toward 0 otherwise; it is clamped to
    /// 0..1 where it is used.
    /// </summary>
    protected float mAdditionBoosterFOVRate = 0;

    /// <summary>
    /// Speed blend from the previous call; each new blend is stepped from this value.
    /// </summary>
    protected float mLastBlendWeight;

    /// <summary>
    /// Subtracted from the speed blend before clamping; this class never assigns it, so it stays 0
    /// here.
    /// </summary>
    protected float CutingDriftingDistanceBlendWeight;

    /// <summary>
    /// Lagged copy of the vehicle's forward axis; the z offset is laid along it, so the camera
    /// swings behind the car in turns rather than snapping.
    /// </summary>
    protected Vector3 mInnerCamForward = Vector3.zero;

    /// <summary>
    /// Offset applied on the previous call, in vehicle-local x/y/z; the dead zone and the step
    /// limit are measured from it.
    /// </summary>
    protected Vector3 mLastCamLocalPos = Vector3.zero;

    protected Vector3 mLastLocalSpeed = Vector3.zero;



    /// <summary>
    /// Needs an active GameObject named "Main Camera" that carries NssFollowVehicleCamParams; when
    /// Find returns null the next line throws.
    /// </summary>
    public NssFollowVehicleCamera()
    {
        GameObject camobj = GameObject.Find("Main Camera");
        this.mCamParams = camobj.GetComponent<NssFollowVehicleCamParams>();
    }


    /// <summary>
    /// Does nothing here; it is virtual so a derived camera can override it, as are
    /// SetFollowCameraType and LateUpdateCamera.
    /// </summary>
    virtual public void Release()
    {
    }

    virtual public void SetFollowCameraType(NssFollowVehicleType t)
    {
    }


    /// <summary>
    /// Follows the local player's vehicle from the vehicle module; it is virtual so a derived
    /// camera can pick another target.
    /// </summary>
    virtual protected IVehicle GetFollowTarget()
    {
        IVehicleMgr vehiclemgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
        return vehiclemgr.GetMyVehicle();
    }



    virtual public void UpdateCamera(float DeltaTime)
    {
        IVehicle lFollowTarget = this.GetFollowTarget();

        NssFollowVehicleCamParams param = this.mCamParams;

        Transform tf = param.GetTransform();

        Vector3 vehicleForward = lFollowTarget.ECU.ReadVehicleForwardDir();
        Vector3 vehicleRight = lFollowTarget.ECU.ReadVehicleRightDir();
        Vector3 vehiclePosition = lFollowTarget.ECU.ReadVehiclePosition();
        Vector3 vehicleFollowForward = lFollowTarget.ECU.ReadVehicleForwardDir();
        Vector3 vehicleFollowUp = lFollowTarget.ECU.ReadVehicleUpDir();

        float velcoffxVel = 0f;
        float velcoffyVel = 0f;
        float velcoffzVel = 0f;



        // First call only: seeds the lagged forward from the vehicle, so the Slerp below starts
        // from the car's heading instead of from a zero vector.
        if (this.mUpdateCounter == 0)
        {
            this.mInnerCamForward = vehicleFollowForward;
        }

        Vector3 camPosition = vehiclePosition + mInnerCamForward * param.CameraOffset.z + param.CameraOffset.y * vehicleFollowUp;


        {
            this.mInnerCamForward = Vector3.Slerp(this.mInnerCamForward, vehicleFollowForward, param.NormalRateYaw * Time.deltaTime);
        }

        Vector3 currentVelocity = lFollowTarget.ECU.ReadVehicleLinearVel();
        float forwardVelocity = Vector3.Dot(currentVelocity, vehicleForward);
        float rightVelocity = Vector3.Dot(currentVelocity, vehicleRight);
        float upVelocity = Vector3.Dot(currentVelocity, vehicleFollowUp);
        Vector3 currentLocalVelocity = Vector3.zero;
        Vector3 currentLocalAccleration = Vector3.zero;
        // Projecting the velocity onto the vehicle's right, up and forward axes gives a local
        // x/y/z velocity.
        currentLocalVelocity.Set(rightVelocity, upVelocity, forwardVelocity);
        // On the first call mLastLocalSpeed is zero, so this acceleration equals the whole current
        // velocity divided by one frame time.
        currentLocalAccleration = (currentLocalVelocity - this.mLastLocalSpeed) / Time.deltaTime;

        Vector3 displacement = Vector3.zero;
        // Starts from the raw offset; an axis whose VelocityOpen switch is off keeps this value
        // and ignores its xDist, yDist or zDist target.
        displacement.Set(param.CameraOffset.x, param.CameraOffset.y, param.CameraOffset.z);
        // Target for each axis: the base offset plus that axis's local velocity and acceleration,
        // each scaled by its coefficient.
        float xDist = displacement.x +  currentLocalVelocity.x * param.VelocityCoefx + currentLocalAccleration.x * param.AccelerationCoefx;
        float yDist = displacement.y +currentLocalVelocity.y * param.VelocityCoefy + currentLocalAccleration.y* param.AccelerationCoefy;
        float zDist = displacement.z  +currentLocalVelocity.z * param.VelocityCoefz + currentLocalAccleration.z* param.AccelerationCoefz;


        #region  smoothdamp

        if(param.XVelocityOpen)
        {

            // A gap below XMinOffSetSmooth is a dead zone and holds the last offset. Between Min
            // and Max the offset smooth-damps toward the target, and at Max or beyond it aims only
            // Max past the last offset. With the defaults 0.2 and 0.5 and a last offset of 0: a
            // target of 0.1 holds 0, 0.3 damps toward 0.3, and 0.8 damps toward 0.5.
            if (Mathf.Abs(this.mLastCamLocalPos.x - xDist) < param.XMinOffSetSmooth)
            {
                displacement.x = this.mLastCamLocalPos.x;
            }

            else if (Mathf.Abs(this.mLastCamLocalPos.x - xDist) >= param.XMinOffSetSmooth && Mathf.Abs(this.mLastCamLocalPos.x - xDist) < param.XMaxOffSetSmooth)
            {
                // SmoothDamp's last argument is its delta time, scaled here by XSpeedIn; the ref
                // velocity starts at 0 on every call, so no damping velocity carries between
                // frames.
                displacement.x = Mathf.SmoothDamp(this.mLastCamLocalPos.x, xDist, ref velcoffxVel, param.XSmoothIn, float.PositiveInfinity, param.XSpeedIn * Time.deltaTime);
            }

            else if (Mathf.Abs(this.mLastCamLocalPos.x - xDist) >= param.XMaxOffSetSmooth)
            {
                if (xDist > this.mLastCamLocalPos.x)
                    displacement.x = Mathf.SmoothDamp(this.mLastCamLocalPos.x, this.mLastCamLocalPos.x + param.XMaxOffSetSmooth, ref velcoffxVel, param.XSmoothIn, float.PositiveInfinity, param.XSpeedIn * Time.deltaTime);
                else
                    displacement.x = Mathf.SmoothDamp(this.mLastCamLocalPos.x, this.mLastCamLocalPos.x - param.XMaxOffSetSmooth, ref velcoffxVel, param.XSmoothIn, float.PositiveInfinity, param.XSpeedIn * Time.deltaTime);
            }
        }
      

        // Same dead zone, smoothing and step limit as x, using the Y settings.
        if(param.YVelocityOpen)
        {
            if (Mathf.Abs(this.mLastCamLocalPos.y - yDist) < param.YMinOffSetSmooth)
            {
                displacement.y = this.mLastCamLocalPos.y;
            }
            else if (Mathf.Abs(this.mLastCamLocalPos.y - yDist) >= param.YMinOffSetSmooth && Mathf.Abs(this.mLastCamLocalPos.y - yDist) < param.YMaxOffSetSmooth)
            {
                displacement.y = Mathf.SmoothDamp(this.mLastCamLocalPos.y, yDist, ref velcoffyVel, param.YSmoothIn, float.PositiveInfinity, param.YSpeedIn * Time.deltaTime);
            }
            else if (Mathf.Abs(this.mLastCamLocalPos.y - yDist) >= param.YMaxOffSetSmooth)
            {
                if (yDist > this.mLastCamLocalPos.y)
                    displacement.y = Mathf.SmoothDamp(this.mLastCamLocalPos.y, this.mLastCamLocalPos.y + param.YMaxOffSetSmooth, ref velcoffyVel, param.YSmoothIn, float.PositiveInfinity, param.YSpeedIn * Time.deltaTime);
                else
                    displacement.y = Mathf.SmoothDamp(this.mLastCamLocalPos.y, this.mLastCamLocalPos.y - param.YMaxOffSetSmooth, ref velcoffyVel, param.YSmoothIn, float.PositiveInfinity, param.YSpeedIn * Time.deltaTime);
            }
        }
        

        // Same again for z, using the Z settings.
        if(param.ZVelocityOpen)
        {
            if (Mathf.Abs(this.mLastCamLocalPos.z - zDist) < param.ZMinOffSetSmooth)
            {
                displacement.z = this.mLastCamLocalPos.z;
            }
            else if (Mathf.Abs(this.mLastCamLocalPos.z - zDist) >= param.ZMinOffSetSmooth && Mathf.Abs(this.mLastCamLocalPos.z - zDist) < param.ZMaxOffSetSmooth)
            {
                displacement.z = Mathf.SmoothDamp(this.mLastCamLocalPos.z, zDist, ref velcoffzVel, param.ZSmoothIn, float.PositiveInfinity, param.ZSpeedIn * Time.deltaTime);
            }
            else if (Mathf.Abs(this.mLastCamLocalPos.z - zDist) >= param.ZMaxOffSetSmooth)
            {
                if (zDist > this.mLastCamLocalPos.z)
                    displacement.z = Mathf.SmoothDamp(this.mLastCamLocalPos.z, this.mLastCamLocalPos.z + param.ZMaxOffSetSmooth, ref velcoffzVel, param.ZSmoothIn, float.PositiveInfinity, param.ZSpeedIn * Time.deltaTime);
                else
                    displacement.z = Mathf.SmoothDamp(this.mLastCamLocalPos.z, this.mLastCamLocalPos.z - param.ZMaxOffSetSmooth, ref velcoffzVel, param.ZSmoothIn, float.PositiveInfinity, param.ZSpeedIn * Time.deltaTime);
            }
        }


        // Clamps each axis to CameraOffset plus its [MinOffSetPos, MaxOffSetPos] range; with the
        // defaults, y is held within 2.51..2.81.
        displacement.x = Mathf.Clamp(displacement.x, param.CameraOffset.x + param.XMinOffSetPos, param.CameraOffset.x + param.XMaxOffSetPos);
        displacement.y = Mathf.Clamp(displacement.y, param.CameraOffset.y + param.YMinOffSetPos, param.CameraOffset.y + param.YMaxOffSetPos);
        displacement.z = Mathf.Clamp(displacement.z, param.CameraOffset.z +param.ZMinOffSetPos, param.CameraOffset.z + param.ZMaxOffSetPos);

        // Saved after clamping, so the next call's acceleration and dead zone start from what was
        // actually applied.
        this.mLastLocalSpeed.Set(rightVelocity, upVelocity, forwardVelocity);
        this.mLastCamLocalPos.Set(displacement.x, displacement.y, displacement.z);


        #endregion



        // x runs along the current right axis, y along the current up axis, and z along the lagged
        // forward axis.
        camPosition = vehiclePosition + mInnerCamForward * displacement.z + displacement.y * vehicleFollowUp + displacement.x * vehicleRight;

        tf.position = camPosition;


        Vector3 faceTarget = vehiclePosition - tf.position;

        faceTarget.z = 0;

        Quaternion camRotation = Quaternion.LookRotation(faceTarget);


        float angle = Quaternion.Angle(camRotation, 
            param.GetTransform().rotation);


        // Eases the rotation toward looking straight at the vehicle's position, using world up,
        // which is LookRotation's default up vector.
        Quaternion forward = Quaternion.LookRotation(vehiclePosition - tf.position);
        tf.rotation = Quaternion.Slerp(tf.rotation, forward, Time.deltaTime * param.NormalRateYaw);

        float fullSpeedBlend = 0;
        float currentSpeed = this.VSize(ref currentVelocity);

        // Below speed 2 the target blend is 0; above it, the target is the square root of speed
        // over FullSpeed, so it rises fastest at low speed. At speed 20 with FullSpeed 40 this
        // gives sqrt(0.51) ≈ 0.71.
        if (currentSpeed > 2)
        {
            fullSpeedBlend = Mathf.Sqrt(Mathf.Clamp((currentSpeed) / param.FullSpeed + 0.01f, 0.01f, 1.1f));
        }

        // The new weight is the last weight plus NssTools.Sign(...) × BlendSpeed × DeltaTime, not
        // the target itself.
        fullSpeedBlend = this.mLastBlendWeight + NssTools.Sign(fullSpeedBlend - this.mLastBlendWeight, fullSpeedBlend * Time.deltaTime) * param.BlendSpeed * DeltaTime;

        fullSpeedBlend -= this.CutingDriftingDistanceBlendWeight;

        // Clamped to 0..1, which also caps the target's sqrt(1.1) ceiling at 1.
        fullSpeedBlend = Mathf.Clamp01(fullSpeedBlend);
     
           
        this.mLastBlendWeight = fullSpeedBlend;


        float vExtraAccelerateVal = lFollowTarget.ECU.ReadVehicleExtraAccelerateVal();
        // Any non-negligible extra acceleration eases the boost rate toward 1 at BoostFOVIncSpeed,
        // and otherwise toward 0 at BoostFOVDecSpeed. Starting from 0 with a rate of 5 at 50 fps,
        // it reaches 0.1 after one frame.
        if (Mathf.Abs(vExtraAccelerateVal) < SMALL_VAL)
            this.mAdditionBoosterFOVRate = Mathf.Lerp(this.mAdditionBoosterFOVRate, 0f, param.BoostFOVDecSpeed  * Time.deltaTime);
        else
            this.mAdditionBoosterFOVRate = Mathf.Lerp(this.mAdditionBoosterFOVRate, 1f, param.BoostFOVIncSpeed * Time.deltaTime);


        // Example with default FOVs, blend 0.5 and full boost: 60 + 5 × 0.5 + 10 = 72.5 degrees.
        float fov = param.StoppedFOV + (param.FullSpeedFOV - param.StoppedFOV) * fullSpeedBlend + param.AdditionBoostFOV * Mathf.Clamp01(this.mAdditionBoosterFOVRate);
        param.GetCamera().fieldOfView = fov;


        // Counts calls, so the lagged forward is seeded only on the first call.
        ++this.mUpdateCounter;


        velcoffxVel = 0f;
        velcoffyVel = 0f;
        velcoffzVel = 0f;
    }


    float VSize(ref Vector3 v)
    {
        return v.magnitude;
    }
    virtual public void LateUpdateCamera(float deltaTime)
    {
    }

}
