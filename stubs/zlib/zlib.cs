// Replacement for zlib: compress/uncompress in the zlib format (RFC 1950), handed on to System.IO.Compression.ZLibStream.
using System;
using System.IO;
using System.IO.Compression;

public static class zlib
{
    public const int Z_OK = 0;
    public const int Z_DATA_ERROR = -3;
    public const int Z_BUF_ERROR = -5;

    // destLen carries the room in dest and comes back as the compressed length.
    public static int Compress(byte[] dest, ref ulong destLen, byte[] source, ulong sourceLen)
    {
        int srcLen = (int)Math.Min(sourceLen, (ulong)source.Length);
        MemoryStream packed = new MemoryStream();
        using (ZLibStream z = new ZLibStream(packed, CompressionLevel.Optimal, true))
        {
            z.Write(source, 0, srcLen);
        }
        ulong room = Math.Min(destLen, (ulong)dest.Length);
        if ((ulong)packed.Length > room)
        {
            return Z_BUF_ERROR;
        }
        packed.Position = 0;
        packed.Read(dest, 0, (int)packed.Length);
        destLen = (ulong)packed.Length;
        return Z_OK;
    }

    // destLen carries the room in dest and comes back as the plain length; when the room runs out,
    // dest is filled, destLen equals the room and Z_BUF_ERROR is returned.
    public static int UnCompress(byte[] dest, ref ulong destLen, byte[] source, ulong sourceLen)
    {
        int srcLen = (int)Math.Min(sourceLen, (ulong)source.Length);
        int room = (int)Math.Min(destLen, (ulong)dest.Length);
        int written = 0;
        try
        {
            using (ZLibStream z = new ZLibStream(new MemoryStream(source, 0, srcLen, false), CompressionMode.Decompress))
            {
                while (written < room)
                {
                    int n = z.Read(dest, written, room - written);
                    if (n == 0)
                    {
                        destLen = (ulong)written;
                        return Z_OK;
                    }
                    written += n;
                }
                bool more = z.ReadByte() >= 0;
                destLen = (ulong)written;
                return more ? Z_BUF_ERROR : Z_OK;
            }
        }
        catch (InvalidDataException)
        {
            destLen = 0;
            return Z_DATA_ERROR;
        }
    }
}
