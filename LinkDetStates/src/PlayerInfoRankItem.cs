using Protocol;

/// <summary>
/// A ranking row from a friend's (or the player's own) visible info.
/// </summary>
public class PlayerInfoRankItem : PlayerItemData
{
    readonly PlayerVisibleBaseInfoForFriendList mInfo;

    /// <summary>
    /// Both ranks are 0 for a row not placed in a ranking.
    /// </summary>
    public PlayerInfoRankItem(PlayerVisibleBaseInfoForFriendList info)
        : this(info, 0, 0)
    {
    }

    public PlayerInfoRankItem(PlayerVisibleBaseInfoForFriendList info, int actualRank, int displayRank)
        : base(actualRank, displayRank)
    {
        mInfo = info;
    }

    public override uint PlayerID
    {
        get { return mInfo.dwUID; }
    }

    public override string Name
    {
        // The name is decoded from UTF-8 bytes on every read.
        get { return StringUtility.UTF8BytesToString(ref mInfo.szName); }
    }

    public override string PortraitURL
    {
        get { return StringUtility.UTF8BytesToString(ref mInfo.szPlayerPotraitURL); }
    }

    public override uint CarID
    {
        // This is the car of this week's best single game, whichever week Score asks for.
        get { return mInfo.dwMaxSingleGameScoreVehicleThisWeek; }
    }

    public override byte[] PrivacyFlag
    {
        get { return mInfo.szPrivacyFlag; }
    }

    public override ulong Score(bool week)
    {
        // week true gives this week's best, and false gives last week's best.
        return week ? mInfo.ullEnlareMaxSingleGameScoreThisWeek : mInfo.ullEnlareMaxSingleGameScoreLastWeek;
    }
}
