/// <summary>
/// Config of a theme track NPC: the damage it does to the player on contact, and how near the
/// player must come before it wakes up.
/// </summary>
public class ssNpcConfig : ssObjConfig
{
    public float collisionDamage = 0f;
    public float enableDistance = 300f;

    public override void Load(byte[] data, ref int offset)
    {
        collisionDamage = ReadFloat(data, ref offset, collisionDamage);
        enableDistance = ReadFloat(data, ref offset, enableDistance);
    }
}
