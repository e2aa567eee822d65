// Replacement for BmpParser: reads an uncompressed Windows bitmap (1/4/8-bit palette, 16/24/32-bit) into a Texture2D.
using System;
using UnityEngine;

public static class BmpParser
{
    // Null when the data is no bitmap this parser reads.
    public static Texture2D ParseBmpDataToTexture2D(byte[] data)
    {
        if (data == null || data.Length < 54 || data[0] != 'B' || data[1] != 'M')
        {
            return null;
        }
        int pixelOffset = I32(data, 10);
        int headerSize = I32(data, 14);
        if (headerSize < 40 || 14 + headerSize > data.Length)
        {
            return null;
        }
        int width = I32(data, 18);
        int rawHeight = I32(data, 22);
        int bits = U16(data, 28);
        int compression = I32(data, 30);
        int colorsUsed = I32(data, 46);
        bool topDown = rawHeight < 0;
        int height = Math.Abs(rawHeight);
        // 0 = BI_RGB, 3 = BI_BITFIELDS (taken with the usual masks)
        if (width <= 0 || height <= 0 || (compression != 0 && compression != 3) || width > 16384 || height > 16384)
        {
            return null;
        }
        int stride = ((width * bits + 31) / 32) * 4;
        if (pixelOffset < 0 || pixelOffset + (long)stride * height > data.Length)
        {
            return null;
        }
        Color32[] palette = null;
        if (bits <= 8)
        {
            int count = colorsUsed > 0 ? colorsUsed : 1 << bits;
            int palStart = 14 + headerSize;
            if (palStart + count * 4 > data.Length)
            {
                return null;
            }
            palette = new Color32[count];
            for (int i = 0; i < count; i++)
            {
                int p = palStart + i * 4;
                palette[i] = new Color32(data[p + 2], data[p + 1], data[p], 255);
            }
        }
        else if (bits != 16 && bits != 24 && bits != 32)
        {
            return null;
        }
        Color32[] pixels = new Color32[width * height];
        for (int row = 0; row < height; row++)
        {
            int rowStart = pixelOffset + row * stride;
            // Texture rows run bottom-up, as a bitmap's rows usually do.
            int y = topDown ? height - 1 - row : row;
            for (int x = 0; x < width; x++)
            {
                Color32 c;
                switch (bits)
                {
                    case 32:
                        {
                            int p = rowStart + x * 4;
                            c = new Color32(data[p + 2], data[p + 1], data[p], compression == 3 ? data[p + 3] : (byte)255);
                            break;
                        }
                    case 24:
                        {
                            int p = rowStart + x * 3;
                            c = new Color32(data[p + 2], data[p + 1], data[p], 255);
                            break;
                        }
                    case 16:
                        {
                            int v = U16(data, rowStart + x * 2); // 5-5-5
                            c = new Color32((byte)(((v >> 10) & 31) * 255 / 31), (byte)(((v >> 5) & 31) * 255 / 31), (byte)((v & 31) * 255 / 31), 255);
                            break;
                        }
                    default:
                        {
                            int bitPos = x * bits;
                            int b = data[rowStart + (bitPos >> 3)];
                            int index = (b >> (8 - bits - (bitPos & 7))) & ((1 << bits) - 1);
                            c = index < palette.Length ? palette[index] : new Color32(0, 0, 0, 255);
                            break;
                        }
                }
                pixels[y * width + x] = c;
            }
        }
        Texture2D tex = new Texture2D(width, height, TextureFormat.RGBA32, false);
        tex.SetPixels32(pixels);
        tex.Apply();
        return tex;
    }

    static int I32(byte[] d, int o)
    {
        return d[o] | d[o + 1] << 8 | d[o + 2] << 16 | d[o + 3] << 24;
    }

    static int U16(byte[] d, int o)
    {
        return d[o] | d[o + 1] << 8;
    }
}
