/// <summary>
/// Three score item kinds for reward levels, with None first.
/// </summary>
public enum  AWARDLEVELSCORETYPE
{
    None,
    ScoreItemSmall,
    ScoreItemBig,
}
