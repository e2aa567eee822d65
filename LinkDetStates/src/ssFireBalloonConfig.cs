/// <summary>
/// Config of a fire balloon: on top of the NPC config, the way point it starts its flight from,
/// how it picks the items it drops and the chance that the first drop is the list's first item.
/// </summary>
public class ssFireBalloonConfig : ssNpcConfig
{
    public int wayIndex = 0;
    public ssObjThrowerBehaviour.ThrowType throwType = ssObjThrowerBehaviour.ThrowType.ETT_Sequence;
    public float throwFirstProbability = 0f;

    public override void Load(byte[] data, ref int offset)
    {
        base.Load(data, ref offset);
        wayIndex = ReadInt(data, ref offset, wayIndex);
        throwType = (ssObjThrowerBehaviour.ThrowType)ReadInt(data, ref offset, (int)throwType);
        throwFirstProbability = ReadFloat(data, ref offset, throwFirstProbability);
    }

    /// <summary>A config counts as present when it exists (the balloon tests it like a Unity object).</summary>
    public static implicit operator bool(ssFireBalloonConfig config)
    {
        return config != null;
    }
}
