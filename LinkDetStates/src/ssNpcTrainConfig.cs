/// <summary>
/// Config of an NPC train: on top of the NPC config, how many carriages follow the engine.
/// </summary>
public class ssNpcTrainConfig : ssNpcConfig
{
    public int carriageNum = 3;

    public override void Load(byte[] data, ref int offset)
    {
        base.Load(data, ref offset);
        carriageNum = ReadInt(data, ref offset, carriageNum);
    }
}
