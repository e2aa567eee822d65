// Replacement for tsf4g_tdr_csharp (the TDR runtime): writes TDR binary data into a caller's byte array, network byte order, no padding.
using System;

namespace tsf4g_tdr_csharp
{
    public class TdrWriteBuf
    {
        private byte[] beginPtr;
        private int position;
        private int length;

        public TdrWriteBuf(ref byte[] buf, int len)
        {
            set(ref buf, len);
        }

        // Starts writing again at the beginning of buf; at most len bytes (and never past the array).
        public void set(ref byte[] buf, int len)
        {
            beginPtr = buf;
            position = 0;
            length = buf == null ? 0 : Math.Max(0, Math.Min(len, buf.Length));
        }

        public byte[] getBeginPtr() { return beginPtr; }
        public int getUsedSize() { return position; }
        public int getLeftSize() { return length - position; }

        // Skips count bytes (zeroed) to be filled later by a positional write.
        public TdrError.ErrorType reserve(int count)
        {
            if (count < 0)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (count > length - position)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            Array.Clear(beginPtr, position, count);
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        private TdrError.ErrorType put(ulong value, int size, int pos)
        {
            if (pos < 0 || size > length - pos)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            for (int i = size - 1; i >= 0; i--)
            {
                beginPtr[pos + i] = (byte)value;
                value >>= 8;
            }
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        private TdrError.ErrorType append(ulong value, int size)
        {
            TdrError.ErrorType ret = put(value, size, position);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                position += size;
            }
            return ret;
        }

        public TdrError.ErrorType writeUInt8(byte src) { return append(src, 1); }
        public TdrError.ErrorType writeInt8(sbyte src) { return append((byte)src, 1); }
        public TdrError.ErrorType writeUInt16(ushort src) { return append(src, 2); }
        public TdrError.ErrorType writeInt16(short src) { return append((ushort)src, 2); }
        public TdrError.ErrorType writeUInt32(uint src) { return append(src, 4); }
        public TdrError.ErrorType writeInt32(int src) { return append((uint)src, 4); }
        public TdrError.ErrorType writeUInt64(ulong src) { return append(src, 8); }
        public TdrError.ErrorType writeFloat(float src) { return append((uint)BitConverter.SingleToInt32Bits(src), 4); }
        public TdrError.ErrorType writeDouble(double src) { return append((ulong)BitConverter.DoubleToInt64Bits(src), 8); }

        // Positional write: fills bytes already written or reserved at pos; the position does not move.
        public TdrError.ErrorType writeUInt32(uint src, int pos) { return put(src, 4, pos); }

        // Writes the first count bytes of src as they are; the caller writes the terminating 0.
        public TdrError.ErrorType writeCString(byte[] src, int count)
        {
            if (src == null)
            {
                return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
            }
            if (count < 0)
            {
                return TdrError.ErrorType.TDR_ERR_MINUS_REFER_VALUE;
            }
            if (count > src.Length)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (count > length - position)
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE;
            }
            Buffer.BlockCopy(src, 0, beginPtr, position, count);
            position += count;
            return TdrError.ErrorType.TDR_NO_ERROR;
        }
    }
}
