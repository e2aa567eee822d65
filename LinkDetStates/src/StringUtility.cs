using System;
using System.Text;

/// <summary>
/// Converts between strings and the protocol's fixed byte arrays, which hold NUL-terminated UTF-8.
/// </summary>
public class StringUtility
{
    /// <summary>
    /// Decodes the bytes before the first 0 (all of them when there is none). Null gives "".
    /// </summary>
    public static string UTF8BytesToString(ref byte[] bytes)
    {
        if (bytes == null)
        {
            return string.Empty;
        }
        int len = Array.IndexOf(bytes, (byte)0);
        if (len < 0)
        {
            len = bytes.Length;
        }
        return Encoding.UTF8.GetString(bytes, 0, len);
    }

    /// <summary>
    /// The UTF-8 bytes of str, without a terminator (null gives an empty array).
    /// </summary>
    public static byte[] StringToUTF8Bytes(string str)
    {
        if (str == null)
        {
            return new byte[0];
        }
        return Encoding.UTF8.GetBytes(str);
    }

    /// <summary>
    /// Copies str into the fixed array dest as a C string: at most dest.Length - 1 bytes, cut only
    /// at a character boundary, then a 0. The rest of dest is cleared.
    /// </summary>
    public static void StringToUTF8Bytes(string str, ref byte[] dest)
    {
        if (dest == null || dest.Length == 0)
        {
            return;
        }
        byte[] src = StringToUTF8Bytes(str);
        int count = Math.Min(src.Length, dest.Length - 1);
        // A UTF-8 continuation byte (10xxxxxx) at the cut means a character would be split.
        while (count > 0 && count < src.Length && (src[count] & 0xC0) == 0x80)
        {
            count--;
        }
        Buffer.BlockCopy(src, 0, dest, 0, count);
        Array.Clear(dest, count, dest.Length - count);
    }
}
