// Replacement for tsf4g_tdr_csharp (the TDR runtime): reads TDR binary data from a byte array, network byte order unless disableEndian() was called.
using System;

namespace tsf4g_tdr_csharp
{
    public class TdrReadBuf
    {
        private byte[] beginPtr;
        private int position;
        private int length;
        private bool isNetEndian = true;

        public TdrReadBuf()
        {
            beginPtr = null;
            position = 0;
            length = 0;
        }

        public TdrReadBuf(ref byte[] buf, int len)
        {
            set(ref buf, len);
        }

        // Reads buf from its start, at most len bytes; network byte order is on again.
        public void set(ref byte[] buf, int len)
        {
            beginPtr = buf;
            position = 0;
            length = buf == null ? 0 : Math.Max(0, Math.Min(len, buf.Length));
            isNetEndian = true;
        }

        // Multi-byte values are read little-endian from now on (resource tables).
        public void disableEndian()
        {
            isNetEndian = false;
        }

        public int getUsedSize() { return position; }
        public int getLeftSize() { return length - position; }

        private TdrError.ErrorType peek(out ulong value, int size, int pos)
        {
            value = 0;
            if (pos < 0 || size > length - pos)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if (isNetEndian)
            {
                for (int i = 0; i < size; i++)
                {
                    value = (value << 8) | beginPtr[pos + i];
                }
            }
            else
            {
                for (int i = size - 1; i >= 0; i--)
                {
                    value = (value << 8) | beginPtr[pos + i];
                }
            }
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        private TdrError.ErrorType take(out ulong value, int size)
        {
            TdrError.ErrorType ret = peek(out value, size, position);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                position += size;
            }
            return ret;
        }

        public TdrError.ErrorType readUInt8(ref byte dest) { ulong v; TdrError.ErrorType r = take(out v, 1); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = (byte)v; return r; }
        public TdrError.ErrorType readInt8(ref sbyte dest) { ulong v; TdrError.ErrorType r = take(out v, 1); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = (sbyte)(byte)v; return r; }
        public TdrError.ErrorType readUInt16(ref ushort dest) { ulong v; TdrError.ErrorType r = take(out v, 2); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = (ushort)v; return r; }
        public TdrError.ErrorType readInt16(ref short dest) { ulong v; TdrError.ErrorType r = take(out v, 2); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = (short)(ushort)v; return r; }
        public TdrError.ErrorType readUInt32(ref uint dest) { ulong v; TdrError.ErrorType r = take(out v, 4); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = (uint)v; return r; }
        public TdrError.ErrorType readInt32(ref int dest) { ulong v; TdrError.ErrorType r = take(out v, 4); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = (int)(uint)v; return r; }
        public TdrError.ErrorType readUInt64(ref ulong dest) { ulong v; TdrError.ErrorType r = take(out v, 8); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = v; return r; }
        public TdrError.ErrorType readFloat(ref float dest) { ulong v; TdrError.ErrorType r = take(out v, 4); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = BitConverter.Int32BitsToSingle((int)(uint)v); return r; }
        public TdrError.ErrorType readDouble(ref double dest) { ulong v; TdrError.ErrorType r = take(out v, 8); if (r == TdrError.ErrorType.TDR_NO_ERROR) dest = BitConverter.Int64BitsToDouble((long)v); return r; }

        // Copies the next count bytes into dest[0..count); the caller checks the terminator.
        public TdrError.ErrorType readCString(ref byte[] dest, int count)
        {
            if (dest == null)
            {
                return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
            }
            if (count < 0)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (count > dest.Length)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (count > length - position)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            Buffer.BlockCopy(beginPtr, position, dest, 0, count);
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        // Moves the position count bytes on (padding, or data of a newer version).
        public TdrError.ErrorType skipForward(int count)
        {
            if (count < 0)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (count > length - position)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }
    }
}
