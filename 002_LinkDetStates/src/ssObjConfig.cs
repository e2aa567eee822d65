using System;
using System.Buffers.Binary;

/// <summary>
/// Base of the per-object configs that theme track formations carry as bytes (one config per
/// placed NPC or item; the brush gives a default). Load reads the fields in declaration order,
/// base class first, little-endian: float and int 4 bytes, bool 1 byte. Data that ends early
/// leaves the remaining fields at their defaults.
/// </summary>
public abstract class ssObjConfig
{
    public virtual void Load(byte[] data, ref int offset)
    {
    }

    protected static float ReadFloat(byte[] data, ref int offset, float defaultValue)
    {
        if (data == null || offset < 0 || offset + 4 > data.Length)
        {
            return defaultValue;
        }
        float value = BitConverter.Int32BitsToSingle(BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(data, offset, 4)));
        offset += 4;
        return value;
    }

    protected static int ReadInt(byte[] data, ref int offset, int defaultValue)
    {
        if (data == null || offset < 0 || offset + 4 > data.Length)
        {
            return defaultValue;
        }
        int value = BinaryPrimitives.ReadInt32LittleEndian(new ReadOnlySpan<byte>(data, offset, 4));
        offset += 4;
        return value;
    }

    protected static bool ReadBool(byte[] data, ref int offset, bool defaultValue)
    {
        if (data == null || offset < 0 || offset + 1 > data.Length)
        {
            return defaultValue;
        }
        bool value = data[offset] != 0;
        offset += 1;
        return value;
    }
}
