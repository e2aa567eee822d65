/// <summary>
/// A bool kept masked in memory (see CryptoBase); read and write it through Value.
/// </summary>
public class BoolCrypto : CryptoBase
{
    ulong mMasked;
    ulong mCheck;

    public BoolCrypto()
        : this(default(bool))
    {
    }

    public BoolCrypto(bool value)
    {
        Value = value;
    }

    public bool Value
    {
        get
        {
            Verify(mMasked, mCheck);
            ulong raw = Unmask(mMasked);
            return raw!=0UL;
        }
        set
        {
            ulong raw = (value?1UL:0UL);
            mMasked = Mask(raw);
            mCheck = MaskCheck(raw);
        }
    }
}
