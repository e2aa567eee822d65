/// <summary>
/// A long kept masked in memory (see CryptoBase); read and write it through Value.
/// </summary>
public class LongCrypto : CryptoBase
{
    ulong mMasked;
    ulong mCheck;

    public LongCrypto()
        : this(default(long))
    {
    }

    public LongCrypto(long value)
    {
        Value = value;
    }

    public long Value
    {
        get
        {
            Verify(mMasked, mCheck);
            ulong raw = Unmask(mMasked);
            return (long)raw;
        }
        set
        {
            ulong raw = (ulong)value;
            mMasked = Mask(raw);
            mCheck = MaskCheck(raw);
        }
    }
}
