using Protocol;

/// <summary>
/// One row of a player ranking (friends or world), whatever record it comes from.
/// </summary>
public abstract class PlayerItemData
{
    /// <summary>
    /// Place in the ranking the row belongs to.
    /// </summary>
    public int actualRank;
    /// <summary>
    /// Place shown on the row.
    /// </summary>
    public int displayRank;

    protected PlayerItemData(int actualRank, int displayRank)
    {
        this.actualRank = actualRank;
        this.displayRank = displayRank;
    }

    public abstract uint PlayerID { get; }
    public abstract string Name { get; }
    public abstract string PortraitURL { get; }
    public abstract uint CarID { get; }
    public abstract byte[] PrivacyFlag { get; }

    /// <summary>
    /// Best score of this week (week) or of last week.
    /// </summary>
    public abstract ulong Score(bool week);

    /// <summary>
    /// Country name as ssUtil.GetCountryStr gives it; empty when the record has none.
    /// </summary>
    public virtual string Country
    {
        get { return string.Empty; }
    }

    public bool IsSelf
    {
        get { return PlayerID != 0 && PlayerID == ssPlayerInfo.ID; }
    }

    /// <summary>
    /// The player takes hearts unless the ACCEPTHEART privacy bit is set.
    /// </summary>
    public bool AcceptHeart
    {
        get
        {
            byte[] flags = PrivacyFlag;
            if (flags == null)
            {
                return true;
            }
            return ssPlayerInfo.GetPrivacyFlag(ref flags, PLAYERPRIVACYFLAGIDX.PLAYERPRIVACYFLAGIDX_ACCEPTHEART) == 0;
        }
    }
}
