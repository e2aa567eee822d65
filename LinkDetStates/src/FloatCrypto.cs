using System;

/// <summary>
/// A float kept masked in memory (see CryptoBase); read and write it through Value.
/// </summary>
public class FloatCrypto : CryptoBase
{
    ulong mMasked;
    ulong mCheck;

    public FloatCrypto()
        : this(default(float))
    {
    }

    public FloatCrypto(float value)
    {
        Value = value;
    }

    public float Value
    {
        get
        {
            Verify(mMasked, mCheck);
            ulong raw = Unmask(mMasked);
            return BitConverter.UInt32BitsToSingle((uint)raw);
        }
        set
        {
            ulong raw = (ulong)BitConverter.SingleToUInt32Bits(value);
            mMasked = Mask(raw);
            mCheck = MaskCheck(raw);
        }
    }
}
