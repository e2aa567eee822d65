using UnityEngine;

public class NssFollowRaceCarCamera : NssFollowVehicleCamera
{
    protected float FadingTime = 0.0f;
    protected float MaxFadingTime = 0.25f;
    protected float RateYaw = 2.5f;
    protected Vector3 mInnerCarLocation = Vector3.zero;
    protected float CurrentFOV = 60;
    protected bool bLastDriftStatus = false;
    protected bool bDriftSlopeStatus = false;
    protected float CurDriftSlope = 0;
    protected float DriftRateYaw = 0.5f;
    protected float AdditionPitch = 0;
    protected float AdditionYaw = 0;

    protected float lastBlendWeight = 0;
    protected bool  lastBoosterStatus = false;
    protected bool inBoosterCamera = false;
    protected float lastAngularVelocity = 0;

    protected Vector3 mForward = Vector3.forward;
    protected Vector3 mUp = Vector3.up;
    protected Vector3 mRight = Vector3.right;
    private Vector3 mInnerSteerOffset = Vector3.zero;
    private Vector3 mDstSteerOffset = Vector3.zero;

    private float XVelocityIn;
    private float YVelocityIn;
    private float ZVelocityIn;

    protected bool bFirstUpdate;

    protected float lastUpdateTime;
    
    //camera shake
    protected float mBoostCamShakeTime = 0.0f;
    protected Vector3 mBoostCamShakePos = Vector3.zero;
    protected Vector3 mLastBoostCamShakePos = Vector3.zero;    
    
 
    //碰撞震动相向
    protected float mSteeringViewZOffset = 0.0f;
    protected Vector3 camForward = Vector3.right;
    protected Vector3 camUp = Vector3.up;
    protected Vector3 camRight = Vector3.forward;

    protected Quaternion mLastCamRot = Quaternion.identity;

    public NssFollowRaceCarCamera()
    {
        mForward = Vector3.forward;
        mRight = Vector3.right;
        mUp = Vector3.up;
    }

    public override void UpdateCamera(float deltaTime)
    {
        _CalcCamera(GetFollowTarget(), mCamParams, deltaTime);
    }

    //最终相机的逻辑
    void _CalcCamera(IVehicle TrackVehicle, NssFollowVehicleCamParams camParams, float DeltaTime)
    {
        _CalcCameraDriving(TrackVehicle, camParams, DeltaTime);
        return;
    }

    //行驶中，相机计算
    protected void _CalcCameraDriving(IVehicle TrackVehicle, NssFollowVehicleCamParams camParams, float DeltaTime)
    {
        //先计算目标位置和方向
        Vector3 dstForward = TrackVehicle.ECU.ReadVehicleForwardDir();
        Vector3 dstUp = TrackVehicle.ECU.ReadVehicleUpDir();
        Vector3 dstRight = TrackVehicle.ECU.ReadVehicleRightDir();
        Vector3 dstZoomOutCamLocation = TrackVehicle.ECU.ReadVehiclePosition();

        if (mUpdateCounter == 0)
        {
            mInnerCamForward = dstForward;
        }
        mInnerCamForward = Vector3.Slerp(mInnerCamForward, dstForward, camParams.NormalRateYaw * Time.deltaTime);

        camUp = camParams.GetTransform().up;
        camRight = camParams.GetTransform().right;
        camForward = camParams.GetTransform().forward;


        Quaternion rotTCamUp = Quaternion.FromToRotation(camUp, dstUp);
        float camUpAngle = rotTCamUp.eulerAngles.y * Mathf.Deg2Rad;

        Quaternion rotLocUp = Quaternion.FromToRotation(mForward, dstForward);
        float locUpAngle = rotLocUp.eulerAngles.y * Mathf.Deg2Rad;
        float deltaDebugVal = NssTools.FindDeltaAngle(camUpAngle, locUpAngle);
        
#if UNITY_EDITOR
        camParams.DegreeDeltaVal = Mathf.Abs(NssTools.FindDegreeDeltaAngle(camUpAngle, locUpAngle));
#endif
        
        deltaDebugVal = Mathf.Abs(deltaDebugVal);
        RateYaw = camParams.NormalRateYaw;
        float rate = Mathf.Clamp01(RateYaw * (1 + deltaDebugVal / Mathf.PI) * DeltaTime);

        mInnerCarLocation = dstZoomOutCamLocation;

        //然后根据速度插值相机的外部方向
        Vector3 localVelocity = TrackVehicle.ECU.ReadVehicleLinearVel();

        float fwdDotSpeed = Vector3.Dot(localVelocity, dstForward);
        float rightDotSpeed = Vector3.Dot(localVelocity, dstUp);
        float upDotSpeed = Vector3.Dot(localVelocity, dstRight);

        //计算当前的Location
        Vector3 camLocalPos = Vector3.zero;
        Vector3 lastLocalPos = Vector3.zero;
        camLocalPos.Set(upDotSpeed, rightDotSpeed, fwdDotSpeed);
        lastLocalPos = (camLocalPos - mLastLocalSpeed) / DeltaTime;

        Vector3 camOffset = Vector3.zero;
        camOffset.Set(camParams.CameraOffset.x, camParams.CameraOffset.y, camParams.CameraOffset.z);
        
        //计算相机距离时候的铺助变量
        float movePosX = camOffset.x + camLocalPos.x * camParams.VelocityCoefx + lastLocalPos.x * camParams.AccelerationCoefx;
        float movePosY = camOffset.y + camLocalPos.y * camParams.VelocityCoefy + lastLocalPos.y * camParams.AccelerationCoefy;
        float movePosZ = camOffset.z + camLocalPos.z * camParams.VelocityCoefz + lastLocalPos.z * camParams.AccelerationCoefz;

        if (camParams.XVelocityOpen)
        {
            if (Mathf.Abs(mLastCamLocalPos.x - movePosX) < camParams.XMinOffSetSmooth)
            {
                camOffset.x = mLastCamLocalPos.x;
            }
            else if (Mathf.Abs(mLastCamLocalPos.x - movePosX) >= camParams.XMinOffSetSmooth && Mathf.Abs(mLastCamLocalPos.x - movePosX) < camParams.XMaxOffSetSmooth)
            {
                camOffset.x = Mathf.SmoothDamp(mLastCamLocalPos.x, movePosX, ref XVelocityIn, camParams.XSmoothIn, Mathf.Infinity, camParams.XSpeedIn * DeltaTime);
            }
            else if (Mathf.Abs(mLastCamLocalPos.x - movePosX) >= camParams.XMaxOffSetSmooth)
            {
                if (movePosX > mLastCamLocalPos.x)
                {
                    camOffset.x = Mathf.SmoothDamp(mLastCamLocalPos.x, mLastCamLocalPos.x + camParams.XMaxOffSetSmooth, ref XVelocityIn, camParams.XSmoothIn, Mathf.Infinity, camParams.XSpeedIn * DeltaTime);
                }
                else
                {
                    camOffset.x = Mathf.SmoothDamp(mLastCamLocalPos.x, mLastCamLocalPos.x - camParams.XMaxOffSetSmooth, ref XVelocityIn, camParams.XSmoothIn, Mathf.Infinity, camParams.XSpeedIn * DeltaTime);
                }
            }
        }

        if (camParams.YVelocityOpen)
        {
            if (Mathf.Abs(mLastCamLocalPos.y - movePosY) < camParams.YMinOffSetSmooth)
            {
                camOffset.y = mLastCamLocalPos.y;
            }
            else if (Mathf.Abs(mLastCamLocalPos.y - movePosY) >= camParams.YMinOffSetSmooth && Mathf.Abs(mLastCamLocalPos.y - movePosY) < camParams.YMaxOffSetSmooth)
            {
                camOffset.y = Mathf.SmoothDamp(mLastCamLocalPos.y, movePosY, ref YVelocityIn, camParams.YSmoothIn, Mathf.Infinity, camParams.YSpeedIn * DeltaTime);
            }
            else if (Mathf.Abs(mLastCamLocalPos.y - movePosY) >= camParams.YMaxOffSetSmooth)
            {
                if (movePosY > mLastCamLocalPos.y)
                {
                    camOffset.y = Mathf.SmoothDamp(mLastCamLocalPos.y, mLastCamLocalPos.y + camParams.YMaxOffSetSmooth, ref YVelocityIn, camParams.YSmoothIn, Mathf.Infinity, camParams.YSpeedIn * DeltaTime);

                }
                else
                {
                    camOffset.y = Mathf.SmoothDamp(mLastCamLocalPos.y, mLastCamLocalPos.y - camParams.YMaxOffSetSmooth, ref YVelocityIn, camParams.YSmoothIn, Mathf.Infinity, camParams.YSpeedIn * DeltaTime);
                }
            }
        }

        if (camParams.ZVelocityOpen)
        {
            if (Mathf.Abs(mLastCamLocalPos.z - movePosZ) < camParams.ZMinOffSetSmooth)
            {
                camOffset.z = mLastCamLocalPos.z;
            }
            else if (Mathf.Abs(mLastCamLocalPos.z - movePosZ) >= camParams.ZMinOffSetSmooth && Mathf.Abs(mLastCamLocalPos.z - movePosZ) < camParams.ZMaxOffSetSmooth)
            {
                camOffset.z = Mathf.SmoothDamp(mLastCamLocalPos.z, movePosZ, ref ZVelocityIn, camParams.ZSmoothIn, Mathf.Infinity, camParams.ZSpeedIn * DeltaTime);
            }
            else if (Mathf.Abs(mLastCamLocalPos.z - movePosZ) >= camParams.ZMaxOffSetSmooth)
            {
                if (movePosZ > mLastCamLocalPos.z)
                {
                    camOffset.z = Mathf.SmoothDamp(mLastCamLocalPos.z, mLastCamLocalPos.z + camParams.ZMaxOffSetSmooth, ref ZVelocityIn, camParams.ZSmoothIn, Mathf.Infinity, camParams.ZSpeedIn * DeltaTime);
                }
                else
                {
                    camOffset.z = Mathf.SmoothDamp(mLastCamLocalPos.z, mLastCamLocalPos.z - camParams.ZMaxOffSetSmooth, ref ZVelocityIn, camParams.ZSmoothIn, Mathf.Infinity, camParams.ZSpeedIn * DeltaTime);
                }
            }
        }

        camOffset.x = Mathf.Clamp(camOffset.x, camParams.CameraOffset.x + camParams.XMinOffSetPos, camParams.CameraOffset.x + camParams.XMaxOffSetPos);
        camOffset.y = Mathf.Clamp(camOffset.y, camParams.CameraOffset.y + camParams.YMinOffSetPos, camParams.CameraOffset.y + camParams.YMaxOffSetPos);
        camOffset.z = Mathf.Clamp(camOffset.z, camParams.CameraOffset.z + camParams.ZMinOffSetPos, camParams.CameraOffset.z + camParams.ZMaxOffSetPos);
        
        mLastLocalSpeed.Set(upDotSpeed, rightDotSpeed, fwdDotSpeed);
        mLastCamLocalPos.Set(camOffset.x, camOffset.y, camOffset.z);
        
        float NorSpeedBlendWeight = 0;
        if (VSize(ref localVelocity) > 2.0f)
        {
            NorSpeedBlendWeight = Mathf.Sqrt(Mathf.Clamp(VSize(ref localVelocity) / camParams.FullSpeed + 0.01f, 0.01f, 1.1f));
        }

        NorSpeedBlendWeight = lastBlendWeight + NssTools.Sign(NorSpeedBlendWeight - lastBlendWeight, NorSpeedBlendWeight * DeltaTime) * camParams.BlendSpeed * DeltaTime;
        NorSpeedBlendWeight -= CutingDriftingDistanceBlendWeight;
        NorSpeedBlendWeight = Mathf.Clamp01(NorSpeedBlendWeight);

        lastBlendWeight = NorSpeedBlendWeight;

        ////经过最大移动距离限制后，分析投射到camForward、dstUp、dstRight铺助修改
        Vector3 camForwardOffset = Vector3.zero;

        Vector3 movePos = camOffset + camForwardOffset;

        Vector3 sumZ = mInnerCamForward * movePos.z;
        Vector3 sumY = dstUp * movePos.y;
        Vector3 sumX = dstRight * movePos.x;

        camOffset.Set(camParams.LookAtOffset.x, camParams.LookAtOffset.y, camParams.LookAtOffset.z);
        Vector3 lookAtOffset = camOffset + camForwardOffset;

        camOffset.Set(camParams.FullSpeedLookAtOffset.x, camParams.FullSpeedLookAtOffset.y, camParams.FullSpeedLookAtOffset.z);
        Vector3 fulloffset = camOffset + camForwardOffset;

        Vector3 cambleoffset = Vector3.Lerp(lookAtOffset, fulloffset, NorSpeedBlendWeight);

        Vector3 sumDstZ = dstForward * cambleoffset.z;
        Vector3 sumDstY = dstUp * cambleoffset.y;
        Vector3 sumDstX = dstRight * cambleoffset.x;

        Vector3 dstLocation = mInnerCarLocation + sumZ + sumY + sumX;
        Vector3 dstLookAtLocation = mInnerCarLocation + sumDstZ + sumDstY + sumDstX;

        Quaternion dstSlerpRot = Quaternion.LookRotation(localVelocity, dstUp);

        Quaternion finalRot = camParams.GetTransform().rotation;

        //根据漂移角
        Quaternion vehicleRt = ((NssVehicleBaseECU)TrackVehicle.ECU).GetVehicleRotation();
        Quaternion invVehicle = (Quaternion.Inverse(vehicleRt));
        Quaternion curRotation = (invVehicle) * finalRot;

        //自定义相机转向插补逻辑
        Vector3 cssV = (cambleoffset - movePos);
        Quaternion dstRotation = Quaternion.FromToRotation(mForward, cssV);

        float x = 0;
        float camEqX = curRotation.eulerAngles.x;

        float xAbsDelta = Mathf.Min(Mathf.Abs(curRotation.eulerAngles.x - dstRotation.eulerAngles.x),
            Mathf.Abs(curRotation.eulerAngles.x - 360 - dstRotation.eulerAngles.x),
            Mathf.Abs(curRotation.eulerAngles.x + 360 - dstRotation.eulerAngles.x));

#if UNITY_EDITOR
        camParams.XdegreeDeltaVal = Mathf.Abs(NssTools.FindDegreeDeltaAngle(curRotation.eulerAngles.x, dstRotation.eulerAngles.x));
#endif

        if (xAbsDelta < camParams.XMinOffSetR)
        {
            x = curRotation.eulerAngles.x;
        }
        else if (xAbsDelta >= camParams.XMinOffSetR && xAbsDelta < camParams.XMaxOffSetR)
        {
            x = Mathf.SmoothDampAngle(curRotation.eulerAngles.x, dstRotation.eulerAngles.x, ref camParams.XRVelocityIn, camParams.XRSmoothIn, Mathf.Infinity, camParams.XRSpeedIn * DeltaTime);
        }
        else
        {
            if (xAbsDelta == Mathf.Abs(curRotation.eulerAngles.x - dstRotation.eulerAngles.x))
            {
                camEqX = dstRotation.eulerAngles.x > curRotation.eulerAngles.x ? Mathf.Clamp(camEqX, camEqX + camParams.XMinOffSetR, camEqX + camParams.XMaxOffSetR) : Mathf.Clamp(camEqX, camEqX - camParams.XMaxOffSetR, camEqX - camParams.XMinOffSetR);
            }
            else if (xAbsDelta == Mathf.Abs(curRotation.eulerAngles.x - 360 - dstRotation.eulerAngles.x))
            {
                camEqX = Mathf.Clamp(camEqX, camEqX + camParams.XMinOffSetR, camEqX + camParams.XMaxOffSetR);
            }
            else if (xAbsDelta == Mathf.Abs(curRotation.eulerAngles.x + 360 - dstRotation.eulerAngles.x))
            {
                camEqX = Mathf.Clamp(camEqX, camEqX - camParams.XMaxOffSetR, camEqX - camParams.XMinOffSetR);
            }

            if (camEqX >= 360)
            {
                camEqX -= 360;
            }
            else if (camEqX < 0)
            {
                camEqX += 360;
            }

            x = Mathf.SmoothDampAngle(curRotation.eulerAngles.x, camEqX, ref camParams.XRVelocityIn, camParams.XRSmoothIn, Mathf.Infinity, camParams.XRSpeedIn * DeltaTime);

#if UNITY_EDITOR
            camParams.XdegreeDeltaVal = Mathf.Abs(NssTools.FindDegreeDeltaAngle(camEqX, dstRotation.eulerAngles.x));
#endif

        }


        float y = 0;
        float camEqY = curRotation.eulerAngles.y;

        float yAbsDelta = Mathf.Min(Mathf.Abs(curRotation.eulerAngles.y - dstRotation.eulerAngles.y),
             Mathf.Abs(curRotation.eulerAngles.y - 360 - dstRotation.eulerAngles.y),
             Mathf.Abs(curRotation.eulerAngles.y + 360 - dstRotation.eulerAngles.y));

#if UNITY_EDITOR
            camParams.YdegreeDeltaVal = Mathf.Abs(NssTools.FindDegreeDeltaAngle(curRotation.eulerAngles.y, dstRotation.eulerAngles.y));
#endif

        if (yAbsDelta < camParams.YMinOffSetR)
        {
            y = curRotation.eulerAngles.y;
        }
        else if (yAbsDelta >= camParams.YMinOffSetR && yAbsDelta < camParams.YMaxOffSetR)
        {
            y = Mathf.SmoothDampAngle(curRotation.eulerAngles.y, dstRotation.eulerAngles.y, ref camParams.YRVelocityIn, camParams.YRSmoothIn, Mathf.Infinity, camParams.YRSpeedIn * DeltaTime);
        }
        else
        {
            if (yAbsDelta == Mathf.Abs(curRotation.eulerAngles.y - dstRotation.eulerAngles.y))
            {
                camEqY = dstRotation.eulerAngles.y > curRotation.eulerAngles.y ? Mathf.Clamp(camEqY, camEqY + camParams.YMinOffSetR, camEqY + camParams.YMaxOffSetR) : Mathf.Clamp(camEqY, camEqY - camParams.YMaxOffSetR, camEqY - camParams.YMinOffSetR);
            }
            else if (yAbsDelta == Mathf.Abs(curRotation.eulerAngles.y - 360 - dstRotation.eulerAngles.y))
            {
                camEqY = Mathf.Clamp(camEqY, camEqY + camParams.YMinOffSetR, camEqY + camParams.YMaxOffSetR);
            }
            else if (yAbsDelta == Mathf.Abs(curRotation.eulerAngles.y + 360 - dstRotation.eulerAngles.y))
            {
                camEqY = Mathf.Clamp(camEqY, camEqY - camParams.YMaxOffSetR, camEqY - camParams.YMinOffSetR);
            }

            if (camEqY >= 360)
            {
                camEqY -= 360;
            }
            else if (camEqY < 0)
            {
                camEqY += 360;
            }

            y = Mathf.SmoothDampAngle(curRotation.eulerAngles.y, camEqY, ref camParams.YRVelocityIn, camParams.YRSmoothIn, Mathf.Infinity, camParams.YRSpeedIn * DeltaTime);

#if UNITY_EDITOR
            camParams.YdegreeDeltaVal = Mathf.Abs(NssTools.FindDegreeDeltaAngle(camEqY, dstRotation.eulerAngles.y));
#endif

        }

        float z = 0;
        float camEqZ = curRotation.eulerAngles.z;

        float zAbsDelta = Mathf.Min(Mathf.Abs(curRotation.eulerAngles.z - dstRotation.eulerAngles.z),
            Mathf.Abs(curRotation.eulerAngles.z - 360 - dstRotation.eulerAngles.z),
            Mathf.Abs(curRotation.eulerAngles.z + 360 - dstRotation.eulerAngles.z));

#if UNITY_EDITOR
            camParams.ZdegreeDeltaVal = Mathf.Abs(NssTools.FindDegreeDeltaAngle(curRotation.eulerAngles.z, dstRotation.eulerAngles.z));
#endif

        if (zAbsDelta < camParams.ZMinOffSetR)
        {
            z = curRotation.eulerAngles.z;
        }
        else if (zAbsDelta >= camParams.ZMinOffSetR && zAbsDelta < camParams.ZMaxOffSetR)
        {
            z = Mathf.SmoothDampAngle(curRotation.eulerAngles.z, dstRotation.eulerAngles.z, ref camParams.ZRVelocityIn, camParams.ZRSmoothIn, Mathf.Infinity, camParams.ZRSpeedIn * DeltaTime);
        }
        else
        {
            if (zAbsDelta == Mathf.Abs(curRotation.eulerAngles.z - dstRotation.eulerAngles.z))
            {
                camEqZ = dstRotation.eulerAngles.z > curRotation.eulerAngles.z ? Mathf.Clamp(camEqZ, camEqZ + camParams.ZMinOffSetR, camEqZ + camParams.ZMaxOffSetR) : Mathf.Clamp(camEqZ, camEqZ - camParams.ZMaxOffSetR, camEqZ - camParams.ZMinOffSetR);
            }
            else if (zAbsDelta == Mathf.Abs(curRotation.eulerAngles.z - 360 - dstRotation.eulerAngles.z))
            {
                camEqZ = Mathf.Clamp(camEqZ, camEqZ + camParams.ZMinOffSetR, camEqZ + camParams.ZMaxOffSetR);
            }
            else if (zAbsDelta == Mathf.Abs(curRotation.eulerAngles.z + 360 - dstRotation.eulerAngles.z))
            {
                camEqZ = Mathf.Clamp(camEqZ, camEqZ - camParams.ZMaxOffSetR, camEqZ - camParams.ZMinOffSetR);
            }

            if (camEqZ >= 360)
            {
                camEqZ -= 360;
            }
            else if (camEqZ < 0)
            {
                camEqZ += 360;
            }

            z = Mathf.SmoothDampAngle(curRotation.eulerAngles.z, camEqZ, ref camParams.ZRVelocityIn, camParams.ZRSmoothIn, Mathf.Infinity, camParams.ZRSpeedIn * DeltaTime);

#if UNITY_EDITOR
            camParams.ZdegreeDeltaVal = Mathf.Abs(NssTools.FindDegreeDeltaAngle(camEqZ, dstRotation.eulerAngles.z));
#endif
        }


        x = x < 180 ? Mathf.Clamp(x, 0, camParams.XMaxOffSetRGlobal) : Mathf.Clamp(x, camParams.XMinOffSetRGlobal, 360);
        y = y < 180 ? Mathf.Clamp(y, 0, camParams.YMaxOffSetRGlobal) : Mathf.Clamp(y, camParams.YMinOffSetRGlobal, 360);
        z = z < 180 ? Mathf.Clamp(z, 0, camParams.ZMaxOffSetRGlobal) : Mathf.Clamp(z, camParams.ZMinOffSetRGlobal, 360);

        if (!camParams.XSmoothOpen)
        {
            x = dstRotation.eulerAngles.x;
        }
        if (!camParams.YSmoothOpen)
        {
            y = dstRotation.eulerAngles.y;
        }
        if (!camParams.ZSmoothOpen)
        {
            z = dstRotation.eulerAngles.z;
        }

        Quaternion camRotEuler = Quaternion.Euler(x, y, z);

        Quaternion dstCamRotation = vehicleRt*camRotEuler;

        //fov
        float speedingFovK = TrackVehicle.ECU.ReadVehicleExtraAccelerateVal();
        if (Mathf.Abs(speedingFovK) < SMALL_VAL)
        {
            mAdditionBoosterFOVRate = Mathf.Lerp(mAdditionBoosterFOVRate, 0, camParams.BoostFOVDecSpeed * DeltaTime);
        }
        else
        {
            mAdditionBoosterFOVRate = Mathf.Lerp(mAdditionBoosterFOVRate, 1, camParams.BoostFOVIncSpeed * DeltaTime);
        }

        float fov = camParams.StoppedFOV +
                ((camParams.FullSpeedFOV - camParams.StoppedFOV) * NorSpeedBlendWeight) +
                camParams.AdditionBoostFOV * Mathf.Clamp01(mAdditionBoosterFOVRate);

        camParams.GetTransform().position = dstLocation;
        camParams.GetTransform().rotation = dstCamRotation;

        camParams.GetCamera().fieldOfView = fov;

        mUpdateCounter++;
        bLastDriftStatus = false;
        return;
    }

    private Vector3 _CalcuSteerOffset(Vector3 rightDir, float rightVal, float delayLen, float delaySpeed, float deltaTime)
    {
        mDstSteerOffset = rightDir * rightVal * delayLen;
        if (Mathf.Abs(rightVal) < SMALL_VAL)
        {
            mInnerSteerOffset = Vector3.Lerp(mInnerSteerOffset, Vector3.zero, delaySpeed * deltaTime);
        }
        else
        {
            //本次进帧跟上次的差距
            float delta = (mInnerSteerOffset - mDstSteerOffset).magnitude;
            if (delta < SMALL_VAL)
            {
                mInnerSteerOffset = Vector3.Lerp(mInnerSteerOffset, mDstSteerOffset, delaySpeed * deltaTime);
            }
            else
            {
                mInnerSteerOffset = Vector3.Lerp(mInnerSteerOffset, mDstSteerOffset, delaySpeed * deltaTime);
            }
        }

        return mInnerSteerOffset;
    }

    float VSize(ref Vector3 v)
    {
        return v.magnitude;
    }
}
