// Replacement for JPGEncoder: encodes a Texture2D as a baseline JPEG (JFIF, 4:4:4, Huffman tables fitted to the image).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class JPGEncoder
{
    static readonly int[] sLumaQuant =
    {
        16, 11, 10, 16, 24, 40, 51, 61, 12, 12, 14, 19, 26, 58, 60, 55,
        14, 13, 16, 24, 40, 57, 69, 56, 14, 17, 22, 29, 51, 87, 80, 62,
        18, 22, 37, 56, 68, 109, 103, 77, 24, 35, 55, 64, 81, 104, 113, 92,
        49, 64, 78, 87, 103, 121, 120, 101, 72, 92, 95, 98, 112, 100, 103, 99,
    };
    static readonly int[] sChromaQuant = BuildChromaQuant();
    static readonly int[] sZigZag = BuildZigZag();
    static readonly double[,] sCos = BuildCos();

    readonly byte[] mBytes;

    // The encoding is done when the constructor returns.
    public bool isDone { get; private set; }

    public JPGEncoder(Texture2D texture, float quality)
    {
        mBytes = texture != null && texture.width > 0 && texture.height > 0 ? Encode(texture, quality) : null;
        isDone = true;
    }

    public byte[] GetBytes()
    {
        return mBytes;
    }

    static byte[] Encode(Texture2D texture, float quality)
    {
        int w = texture.width, h = texture.height;
        Color32[] pixels = texture.GetPixels32();
        int q = Mathf.Clamp((int)quality, 1, 100);
        int scale = q < 50 ? 5000 / q : 200 - 2 * q;
        int[][] quant = { ScaleQuant(sLumaQuant, scale), ScaleQuant(sChromaQuant, scale) };

        // Quantized blocks in zigzag order: for each 8x8 block, Y, Cb, Cr.
        int bw = (w + 7) / 8, bh = (h + 7) / 8;
        List<int[]> blocks = new List<int[]>(bw * bh * 3);
        double[][] plane = { new double[64], new double[64], new double[64] };
        for (int by = 0; by < bh; by++)
        {
            for (int bx = 0; bx < bw; bx++)
            {
                for (int i = 0; i < 64; i++)
                {
                    int x = Math.Min(bx * 8 + (i & 7), w - 1);
                    int yTop = Math.Min(by * 8 + (i >> 3), h - 1);
                    Color32 c = pixels[(h - 1 - yTop) * w + x]; // texture rows run bottom-up
                    plane[0][i] = 0.299 * c.r + 0.587 * c.g + 0.114 * c.b - 128;
                    plane[1][i] = -0.168736 * c.r - 0.331264 * c.g + 0.5 * c.b;
                    plane[2][i] = 0.5 * c.r - 0.418688 * c.g - 0.081312 * c.b;
                }
                for (int comp = 0; comp < 3; comp++)
                {
                    blocks.Add(Quantize(Fdct(plane[comp]), quant[comp == 0 ? 0 : 1]));
                }
            }
        }

        // Pass 1: symbol counts for the four tables (DC/AC of luma and chroma).
        int[][] freq = { new int[257], new int[257], new int[257], new int[257] };
        Walk(blocks, (table, symbol, value, bits) => freq[table][symbol]++);
        HuffTable[] tables = new HuffTable[4];
        for (int t = 0; t < 4; t++) tables[t] = HuffTable.Fit(freq[t]);

        MemoryStream o = new MemoryStream();
        o.Write(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 16, (byte)'J', (byte)'F', (byte)'I', (byte)'F', 0, 1, 1, 0, 0, 1, 0, 1, 0, 0 });
        Marker(o, 0xDB, 2 + 2 * 65);
        for (int t = 0; t < 2; t++)
        {
            o.WriteByte((byte)t);
            for (int i = 0; i < 64; i++) o.WriteByte((byte)quant[t][sZigZag[i]]);
        }
        Marker(o, 0xC0, 17);
        o.Write(new byte[] { 8, (byte)(h >> 8), (byte)h, (byte)(w >> 8), (byte)w, 3, 1, 0x11, 0, 2, 0x11, 1, 3, 0x11, 1 });
        int dhtLen = 2;
        foreach (HuffTable t in tables) dhtLen += 17 + t.Values.Count;
        Marker(o, 0xC4, dhtLen);
        byte[] classIds = { 0x00, 0x10, 0x01, 0x11 };
        for (int t = 0; t < 4; t++)
        {
            o.WriteByte(classIds[t]);
            for (int len = 1; len <= 16; len++) o.WriteByte((byte)tables[t].Counts[len]);
            foreach (int v in tables[t].Values) o.WriteByte((byte)v);
        }
        Marker(o, 0xDA, 12);
        o.Write(new byte[] { 3, 1, 0x00, 2, 0x11, 3, 0x11, 0, 63, 0 });

        // Pass 2: the entropy-coded data.
        BitWriter writer = new BitWriter(o);
        Walk(blocks, (table, symbol, value, bits) =>
        {
            writer.Write(tables[table].Code[symbol], tables[table].Length[symbol]);
            if (bits > 0) writer.Write(value, bits);
        });
        writer.Flush();
        o.WriteByte(0xFF);
        o.WriteByte(0xD9);
        return o.ToArray();
    }

    delegate void Emit(int table, int symbol, int value, int bits);

    static void Walk(List<int[]> blocks, Emit emit)
    {
        int[] prevDc = new int[3];
        for (int b = 0; b < blocks.Count; b++)
        {
            int comp = b % 3;
            int dcTable = comp == 0 ? 0 : 2, acTable = dcTable + 1;
            int[] z = blocks[b];
            int diff = z[0] - prevDc[comp];
            prevDc[comp] = z[0];
            int cat = Category(diff);
            emit(dcTable, cat, Amplitude(diff, cat), cat);
            int run = 0;
            for (int k = 1; k < 64; k++)
            {
                if (z[k] == 0)
                {
                    run++;
                    continue;
                }
                while (run > 15)
                {
                    emit(acTable, 0xF0, 0, 0);
                    run -= 16;
                }
                int c = Category(z[k]);
                emit(acTable, (run << 4) | c, Amplitude(z[k], c), c);
                run = 0;
            }
            if (run > 0) emit(acTable, 0x00, 0, 0);
        }
    }

    static int Category(int v)
    {
        v = Math.Abs(v);
        int n = 0;
        while (v > 0) { n++; v >>= 1; }
        return n;
    }

    static int Amplitude(int v, int cat)
    {
        return v >= 0 ? v : v + (1 << cat) - 1;
    }

    static double[] Fdct(double[] f)
    {
        double[] rowPass = new double[64];
        double[] r = new double[64];
        for (int y = 0; y < 8; y++)
            for (int u = 0; u < 8; u++)
            {
                double s = 0;
                for (int x = 0; x < 8; x++) s += f[y * 8 + x] * sCos[x, u];
                rowPass[y * 8 + u] = s * (u == 0 ? Math.Sqrt(0.5) : 1) / 2;
            }
        for (int u = 0; u < 8; u++)
            for (int v = 0; v < 8; v++)
            {
                double s = 0;
                for (int y = 0; y < 8; y++) s += rowPass[y * 8 + u] * sCos[y, v];
                r[v * 8 + u] = s * (v == 0 ? Math.Sqrt(0.5) : 1) / 2;
            }
        return r;
    }

    static int[] Quantize(double[] coef, int[] quant)
    {
        int[] z = new int[64];
        for (int i = 0; i < 64; i++)
        {
            int k = sZigZag[i];
            int v = (int)Math.Round(coef[k] / quant[k]);
            z[i] = Math.Clamp(v, i == 0 ? -2047 : -1023, i == 0 ? 2047 : 1023);
        }
        return z;
    }

    static int[] ScaleQuant(int[] table, int scale)
    {
        int[] r = new int[64];
        for (int i = 0; i < 64; i++) r[i] = Math.Clamp((table[i] * scale + 50) / 100, 1, 255);
        return r;
    }

    static int[] BuildChromaQuant()
    {
        int[] t = new int[64];
        for (int i = 0; i < 64; i++) t[i] = 99;
        int[] head = { 17, 18, 24, 47, 18, 21, 26, 66, 24, 26, 56, 99, 47, 66, 99, 99 };
        for (int i = 0; i < 16; i++) t[(i / 4) * 8 + i % 4] = head[i];
        return t;
    }

    // sZigZag[i] is the natural (row * 8 + column) index of the i-th coefficient in zigzag order.
    static int[] BuildZigZag()
    {
        int[] z = new int[64];
        int n = 0;
        for (int s = 0; s < 15; s++)
        {
            int lo = Math.Max(0, s - 7), hi = Math.Min(s, 7);
            if (s % 2 == 0)
                for (int row = hi; row >= lo; row--) z[n++] = row * 8 + (s - row);
            else
                for (int row = lo; row <= hi; row++) z[n++] = row * 8 + (s - row);
        }
        return z;
    }

    static double[,] BuildCos()
    {
        double[,] c = new double[8, 8];
        for (int x = 0; x < 8; x++)
            for (int u = 0; u < 8; u++)
                c[x, u] = Math.Cos((2 * x + 1) * u * Math.PI / 16);
        return c;
    }

    static void Marker(Stream o, int marker, int length)
    {
        o.WriteByte(0xFF);
        o.WriteByte((byte)marker);
        o.WriteByte((byte)(length >> 8));
        o.WriteByte((byte)length);
    }

    class HuffTable
    {
        public readonly int[] Counts = new int[33];
        public readonly List<int> Values = new List<int>();
        public readonly int[] Code = new int[256];
        public readonly int[] Length = new int[256];

        // Code lengths fitted to the counts, at most 16 bits, no all-ones code.
        public static HuffTable Fit(int[] counts)
        {
            long[] freq = new long[257];
            for (int i = 0; i < 256; i++) freq[i] = counts[i];
            freq[256] = 1; // reserved, so that no real code is all ones
            int[] size = new int[257];
            int[] others = new int[257];
            for (int i = 0; i < 257; i++) others[i] = -1;
            while (true)
            {
                int v1 = -1, v2 = -1;
                for (int i = 0; i < 257; i++)
                {
                    if (freq[i] == 0) continue;
                    if (v1 < 0 || freq[i] <= freq[v1]) { v2 = v1; v1 = i; }
                    else if (v2 < 0 || freq[i] <= freq[v2]) v2 = i;
                }
                if (v2 < 0) break;
                freq[v1] += freq[v2];
                freq[v2] = 0;
                size[v1]++;
                while (others[v1] >= 0) { v1 = others[v1]; size[v1]++; }
                others[v1] = v2;
                size[v2]++;
                while (others[v2] >= 0) { v2 = others[v2]; size[v2]++; }
            }
            HuffTable t = new HuffTable();
            for (int i = 0; i < 257; i++) if (size[i] > 0) t.Counts[Math.Min(size[i], 32)]++;
            for (int i = 32; i > 16; i--)
            {
                while (t.Counts[i] > 0)
                {
                    int j = i - 2;
                    while (t.Counts[j] == 0) j--;
                    t.Counts[i] -= 2;
                    t.Counts[i - 1]++;
                    t.Counts[j + 1] += 2;
                    t.Counts[j]--;
                }
            }
            int last = 16;
            while (t.Counts[last] == 0) last--;
            t.Counts[last]--; // drop the reserved code
            for (int len = 1; len <= 32; len++)
                for (int i = 0; i < 256; i++)
                    if (size[i] == len) t.Values.Add(i);
            int code = 0, k = 0;
            for (int len = 1; len <= 16; len++)
            {
                for (int n = 0; n < t.Counts[len]; n++, k++)
                {
                    t.Code[t.Values[k]] = code++;
                    t.Length[t.Values[k]] = len;
                }
                code <<= 1;
            }
            return t;
        }
    }

    class BitWriter
    {
        readonly Stream mOut;
        int mBuffer;
        int mCount;

        public BitWriter(Stream o) { mOut = o; }

        public void Write(int value, int bits)
        {
            for (int i = bits - 1; i >= 0; i--)
            {
                mBuffer = (mBuffer << 1) | ((value >> i) & 1);
                if (++mCount == 8) Put();
            }
        }

        public void Flush()
        {
            while (mCount != 0)
            {
                mBuffer = (mBuffer << 1) | 1;
                if (++mCount == 8) Put();
            }
        }

        void Put()
        {
            byte b = (byte)mBuffer;
            mOut.WriteByte(b);
            if (b == 0xFF) mOut.WriteByte(0);
            mBuffer = 0;
            mCount = 0;
        }
    }
}
