/// <summary>
/// Whether the player can take over an NPC car; the class remembers the NPC car taken over in the
/// current race.
/// </summary>
[System.Serializable]
public class NPCPossess
{
    public bool CanBePossessed;

    /// <summary>
    /// The NPC car the player took over, if any.
    /// </summary>
    public static ssNPCVehicle Possessed;

    /// <summary>
    /// A new race: no NPC car is taken over.
    /// </summary>
    public static void Reset()
    {
        Possessed = null;
    }
}
