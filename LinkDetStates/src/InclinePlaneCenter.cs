/*
 * Ignores colliders tagged Tester; when an NPC vehicle enters this trigger, it calls
 * NPCTurnChannel on it.
 */
using UnityEngine;

public class InclinePlaneCenter : TrackMisc
{
    protected override void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Tester")) return;
        ssVehicle _v = other.transform.GetComponent<ssVehicle>();
        if (_v && _v.IsNPC())
        {
            NPCTurnChannel(_v);
        }
    }
}
