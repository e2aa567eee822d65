using UnityEngine;

/// <summary>
/// Turns a mesh towards target yaw, pitch and roll angles (degrees). Each angle closes a share of
/// its remaining gap per second given by its speed and snaps once it is within a hundredth of a
/// degree, so callers can wait for Yaw == DestYaw.
/// </summary>
public class ssObjRotator
{
    private const float SnapAngle = 0.01f;

    public Transform target;

    public float Yaw;
    public float DestYaw;
    public float YawSpeed = 20f;

    public float Pitch;
    public float DestPitch;
    public float PitchSpeed = 10f;

    public float Roll;
    public float DestRoll;
    public float RollSpeed = 10f;

    public void Reset()
    {
        Yaw = DestYaw = 0f;
        Pitch = DestPitch = 0f;
        Roll = DestRoll = 0f;
        if (target != null)
        {
            target.localRotation = Quaternion.identity;
        }
    }

    private static float Approach(float current, float dest, float speed, float deltaTime)
    {
        if (current == dest)
        {
            return dest;
        }
        float next = current + (dest - current) * Mathf.Clamp01(speed * deltaTime);
        if (Mathf.Abs(dest - next) < SnapAngle)
        {
            next = dest;
        }
        return next;
    }

    /// <summary>
    /// Moves the angles one frame towards their targets and applies them to the target's local
    /// rotation.
    /// </summary>
    public void UpdateTargetRotation()
    {
        float dt = Time.deltaTime;
        Yaw = Approach(Yaw, DestYaw, YawSpeed, dt);
        Pitch = Approach(Pitch, DestPitch, PitchSpeed, dt);
        Roll = Approach(Roll, DestRoll, RollSpeed, dt);
        if (target != null)
        {
            target.localRotation = Quaternion.Euler(Pitch, Yaw, Roll);
        }
    }
}
