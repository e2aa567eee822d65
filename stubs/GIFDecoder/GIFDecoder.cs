// Replacement for GIFDecoder: decodes the first image of a GIF (87a/89a, LZW, interlace, transparency) into a Texture2D.
using System;
using UnityEngine;

public static class GIFDecoder
{
    // Null when the data is no GIF or is broken.
    public static Texture2D Decode(byte[] data)
    {
        if (data == null || data.Length < 13 || data[0] != 'G' || data[1] != 'I' || data[2] != 'F')
        {
            return null;
        }
        try
        {
            return DecodeFirstImage(data);
        }
        catch (IndexOutOfRangeException)
        {
            return null;
        }
    }

    static Texture2D DecodeFirstImage(byte[] d)
    {
        int screenW = U16(d, 6);
        int screenH = U16(d, 8);
        int packed = d[10];
        int pos = 13;
        Color32[] globalTable = null;
        if ((packed & 0x80) != 0)
        {
            globalTable = ReadTable(d, ref pos, 2 << (packed & 7));
        }
        int transparent = -1;
        while (pos < d.Length)
        {
            int block = d[pos++];
            if (block == 0x21)
            {
                int label = d[pos++];
                if (label == 0xF9 && d[pos] >= 4)
                {
                    transparent = (d[pos + 1] & 1) != 0 ? d[pos + 4] : -1;
                }
                SkipSubBlocks(d, ref pos);
            }
            else if (block == 0x2C)
            {
                int left = U16(d, pos), top = U16(d, pos + 2), w = U16(d, pos + 4), h = U16(d, pos + 6);
                int flags = d[pos + 8];
                pos += 9;
                Color32[] table = globalTable;
                if ((flags & 0x80) != 0)
                {
                    table = ReadTable(d, ref pos, 2 << (flags & 7));
                }
                if (table == null || w <= 0 || h <= 0)
                {
                    return null;
                }
                int minCodeSize = d[pos++];
                byte[] indices = Lzw(d, ref pos, minCodeSize, w * h);
                if (indices == null)
                {
                    return null;
                }
                if (screenW <= 0 || screenH <= 0)
                {
                    screenW = left + w;
                    screenH = top + h;
                }
                Color32[] pixels = new Color32[screenW * screenH];
                int[] rows = RowOrder(h, (flags & 0x40) != 0);
                for (int i = 0; i < h; i++)
                {
                    int sy = top + rows[i];
                    if (sy >= screenH) continue;
                    int texRow = screenH - 1 - sy; // texture rows run bottom-up
                    for (int x = 0; x < w; x++)
                    {
                        int sx = left + x;
                        if (sx >= screenW) continue;
                        int index = indices[i * w + x];
                        if (index == transparent || index >= table.Length) continue;
                        pixels[texRow * screenW + sx] = table[index];
                    }
                }
                Texture2D tex = new Texture2D(screenW, screenH, TextureFormat.RGBA32, false);
                tex.SetPixels32(pixels);
                tex.Apply();
                return tex;
            }
            else
            {
                return null; // trailer or garbage before any image
            }
        }
        return null;
    }

    // Decoded row i of the data is image row rows[i].
    static int[] RowOrder(int h, bool interlaced)
    {
        int[] rows = new int[h];
        if (!interlaced)
        {
            for (int i = 0; i < h; i++) rows[i] = i;
            return rows;
        }
        int n = 0;
        int[] starts = { 0, 4, 2, 1 };
        int[] steps = { 8, 8, 4, 2 };
        for (int pass = 0; pass < 4; pass++)
        {
            for (int y = starts[pass]; y < h; y += steps[pass]) rows[n++] = y;
        }
        return rows;
    }

    static byte[] Lzw(byte[] d, ref int pos, int minCodeSize, int count)
    {
        if (minCodeSize < 1 || minCodeSize > 11)
        {
            return null;
        }
        // Gather the sub-blocks into one stream.
        int start = pos, total = 0;
        while (d[pos] != 0)
        {
            total += d[pos];
            pos += d[pos] + 1;
        }
        pos++;
        byte[] stream = new byte[total];
        int p = start, o = 0;
        while (d[p] != 0)
        {
            Buffer.BlockCopy(d, p + 1, stream, o, d[p]);
            o += d[p];
            p += d[p] + 1;
        }

        byte[] output = new byte[count];
        int clear = 1 << minCodeSize, end = clear + 1;
        int[] prefix = new int[4096];
        byte[] suffix = new byte[4096];
        byte[] first = new byte[4096];
        byte[] stack = new byte[4097];
        for (int i = 0; i < clear; i++) { suffix[i] = (byte)i; first[i] = (byte)i; prefix[i] = -1; }
        int codeSize = minCodeSize + 1, next = end + 1, prev = -1;
        int bitBuf = 0, bitCount = 0, inPos = 0, outPos = 0;
        while (outPos < count)
        {
            while (bitCount < codeSize)
            {
                if (inPos >= stream.Length) return output; // short data: the rest stays index 0
                bitBuf |= stream[inPos++] << bitCount;
                bitCount += 8;
            }
            int code = bitBuf & ((1 << codeSize) - 1);
            bitBuf >>= codeSize;
            bitCount -= codeSize;
            if (code == clear)
            {
                codeSize = minCodeSize + 1;
                next = end + 1;
                prev = -1;
                continue;
            }
            if (code == end) break;
            int sp = 0;
            int cur = code;
            if (prev >= 0 && code >= next)
            {
                if (code > next) return null;
                stack[sp++] = first[prev]; // KwKwK case
                cur = prev;
            }
            else if (prev < 0 && code >= clear)
            {
                return null;
            }
            while (cur >= 0)
            {
                stack[sp++] = suffix[cur];
                cur = prefix[cur];
            }
            byte firstByte = stack[sp - 1];
            while (sp > 0 && outPos < count) output[outPos++] = stack[--sp];
            if (prev >= 0 && next < 4096)
            {
                prefix[next] = prev;
                suffix[next] = firstByte;
                first[next] = first[prev];
                next++;
                if (next == (1 << codeSize) && codeSize < 12) codeSize++;
            }
            prev = code;
        }
        return output;
    }

    static Color32[] ReadTable(byte[] d, ref int pos, int size)
    {
        Color32[] table = new Color32[size];
        for (int i = 0; i < size; i++)
        {
            table[i] = new Color32(d[pos], d[pos + 1], d[pos + 2], 255);
            pos += 3;
        }
        return table;
    }

    static void SkipSubBlocks(byte[] d, ref int pos)
    {
        while (d[pos] != 0) pos += d[pos] + 1;
        pos++;
    }

    static int U16(byte[] d, int o)
    {
        return d[o] | d[o + 1] << 8;
    }
}
