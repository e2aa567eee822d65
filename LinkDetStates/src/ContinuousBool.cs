/// <summary>
/// Tracks a bool that is set once per frame. It fires onContinuousStart on a false-to-true change
/// and onContinuousStop on a true-to-false change, keeping the previous and current values in
/// BoolCrypto fields.
/// </summary>
public class ContinuousBool
{
    public delegate void ContinuousChangeDelegate();
    public ContinuousChangeDelegate onContinuousStart;
    public ContinuousChangeDelegate onContinuousStop;

    private BoolCrypto lastFrame = new BoolCrypto(false);
    private BoolCrypto curFrame = new BoolCrypto(false);
    private BoolCrypto firstTimeSet = new BoolCrypto(true);

    public bool Value
    {
        get { return curFrame.Value; }
        set
        {
            if (!firstTimeSet.Value)
            {
                lastFrame.Value = curFrame.Value;
                curFrame.Value = value;
                if (IsCurFrameStart && onContinuousStart != null)
                {
                    onContinuousStart();
                }
                if (IsCurFrameStop && onContinuousStop != null)
                {
                    onContinuousStop();
                }
            }
            else
            {
                // The first set after construction or Reset only seeds both values equally. It
                // never fires a callback, even when the value is true, so a true set right after
                // Reset does not raise onContinuousStart.
                lastFrame.Value = value;
                curFrame.Value = value;
                firstTimeSet.Value = false;
            }
        }
    }

    public bool IsCurFrameStart
    {
        get { return curFrame.Value && !lastFrame.Value; }
    }

    public bool IsCurFrameStop
    {
        get { return !curFrame.Value && lastFrame.Value; }
    }

    public void Reset()
    {
        lastFrame.Value = false;
        curFrame.Value = false;
        firstTimeSet.Value = true;
    }
}
