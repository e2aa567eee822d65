using System;

/// <summary>
/// Base of the anti-tamper value wrappers: a value is held masked with a per-instance key and a
/// second, differently masked copy; when the two disagree on a read, memory was edited behind the
/// game's back and crackHandler is told.
/// </summary>
public abstract class CryptoBase
{
    public static Action crackHandler;

    static readonly Random sKeySource = new Random();

    protected readonly ulong mKey;
    protected readonly ulong mCheckKey;

    protected CryptoBase()
    {
        lock (sKeySource)
        {
            mKey = NextKey();
            mCheckKey = NextKey();
        }
    }

    static ulong NextKey()
    {
        byte[] bytes = new byte[8];
        sKeySource.NextBytes(bytes);
        return BitConverter.ToUInt64(bytes, 0) | 1UL;
    }

    protected ulong Mask(ulong raw)
    {
        return raw ^ mKey;
    }

    protected ulong Unmask(ulong masked)
    {
        return masked ^ mKey;
    }

    protected ulong MaskCheck(ulong raw)
    {
        return ~raw ^ mCheckKey;
    }

    /// <summary>
    /// Compares the value read from the masked slot with the check slot; on a mismatch the crack
    /// handler runs.
    /// </summary>
    protected void Verify(ulong masked, ulong check)
    {
        if (MaskCheck(Unmask(masked)) != check)
        {
            Action handler = crackHandler;
            if (handler != null)
            {
                handler();
            }
        }
    }
}
