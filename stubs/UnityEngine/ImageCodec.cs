// Stand-in for UnityEngine: the PNG reading and writing behind Texture2D.LoadImage/EncodeToPNG (8-bit, non-interlaced).
using System;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    internal static class ImageCodec
    {
        private static readonly byte[] s_Signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
        private static uint[] s_CrcTable;

        private static uint Crc(byte[] data, int offset, int count, uint crc)
        {
            if (s_CrcTable == null)
            {
                uint[] t = new uint[256];
                for (uint n = 0; n < 256; n++)
                {
                    uint c = n;
                    for (int k = 0; k < 8; k++) c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                    t[n] = c;
                }
                s_CrcTable = t;
            }
            for (int i = 0; i < count; i++) crc = s_CrcTable[(crc ^ data[offset + i]) & 0xFF] ^ (crc >> 8);
            return crc;
        }

        private static void WriteChunk(Stream s, string type, byte[] data)
        {
            byte[] len = BitConverter.GetBytes(data.Length);
            if (BitConverter.IsLittleEndian) Array.Reverse(len);
            s.Write(len, 0, 4);
            byte[] t = System.Text.Encoding.ASCII.GetBytes(type);
            s.Write(t, 0, 4);
            s.Write(data, 0, data.Length);
            uint crc = Crc(data, 0, data.Length, Crc(t, 0, 4, 0xFFFFFFFFu)) ^ 0xFFFFFFFFu;
            byte[] c = BitConverter.GetBytes(crc);
            if (BitConverter.IsLittleEndian) Array.Reverse(c);
            s.Write(c, 0, 4);
        }

        private static int ReadInt(byte[] b, int pos) { return (b[pos] << 24) | (b[pos + 1] << 16) | (b[pos + 2] << 8) | b[pos + 3]; }

        // PNG rows run top to bottom; texture rows run bottom to top.
        public static byte[] EncodePng(int width, int height, Color32[] pixels)
        {
            MemoryStream raw = new MemoryStream();
            for (int y = height - 1; y >= 0; y--)
            {
                raw.WriteByte(0);
                for (int x = 0; x < width; x++)
                {
                    Color32 p = pixels[y * width + x];
                    raw.WriteByte(p.r); raw.WriteByte(p.g); raw.WriteByte(p.b); raw.WriteByte(p.a);
                }
            }
            MemoryStream z = new MemoryStream();
            using (ZLibStream zs = new ZLibStream(z, CompressionLevel.Optimal, true)) raw.WriteTo(zs);
            MemoryStream png = new MemoryStream();
            png.Write(s_Signature, 0, 8);
            byte[] ihdr = new byte[13];
            ihdr[0] = (byte)(width >> 24); ihdr[1] = (byte)(width >> 16); ihdr[2] = (byte)(width >> 8); ihdr[3] = (byte)width;
            ihdr[4] = (byte)(height >> 24); ihdr[5] = (byte)(height >> 16); ihdr[6] = (byte)(height >> 8); ihdr[7] = (byte)height;
            ihdr[8] = 8; ihdr[9] = 6;
            WriteChunk(png, "IHDR", ihdr);
            WriteChunk(png, "IDAT", z.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        public static bool TryDecodePng(byte[] data, out int width, out int height, out Color32[] pixels)
        {
            width = height = 0;
            pixels = null;
            if (data == null || data.Length < 33) return false;
            // Only PNG data passes this check. Unity's LoadImage also reads JPG data, which this
            // stub rejects with false.
            for (int i = 0; i < 8; i++) if (data[i] != s_Signature[i]) return false;
            int pos = 8, colorType = -1, depth = 0, interlace = 0;
            MemoryStream idat = new MemoryStream();
            byte[] palette = null, trns = null;
            while (pos + 8 <= data.Length)
            {
                int len = ReadInt(data, pos);
                string type = System.Text.Encoding.ASCII.GetString(data, pos + 4, 4);
                int body = pos + 8;
                if (len < 0 || body + len > data.Length) return false;
                if (type == "IHDR")
                {
                    width = ReadInt(data, body);
                    height = ReadInt(data, body + 4);
                    depth = data[body + 8];
                    colorType = data[body + 9];
                    interlace = data[body + 12];
                }
                else if (type == "PLTE") { palette = new byte[len]; Array.Copy(data, body, palette, 0, len); }
                else if (type == "tRNS") { trns = new byte[len]; Array.Copy(data, body, trns, 0, len); }
                else if (type == "IDAT") idat.Write(data, body, len);
                else if (type == "IEND") break;
                pos = body + len + 4;
            }
            int channels;
            switch (colorType)
            {
                case 0: channels = 1; break;
                case 2: channels = 3; break;
                case 3: channels = 1; break;
                case 4: channels = 2; break;
                case 6: channels = 4; break;
                default: return false;
            }
            if (depth != 8 || interlace != 0 || width <= 0 || height <= 0) return false;
            int stride = width * channels;
            byte[] raw = new byte[(stride + 1) * height];
            idat.Position = 0;
            using (ZLibStream zs = new ZLibStream(idat, CompressionMode.Decompress))
            {
                int read = 0, n;
                while (read < raw.Length && (n = zs.Read(raw, read, raw.Length - read)) > 0) read += n;
                if (read < raw.Length) return false;
            }
            byte[] prev = new byte[stride], cur = new byte[stride];
            pixels = new Color32[width * height];
            for (int row = 0; row < height; row++)
            {
                int filter = raw[row * (stride + 1)];
                Array.Copy(raw, row * (stride + 1) + 1, cur, 0, stride);
                for (int i = 0; i < stride; i++)
                {
                    int a = i >= channels ? cur[i - channels] : 0, b = prev[i], c = i >= channels ? prev[i - channels] : 0;
                    int v = cur[i];
                    switch (filter)
                    {
                        case 1: v += a; break;
                        case 2: v += b; break;
                        case 3: v += (a + b) >> 1; break;
                        case 4:
                            int p = a + b - c, pa = Math.Abs(p - a), pb = Math.Abs(p - b), pc = Math.Abs(p - c);
                            v += pa <= pb && pa <= pc ? a : pb <= pc ? b : c;
                            break;
                    }
                    cur[i] = (byte)v;
                }
                int y = height - 1 - row;
                for (int x = 0; x < width; x++)
                {
                    int o = x * channels;
                    Color32 px;
                    switch (colorType)
                    {
                        case 0: px = new Color32(cur[o], cur[o], cur[o], 255); break;
                        case 2: px = new Color32(cur[o], cur[o + 1], cur[o + 2], 255); break;
                        case 3:
                            int idx = cur[o];
                            px = palette != null && idx * 3 + 2 < palette.Length
                                ? new Color32(palette[idx * 3], palette[idx * 3 + 1], palette[idx * 3 + 2], trns != null && idx < trns.Length ? trns[idx] : (byte)255)
                                : new Color32(0, 0, 0, 255);
                            break;
                        case 4: px = new Color32(cur[o], cur[o], cur[o], cur[o + 1]); break;
                        default: px = new Color32(cur[o], cur[o + 1], cur[o + 2], cur[o + 3]); break;
                    }
                    pixels[y * width + x] = px;
                }
                byte[] t = prev; prev = cur; cur = t;
            }
            return true;
        }
    }
}
