using UnityEngine;

/// <summary>
/// Base of the track pieces with their own behaviour (bridges, incline planes): puts its random
/// pickups once when it starts and hands vehicles entering and leaving its trigger to the piece.
/// </summary>
public class TrackMisc : MonoBehaviour
{
    protected Transform selfTrans;
    bool mPickupItemsPut;

    protected virtual void Awake()
    {
        selfTrans = transform;
    }

    protected virtual void Start()
    {
        if (!mPickupItemsPut)
        {
            PutRandomPickupItem();
        }
    }

    protected virtual void Update()
    {
    }

    protected virtual void OnDestroy()
    {
        mPickupItemsPut = false;
    }

    /// <summary>
    /// Puts the piece's pickups; the base marks them as put so it happens once.
    /// </summary>
    protected virtual void PutRandomPickupItem()
    {
        mPickupItemsPut = true;
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        ssVehicle vehicle = other.transform.GetComponent<ssVehicle>();
        if (vehicle != null)
        {
            _OnTriggerEnter(vehicle);
        }
    }

    protected virtual void OnTriggerExit(Collider other)
    {
        ssVehicle vehicle = other.transform.GetComponent<ssVehicle>();
        if (vehicle != null)
        {
            _OnTriggerExit(vehicle);
        }
    }

    protected virtual void _OnTriggerEnter(ssVehicle vehicle)
    {
    }

    protected virtual void _OnTriggerExit(ssVehicle vehicle)
    {
    }

    /// <summary>
    /// Sends an NPC car one lane over, toward the middle of the track (either way from the
    /// middle lane).
    /// </summary>
    protected void NPCTurnChannel(ssVehicle npc)
    {
        if (npc == null)
        {
            return;
        }
        int channel = npc.CurrentSubTrack;
        int step = channel > 0 ? -1 : channel < 0 ? 1 : (Random.Range(0, 2) == 0 ? -1 : 1);
        int edge = Mathf.RoundToInt(npc.TrackWidth);
        npc.TargetSubTrack = Mathf.Clamp(channel + step, -edge, edge);
    }
}
