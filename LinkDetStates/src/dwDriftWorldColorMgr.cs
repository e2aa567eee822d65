/*
 * Provides a lazily created single instance that maps drift world quality levels to display colors
 * and localized texts. Colors come from m_ColorConfig, which a caller must assign. Until it is
 * assigned, every quality gets white. Level and description texts are looked up under keys built
 * from the quality number, and an empty string is returned when no translation exists.
 */
using Protocol;
using UnityEngine;

public class dwDriftWorldColorMgr
{
    private static dwDriftWorldColorMgr m_instance = null;
    public static dwDriftWorldColorMgr Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new dwDriftWorldColorMgr();
            }

            return m_instance;
        }
    }

    /// <summary>
    /// Must hold at least five colors, one per quality band, once qualities of 10 or more occur.
    /// </summary>
    public Color[] m_ColorConfig;
    public Color GetQualityColor(byte quality)
    {
        if (m_ColorConfig == null)
        {
            return new Color(1f, 1f, 1f);
        }
        // Starts at 0, so quality 0, which no band covers, also uses the first color.
        int configIndex = 0;
        // Bands: 1 maps to index 0, 2–3 to 1, 4–6 to 2, 7–9 to 3, and 10 and up to 4. For example,
        // quality 5 gives index 2.
        if (quality == 1)
        {
            configIndex = 0;
        }
        else if (2 <= quality && quality <= 3)
        {
            configIndex = 1;
        }
        else if (4 <= quality && quality <= 6)
        {
            configIndex = 2;
        }
        else if (7 <= quality && quality <= 9)
        {
            configIndex = 3;
        }
        else if (10 <= quality)
        {
            configIndex = 4;
        }
        return m_ColorConfig[configIndex];
    }
    
    /// <summary>
    /// 通过Quality得到语言描述
    /// </summary>
    /// <returns></returns>
    public string GetQulityLevelDesc(byte Quality)
    {
        string OrgKey = "dwQualityColorLevel_" + Quality;
        string key = Localization.instance.Get(OrgKey);
        // A result equal to the key itself is treated as a missing translation, so the caller gets
        // an empty string instead of the raw key; quality 3 looks up "dwQualityColorLevel_3".
        if (key != OrgKey)
        {
            return key;
        }
        return string.Empty;
    }

    /// <summary>
    /// 通过Quality得到语言描述
    /// </summary>
    /// <returns></returns>
    public string GetQulityLevelText(byte Quality)
    {
        string OrgKey = "dwQualityColorDesc_" + Quality;
        // Same missing-translation check as the level text, using the "dwQualityColorDesc_" key
        // prefix.
        string key = Localization.instance.Get(OrgKey);
        if (key != OrgKey)
        {
            return key;
        }
        return string.Empty;
    }
}
