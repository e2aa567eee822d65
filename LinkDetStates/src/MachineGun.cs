using UnityEngine;

/// <summary>
/// The war god fighter's machine gun: while shooting is enabled it fires along its forward
/// direction at a fixed rate and destroys the NPC car it hits.
/// </summary>
public class MachineGun : MonoBehaviour
{
    public bool EnableShooting = true;
    public float Range = 80f;
    public float FireInterval = 0.25f;
    public GameObject MuzzleEffect;

    float mNextFireTime;

    void Update()
    {
        if (MuzzleEffect != null && MuzzleEffect.active != EnableShooting)
        {
            MuzzleEffect.SetActiveRecursively(EnableShooting);
        }
        if (!EnableShooting || Time.time < mNextFireTime)
        {
            return;
        }
        mNextFireTime = Time.time + FireInterval;
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, Range, ssVehicle.Layer))
        {
            ssNPCVehicle npc = hit.transform.GetComponent<ssNPCVehicle>();
            if (npc != null)
            {
                npc.DestroyNPCCar(2.0f, true, false, DestroyType.EDT_MACHINEGUN);
            }
        }
    }
}
