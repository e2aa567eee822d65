using System;
using Protocol;

/// <summary>
/// A racer (driver character) the player owns: when it was obtained and how long it stays valid
/// (-1 for ever). CurRacerInfo is the server's data of the racer driving the current race.
/// </summary>
public class ssRacerInfo
{
    /// <summary>
    /// The racer of the current race, from the start-game reply.
    /// </summary>
    public static RacerInfo CurRacerInfo;

    public uint m_ID;
    /// <summary>
    /// Server time (seconds) when the racer was obtained.
    /// </summary>
    public uint m_ObtainTime;
    /// <summary>
    /// Seconds the racer stays valid after m_ObtainTime; -1 never expires.
    /// </summary>
    public int m_ValidTime = -1;

    public ssRacerInfo(uint id)
    {
        m_ID = id;
    }

    /// <summary>
    /// The boss-mode skills of a racer as the server described them (null when the racer is not
    /// known); num gets their count.
    /// </summary>
    public static RacerDFSkillInfo[] GetDFRacerSkill(uint racerID, ref byte num)
    {
        num = 0;
        RacerInfo info = null;
        if (CurRacerInfo != null && CurRacerInfo.dwID == racerID)
        {
            info = CurRacerInfo;
        }
        else if (ssPlayerInfo.Instance != null)
        {
            info = ssPlayerInfo.Instance.GetRacerRTInfo(racerID);
        }
        if (info == null || info.astRacerDFSkillInfo == null)
        {
            return null;
        }
        num = (byte)Math.Min((int)info.bDFSkillInfoNum, info.astRacerDFSkillInfo.Length);
        return info.astRacerDFSkillInfo;
    }

    /// <summary>
    /// The localized description of a boss-mode skill ("RacerDFSkillDesc" + id) with the skill's
    /// three parameters filled in.
    /// </summary>
    public static string GetDFRacerSkillDesc(RacerDFSkillInfo skill)
    {
        if (skill == null || Localization.instance == null)
        {
            return string.Empty;
        }
        string format = Localization.instance.Get("RacerDFSkillDesc" + skill.bID);
        try
        {
            return string.Format(format, skill.dwPara1, skill.dwPara2, skill.dwPara3);
        }
        catch (FormatException)
        {
            return format;
        }
    }
}
