// Replacement for TConnd: the symmetric cipher of the game-server link (TEA, 128-bit key, CBC with a random first block).
using System;
using System.Security.Cryptography;

public static class TConndUtil
{
    const uint kDelta = 0x9E3779B9;
    const int kRounds = 32;

    // Cipher text: one random block, then the CBC blocks of [4-byte big-endian plain length][plain][zero padding].
    public static bool oi_symmetry_encrypt2(byte[] src, int srcLen, byte[] key, byte[] dest, ref int destLen)
    {
        if (src == null || key == null || key.Length < 16 || dest == null || srcLen < 0 || srcLen > src.Length)
        {
            destLen = 0;
            return false;
        }
        int bodyLen = ((4 + srcLen + 7) / 8) * 8;
        int total = 8 + bodyLen;
        if (total > dest.Length)
        {
            destLen = 0;
            return false;
        }
        uint[] k = KeyWords(key);
        byte[] block = new byte[8];
        RandomNumberGenerator.Fill(block);
        uint prev0, prev1;
        Encipher(ReadU32(block, 0), ReadU32(block, 4), k, out prev0, out prev1);
        WriteU32(dest, 0, prev0);
        WriteU32(dest, 4, prev1);
        for (int off = 0; off < bodyLen; off += 8)
        {
            for (int i = 0; i < 8; i++)
            {
                int p = off + i;
                byte b;
                if (p < 4) b = (byte)(srcLen >> (8 * (3 - p)));
                else if (p - 4 < srcLen) b = src[p - 4];
                else b = 0;
                block[i] = b;
            }
            Encipher(ReadU32(block, 0) ^ prev0, ReadU32(block, 4) ^ prev1, k, out prev0, out prev1);
            WriteU32(dest, 8 + off, prev0);
            WriteU32(dest, 12 + off, prev1);
        }
        destLen = total;
        return true;
    }

    // destLen carries the room in dest and comes back as the plain length; false when the text is not ours or does not fit.
    public static bool oi_symmetry_decrypt2(byte[] src, int srcLen, byte[] key, byte[] dest, ref int destLen)
    {
        if (src == null || key == null || key.Length < 16 || dest == null || srcLen < 16 || srcLen % 8 != 0 || srcLen > src.Length)
        {
            return false;
        }
        uint[] k = KeyWords(key);
        int bodyLen = srcLen - 8;
        byte[] plain = new byte[bodyLen];
        uint prev0 = ReadU32(src, 0);
        uint prev1 = ReadU32(src, 4);
        for (int off = 0; off < bodyLen; off += 8)
        {
            uint c0 = ReadU32(src, 8 + off);
            uint c1 = ReadU32(src, 12 + off);
            uint p0, p1;
            Decipher(c0, c1, k, out p0, out p1);
            WriteU32(plain, off, p0 ^ prev0);
            WriteU32(plain, off + 4, p1 ^ prev1);
            prev0 = c0;
            prev1 = c1;
        }
        int len = (int)ReadU32(plain, 0);
        int room = Math.Min(destLen, dest.Length);
        if (len < 0 || len > bodyLen - 4 || ((4 + len + 7) / 8) * 8 != bodyLen || len > room)
        {
            return false;
        }
        for (int i = 4 + len; i < bodyLen; i++)
        {
            if (plain[i] != 0) return false;
        }
        Buffer.BlockCopy(plain, 4, dest, 0, len);
        destLen = len;
        return true;
    }

    static void Encipher(uint v0, uint v1, uint[] k, out uint r0, out uint r1)
    {
        uint sum = 0;
        for (int i = 0; i < kRounds; i++)
        {
            sum += kDelta;
            v0 += ((v1 << 4) + k[0]) ^ (v1 + sum) ^ ((v1 >> 5) + k[1]);
            v1 += ((v0 << 4) + k[2]) ^ (v0 + sum) ^ ((v0 >> 5) + k[3]);
        }
        r0 = v0;
        r1 = v1;
    }

    static void Decipher(uint v0, uint v1, uint[] k, out uint r0, out uint r1)
    {
        uint sum = unchecked(kDelta * kRounds);
        for (int i = 0; i < kRounds; i++)
        {
            v1 -= ((v0 << 4) + k[2]) ^ (v0 + sum) ^ ((v0 >> 5) + k[3]);
            v0 -= ((v1 << 4) + k[0]) ^ (v1 + sum) ^ ((v1 >> 5) + k[1]);
            sum -= kDelta;
        }
        r0 = v0;
        r1 = v1;
    }

    static uint[] KeyWords(byte[] key)
    {
        return new uint[] { ReadU32(key, 0), ReadU32(key, 4), ReadU32(key, 8), ReadU32(key, 12) };
    }

    static uint ReadU32(byte[] b, int off)
    {
        return (uint)(b[off] << 24 | b[off + 1] << 16 | b[off + 2] << 8 | b[off + 3]);
    }

    static void WriteU32(byte[] b, int off, uint v)
    {
        b[off] = (byte)(v >> 24);
        b[off + 1] = (byte)(v >> 16);
        b[off + 2] = (byte)(v >> 8);
        b[off + 3] = (byte)v;
    }
}
