/// <summary>
/// A int kept masked in memory (see CryptoBase); read and write it through Value.
/// </summary>
public class IntCrypto : CryptoBase
{
    ulong mMasked;
    ulong mCheck;

    public IntCrypto()
        : this(default(int))
    {
    }

    public IntCrypto(int value)
    {
        Value = value;
    }

    public int Value
    {
        get
        {
            Verify(mMasked, mCheck);
            ulong raw = Unmask(mMasked);
            return (int)(uint)raw;
        }
        set
        {
            ulong raw = (ulong)(uint)value;
            mMasked = Mask(raw);
            mCheck = MaskCheck(raw);
        }
    }
}
