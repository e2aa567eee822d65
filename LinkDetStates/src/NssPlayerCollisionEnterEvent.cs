using UnityEngine;

/// <summary>
/// Put on a scene trigger volume (start and finish line, scene events): a drift car entering it
/// sends a collision event under TriggerName to the scene triggers.
/// </summary>
public class NssPlayerCollisionEnterEvent : MonoBehaviour
{
    public string TriggerName = string.Empty;

    void OnTriggerEnter(Collider other)
    {
        if (string.IsNullOrEmpty(TriggerName) || other == null)
        {
            return;
        }
        IVehicle vehicle = FindVehicle(other.gameObject);
        if (vehicle == null)
        {
            return;
        }
        EventParam e = new EventParam(NssEventType.CollisionEnter);
        e.mTriggerName = TriggerName;
        e.mSender = vehicle.GetRootGO();
        GamePub.GetInstance().SendGlobalEvent(e);
    }

    /// <summary>The drift car the collider belongs to, looked up from the collider up to the root.</summary>
    static IVehicle FindVehicle(GameObject go)
    {
        IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
        if (vehicleMgr == null)
        {
            return null;
        }
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            IVehicle vehicle = vehicleMgr.GetVehicleByGameObject(t.gameObject);
            if (vehicle != null)
            {
                return vehicle;
            }
        }
        return null;
    }
}
