/// <summary>
/// Config of a pirate ship: when it starts firing after appearing, how many salvoes it fires and
/// how far apart, and into how many lanes a salvo falls. Its shells do collisionDamage.
/// </summary>
public class ssPirateShipConfig : ssNpcConfig
{
    public float fireStartTime = 2f;
    public int fireTimes = 3;
    public float fireInterval = 2f;
    public int fireDensities = 2;

    public override void Load(byte[] data, ref int offset)
    {
        base.Load(data, ref offset);
        fireStartTime = ReadFloat(data, ref offset, fireStartTime);
        fireTimes = ReadInt(data, ref offset, fireTimes);
        fireInterval = ReadFloat(data, ref offset, fireInterval);
        fireDensities = ReadInt(data, ref offset, fireDensities);
    }
}
