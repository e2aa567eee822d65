/// <summary>
/// Ghost combo score: while it runs, combos score ComboScoreRatio more (the ratio comes with the
/// buffer's activation parameter).
/// </summary>
public class GhostComboScoreBuffer : BufferItem
{
    private float mComboScoreRatio = 0f;

    public float ComboScoreRatio
    {
        get { return mComboScoreRatio; }
    }

    public override EBufferType Type
    {
        get { return EBufferType.EBT_GHOST_COMBO_SCORE; }
    }

    public void SetComboScoreRatio(float ratio)
    {
        mComboScoreRatio = ratio;
    }
}
