using UnityEngine;

/// <summary>
/// Chase camera of the player's drift car. Its three views (A, B, C) keep the camera's offset
/// direction and change the distance: A is the tuned distance, B farther back, C closer.
/// </summary>
public class NssFollowPlayerCamera : NssFollowVehicleCamera
{
    static readonly float[] ViewDistanceScale = { 1.0f, 1.3f, 0.8f };

    private Vector3 mBaseCameraOffset;
    private NssFollowVehicleType mType = NssFollowVehicleType.A;

    public NssFollowPlayerCamera()
    {
        if (mCamParams != null)
        {
            mBaseCameraOffset = mCamParams.CameraOffset;
        }
    }

    public override void SetFollowCameraType(NssFollowVehicleType t)
    {
        if (t < NssFollowVehicleType.A || t >= NssFollowVehicleType.TypeEnd || mCamParams == null)
        {
            return;
        }
        mType = t;
        mCamParams.CameraOffset = mBaseCameraOffset * ViewDistanceScale[(int)mType];
    }

    public override void Release()
    {
        if (mCamParams != null)
        {
            mCamParams.CameraOffset = mBaseCameraOffset;
        }
        base.Release();
    }
}
