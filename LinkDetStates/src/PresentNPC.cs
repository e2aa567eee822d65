using UnityEngine;

/// <summary>
/// Gift car in the traffic: the player runs it down without losing the combo, and the crash hands
/// the player the present this car carries (a buffer such as a boost or a shield).
/// </summary>
public class PresentNPC : ssNPCVehicle
{
    public EBufferType PresentBuffer = EBufferType.EBT_MINIBOOST;

    public override void DestroyNPCCar(float delay = 2.0f, bool NeedFire = false, bool NeedOther = false, DestroyType type = DestroyType.EDT_NORMAL, bool bForceEffect = false)
    {
        bool firstDestroy = !(bNormalDestroied || bPrepareDestroied) && gameObject.active;
        base.DestroyNPCCar(delay, NeedFire, NeedOther, type, bForceEffect);
        if (firstDestroy && ssBufferMgr.Instance != null && ssPlayerVehicle.Instance != null)
        {
            ssBufferMgr.Instance.ActiveBuffer(PresentBuffer, ssPlayerVehicle.Instance, Position, true, false);
        }
    }
}
