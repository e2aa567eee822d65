/// <summary>
/// Config of an NPC that dashes away when the player cuts past it: on top of the steering NPC
/// config, how many times it overtakes the player again, how it picks the items it throws and the
/// chance that the first throw is the list's first item.
/// </summary>
public class ssSpeedUpOnCutNpcConfig : ssStreeringNpcConfig
{
    public int surpassTime = 2;
    public ssObjThrowerBehaviour.ThrowType throwType = ssObjThrowerBehaviour.ThrowType.ETT_Sequence;
    public float throwFirstProbability = 0f;

    public override void Load(byte[] data, ref int offset)
    {
        base.Load(data, ref offset);
        surpassTime = ReadInt(data, ref offset, surpassTime);
        throwType = (ssObjThrowerBehaviour.ThrowType)ReadInt(data, ref offset, (int)throwType);
        throwFirstProbability = ReadFloat(data, ref offset, throwFirstProbability);
    }
}
