using System;

/// <summary>
/// The game's redeem code (CD key) codec.
/// </summary>
public static class BasicAlgorithm
{
    /// <summary>
    /// Makes and reads 13-character redeem codes: type, batch and serial plus a check byte,
    /// encrypted with RC4 under the key and written in base 32 (0-9, a-v).
    /// </summary>
    public class CodeGenerator
    {
        /// <summary>
        /// Type fills 8 bits, BatchId 16 and Serial all 32. A negative serial round-trips through
        /// the same bits.
        /// </summary>
        public class CodeInfo
        {
            public byte Type;
            public ushort BatchId;
            public int Serial;

            public CodeInfo(byte type, ushort batchId, int serial)
            {
                Type = type;
                BatchId = batchId;
                Serial = serial;
            }
        }

        const string Alphabet = "0123456789abcdefghijklmnopqrstuv";
        const int CodeLength = 13;
        const int PlainLength = 8;

        readonly byte[] mKey;

        public CodeGenerator(string rc4Key)
        {
            // A null or empty key falls back to "0", so mKey.Length is never zero in Rc4.
            mKey = System.Text.Encoding.UTF8.GetBytes(string.IsNullOrEmpty(rc4Key) ? "0" : rc4Key);
        }

        public string Generate(CodeInfo info)
        {
            if (info == null)
            {
                // The empty result is rejected by Parse for its length.
                return string.Empty;
            }
            byte[] plain = new byte[PlainLength];
            plain[0] = info.Type;
            plain[1] = (byte)(info.BatchId >> 8);
            plain[2] = (byte)info.BatchId;
            plain[3] = (byte)(info.Serial >> 24);
            plain[4] = (byte)(info.Serial >> 16);
            plain[5] = (byte)(info.Serial >> 8);
            plain[6] = (byte)info.Serial;
            // The check byte covers bytes 0 to 6. A wrong key or a mistyped code decrypts to bytes
            // that match it with a chance of about 1 in 256.
            plain[7] = Checksum(plain);
            // RC4 is its own inverse, so Parse decrypts with the same call.
            byte[] cipher = Rc4(plain);
            ulong value = 0;
            for (int i = 0; i < PlainLength; ++i)
            {
                // Big-endian packing: cipher[0] ends up in the top byte.
                value = (value << 8) | cipher[i];
            }
            char[] chars = new char[CodeLength];
            // 13 characters of 5 bits carry the 64 bits; the top character holds the highest 4.
            for (int i = CodeLength - 1; i >= 0; --i)
            {
                chars[i] = Alphabet[(int)(value & 31UL)];
                value >>= 5;
            }
            return new string(chars);
        }

        /// <summary>
        /// The code's content, or null when it is not a code of this key.
        /// </summary>
        public CodeInfo Parse(string code)
        {
            if (code == null || code.Length != CodeLength)
            {
                return null;
            }
            // Case is ignored, so upper-case codes are accepted.
            code = code.ToLowerInvariant();
            ulong value = 0;
            for (int i = 0; i < CodeLength; ++i)
            {
                int digit = Alphabet.IndexOf(code[i]);
                if (digit < 0)
                {
                    return null;
                }
                // The first character carries only the top 4 bits. A digit above 15 would need
                // more than 64 bits.
                if (i == 0 && digit > 15)
                {
                    return null;
                }
                value = (value << 5) | (uint)digit;
            }
            byte[] cipher = new byte[PlainLength];
            for (int i = PlainLength - 1; i >= 0; --i)
            {
                cipher[i] = (byte)(value & 0xFF);
                value >>= 8;
            }
            byte[] plain = Rc4(cipher);
            if (plain[7] != Checksum(plain))
            {
                return null;
            }
            ushort batch = (ushort)((plain[1] << 8) | plain[2]);
            int serial = (plain[3] << 24) | (plain[4] << 16) | (plain[5] << 8) | plain[6];
            return new CodeInfo(plain[0], batch, serial);
        }

        static byte Checksum(byte[] plain)
        {
            int sum = 0x5A;
            for (int i = 0; i < PlainLength - 1; ++i)
            {
                // Rotates left by one bit before mixing in each byte, so swapping two bytes
                // changes the sum.
                sum = ((sum << 1) | (sum >> 7)) & 0xFF;
                sum ^= plain[i];
            }
            return (byte)sum;
        }

        byte[] Rc4(byte[] input)
        {
            // The state is rebuilt on every call. This way Generate and Parse start from the same
            // keystream and stay inverse.
            byte[] s = new byte[256];
            for (int i = 0; i < 256; ++i)
            {
                s[i] = (byte)i;
            }
            int j = 0;
            for (int i = 0; i < 256; ++i)
            {
                j = (j + s[i] + mKey[i % mKey.Length]) & 0xFF;
                byte t = s[i];
                s[i] = s[j];
                s[j] = t;
            }
            byte[] output = new byte[input.Length];
            int a = 0;
            int b = 0;
            for (int k = 0; k < input.Length; ++k)
            {
                a = (a + 1) & 0xFF;
                b = (b + s[a]) & 0xFF;
                byte t = s[a];
                s[a] = s[b];
                s[b] = t;
                output[k] = (byte)(input[k] ^ s[(s[a] + s[b]) & 0xFF]);
            }
            return output;
        }
    }
}
