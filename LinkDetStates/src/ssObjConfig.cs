using System;
using System.Buffers.Binary;
using System.Collections.Generic;

/// <summary>
/// Base of the per-object configs that theme track formations carry as bytes (one config per
/// placed NPC or item; the brush gives a default). Load reads the fields in declaration order,
/// base class first, little-endian: float and int 4 bytes, bool 1 byte. Data that ends early
/// leaves the remaining fields at their defaults.
/// MergeConfig builds that data from a placed object's config (entries of param index byte,
/// length as little-endian ushort, bytes) over its brush's default params.
/// </summary>
public abstract class ssObjConfig
{
    /// <summary>
    /// The params of an object in param index order: its own value where the config has one, the
    /// brush default otherwise.
    /// </summary>
    public static byte[] MergeConfig(byte[] config, Dictionary<int, byte[]> defaultConfig)
    {
        SortedDictionary<int, byte[]> merged = new SortedDictionary<int, byte[]>();
        if (defaultConfig != null)
        {
            foreach (KeyValuePair<int, byte[]> pair in defaultConfig)
            {
                merged[pair.Key] = pair.Value;
            }
        }
        if (config != null)
        {
            int offset = 0;
            while (offset + 3 <= config.Length)
            {
                int index = config[offset];
                int length = BinaryPrimitives.ReadUInt16LittleEndian(new ReadOnlySpan<byte>(config, offset + 1, 2));
                offset += 3;
                if (offset + length > config.Length)
                {
                    break;
                }
                byte[] value = new byte[length];
                Array.Copy(config, offset, value, 0, length);
                merged[index] = value;
                offset += length;
            }
        }
        List<byte> result = new List<byte>();
        foreach (byte[] value in merged.Values)
        {
            if (value != null)
            {
                result.AddRange(value);
            }
        }
        return result.ToArray();
    }

    public abstract void Load(byte[] data, ref int offset);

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
