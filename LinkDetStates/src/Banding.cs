/*
 * When a live pickup is touched, copies this item's acceleration, max speed coefficient and nitro
 * flag into the shared accel-banding buffer, activates that buffer on the vehicle, and marks the
 * item spent so it fires only once.
 */
using UnityEngine;
/// <summary>
/// 绑带。
/// </summary>
public class Banding : ssPickupItem
{
    public bool bNeedNitroEffect = false;

    public float accel = 3f; //加速度
    public float MaxAccelSpeedCoef = 1.0f;
    public override void PickedUpBy(ssVehicle TheVehicle)
    {
        if (bAlive)
        {
            ssBufferMgr bufferMgr = ssGameWorld.Instance.BufferMgr;
            AccelBandingBuffer buffer = bufferMgr.GetBufferItem(EBufferType.EBT_ACCEL_BANDING) as AccelBandingBuffer;
            buffer.Acceleration = accel;
            buffer.MaxSpeedCoef = MaxAccelSpeedCoef;
            buffer.NitroEffect = bNeedNitroEffect;
            bufferMgr.ActiveBuffer(EBufferType.EBT_ACCEL_BANDING, TheVehicle,
                                    TheVehicle.selfTransform.position, true, false, -1, false, 0f, EBufferTriggerType.Normal);
            // The buffer object is shared, so the nitro flag is cleared after activation to keep
            // it from carrying into later activations.
            buffer.NitroEffect = false;
            bAlive = false;
        }
    }

}
