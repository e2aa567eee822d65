/// <summary>
/// Extra combo score picked up on the road: while it runs, every combo scores ExtraScoreRatio more
/// (the score manager adds it and keeps the totals here); the totals are reported when it ends.
/// </summary>
public class ExtraComboScoreBuffer : BufferItem
{
    private float mExtraScoreRatio = 0f;

    /// <summary>Combo score counted while the buffer ran, before the extra.</summary>
    public IntCrypto originComboScore = new IntCrypto(0);
    /// <summary>Extra score the buffer gave.</summary>
    public IntCrypto extraComboScore = new IntCrypto(0);

    public float ExtraScoreRatio
    {
        get { return mExtraScoreRatio; }
    }

    public override EBufferType Type
    {
        get { return EBufferType.EBT_CLIENT_BUFFER; }
    }

    public void SetExtraScoreRatio(float ratio)
    {
        mExtraScoreRatio = ratio;
    }

    public override void StopEffects()
    {
        if (BActive)
        {
            GameDataStaticMgr.AddItemEffectInfo(Type, AccumTime, extraComboScore.Value, originComboScore.Value, 0);
            originComboScore.Value = 0;
            extraComboScore.Value = 0;
        }
        base.StopEffects();
    }
}
