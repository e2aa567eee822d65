using Protocol;

/// <summary>
/// A ranking row from the world or area ranking.
/// </summary>
public class WorldRankItem : PlayerItemData
{
    readonly WRankItem mItem;

    /// <summary>
    /// dwIndex becomes the actual rank and dwPlace the display rank.
    /// </summary>
    public WorldRankItem(WRankItem item)
        : this(item, (int)item.dwIndex, (int)item.dwPlace)
    {
    }

    public WorldRankItem(WRankItem item, int actualRank, int displayRank)
        : base(actualRank, displayRank)
    {
        mItem = item;
    }

    public override uint PlayerID
    {
        get { return mItem.dwUID; }
    }

    public override string Name
    {
        get { return StringUtility.UTF8BytesToString(ref mItem.szNickName); }
    }

    public override string PortraitURL
    {
        get { return StringUtility.UTF8BytesToString(ref mItem.szPotraitURL); }
    }

    public override uint CarID
    {
        get { return mItem.dwVehicleID; }
    }

    public override byte[] PrivacyFlag
    {
        get { return mItem.szPrivacyFlag; }
    }

    public override ulong Score(bool week)
    {
        // true reads this week's score and false reads last week's.
        return week ? mItem.ullScoreThisWeek : mItem.ullScoreLastWeek;
    }

    public override string Country
    {
        get { return ssUtil.GetCountryStr((ENMCOUNTRY)mItem.bCountry); }
    }
}
