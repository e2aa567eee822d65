using UnityEngine;

/// <summary>
/// Put on the model of the player's drift car: whatever scene object the car's colliders touch
/// (N2O pickups, scenery, scene triggers carrying an NssCollisionBaseObject) hears of the hit,
/// with the car's root object as the source.
/// </summary>
public class NssVehicleCollider : MonoBehaviour
{
    GameObject SourceObject
    {
        get
        {
            IVehicleMgr vehicleMgr = GamePub.GetInstance().GetModule<IVehicleMgr>();
            IVehicle vehicle = vehicleMgr != null ? vehicleMgr.GetVehicleByModelObject(gameObject) : null;
            return vehicle != null ? vehicle.GetRootGO() : gameObject;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        NotifyHit(other, new RaycastHit());
    }

    void NotifyHit(Collider other, RaycastHit hitInfo)
    {
        if (other == null)
        {
            return;
        }
        NssCollisionBaseObject target = other.GetComponent<NssCollisionBaseObject>();
        if (target != null)
        {
            target.ProcessHit(SourceObject, hitInfo);
        }
    }
}
