/// <summary>
/// Random start items (StartGameData.dwRandItemID).
/// </summary>
public static class RandomItemCFG
{
    /// <summary>
    /// Random items that act in the race; each id is the buffer type it activates.
    /// </summary>
    public enum eRandomItemEffectID
    {
        SuperNitro = (int)EBufferType.EBT_RAND_ITEM_SUPER_NITRO,
        RandomGas = (int)EBufferType.EBT_RAND_ITEM_EMERGENT_GAS,
        MagnitudeStop = (int)EBufferType.EBT_RAND_ITEM_MAGNITUDE,
    }
}
