/*
 * Tuning data for NssFollowVehicleCamera, plus cached lookups of the Transform and Camera on the
 * same GameObject. Each frame the camera reads several groups of values from here: the base
 * offset, the per-axis velocity and acceleration coefficients, the dead-zone and step limits, the
 * position clamps, the turn rate and the FOV settings.
 */
using UnityEngine;


public class NssFollowVehicleCamParams : MonoBehaviour
{
    protected Transform mTransform;

    protected Camera mCamera;


    /// <summary>
    /// Per-axis switches; when one is off, NssFollowVehicleCamera keeps that axis at the raw
    /// CameraOffset value.
    /// </summary>
    public bool XVelocityOpen;
    public bool YVelocityOpen;
    public bool ZVelocityOpen;

    public bool XSmoothOpen;
    public float XRVelocityIn;
    public bool YSmoothOpen;
    public float YRVelocityIn;
    public bool ZSmoothOpen;
    public float ZRVelocityIn;

    /// <summary>
    /// NormalRateYaw times the frame time is the Slerp fraction used both for the lagged forward
    /// axis and for the camera rotation; 4.5 at 50 fps gives 0.09 per frame.
    /// </summary>
    public float NormalRateYaw = 4.5f;
    public float NormalRateRotate = 3.0f;
    public float FullSpeed = 40;

    public float BlendSpeed = 1.0f;

    //fov
    public float StoppedFOV = 60.0f;
    public float FullSpeedFOV = 65.0f;
    public float AdditionBoostFOV = 10.0f;
    public float BoostFOVIncSpeed = 5.0f;
    public float BoostFOVDecSpeed = 3.0f;


    /// <summary>
    /// Offset from the vehicle: x runs along its right axis, y along its up axis, and z along the
    /// lagged forward axis, so a negative z places the camera behind the vehicle.
    /// </summary>
    public Vector3 CameraOffset = new Vector3(0, 2.31f, -6.56f);
    public Vector3 LookAtOffset = new Vector3(0, 1.06f, 0);
    public Vector3 FullSpeedLookAtOffset = new Vector3(0, 1.23f, 0);


    public float CamDelayLen = 1.2f;
    public float CamDelaySpeed = 1.8f;

    public float VelocityCoefx = 0.02f;
    public float AccelerationCoefx = 0.1f;
    public float XSmoothIn = 1.0f;
    public float XSpeedIn = 2.0f;
    public float XMinOffSetSmooth = 0.2f;
    public float XMaxOffSetSmooth = 0.5f;
    public float XMinOffSetPos = 0.2f;
    public float XMaxOffSetPos = 0.5f;
    public float VelocityCoefy = 0.02f;
    public float AccelerationCoefy = 0.1f;
    public float YSmoothIn = 2.0f;
    public float YSpeedIn = 5.0f;
    public float YMinOffSetSmooth = 0.2f;
    public float YMaxOffSetSmooth = 0.5f;
    public float YMinOffSetPos = 0.2f;
    public float YMaxOffSetPos = 0.5f;
    //front local
    public float VelocityCoefz = -0.02f;
    public float AccelerationCoefz = -0.1f;
    public float ZSmoothIn = 1.0f;
    public float ZSpeedIn = 2.0f;
    public float ZMinOffSetSmooth = 0.2f;
    public float ZMaxOffSetSmooth = 0.5f;
    public float ZMinOffSetPos = 0.2f;
    public float ZMaxOffSetPos = 0.5f;





    public float XRSmoothIn = 2.5f;
    public float XRSpeedIn = 9.0f;
    public float XMinOffSetR = 5;
    public float XMaxOffSetR = 15;

    public float XMinOffSetRGlobal = 5;
    public float XMaxOffSetRGlobal = 15;

    public float YRSmoothIn = 2.5f;
    public float YRSpeedIn = 9.0f;
    public float YMinOffSetR = 5;
    public float YMaxOffSetR = 15;

    public float YMinOffSetRGlobal = 5;
    public float YMaxOffSetRGlobal = 15;

    public float ZRSmoothIn = 2.5f;
    public float ZRSpeedIn = 9.0f;
    public float ZMinOffSetR = 5;
    public float ZMaxOffSetR = 15;

    public float ZMinOffSetRGlobal = 5;
    public float ZMaxOffSetRGlobal = 15;


    /// <summary>
    /// Fetched on first use and cached; it is fetched again whenever the cached reference compares
    /// equal to null.
    /// </summary>
    public Transform GetTransform()
    {
        if (mTransform == null)
            mTransform = GetComponent<Transform>();

        return mTransform;
    }

    public Camera GetCamera()
    {
        if (mCamera == null)
            mCamera = GetComponent<Camera>();

        return mCamera;
    }

}
