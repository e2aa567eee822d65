/// <summary>
/// The player's possession state: whether the player now drives a possessed NPC car, for how
/// long a possession may last, and the player's own car meanwhile.
/// </summary>
[System.Serializable]
public class PlayerPossess
{
    [System.NonSerialized]
    public bool bPossessNPC;
    /// <summary>
    /// Seconds a possession may last.
    /// </summary>
    public float MaxPossessTime;
    /// <summary>
    /// The car is the player's own (native) car, not a possessed one.
    /// </summary>
    public bool Native = true;
    /// <summary>
    /// The player's own car while another is possessed.
    /// </summary>
    [System.NonSerialized]
    public ssPlayerVehicle Self;
}
