/// <summary>
/// Config of an NPC that steers across the lanes: on top of the NPC config, the speed it keeps
/// relative to the player.
/// </summary>
public class ssStreeringNpcConfig : ssNpcConfig
{
    public float deltaSpeedWithPlayer = 0f;

    public override void Load(byte[] data, ref int offset)
    {
        base.Load(data, ref offset);
        deltaSpeedWithPlayer = ReadFloat(data, ref offset, deltaSpeedWithPlayer);
    }
}
