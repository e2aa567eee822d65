/*
 * Fills a noble VIP privilege panel from a Protocol.DriftNobleInfo record. Init sets the title,
 * hides every Content slot under m_Detail, then runs a fixed sequence of privilege checks and
 * writes each line that qualifies into the next free slot label, starting at Content1. A privilege
 * qualifies only when its bit in dwVisibleBit is set and its value is positive, or equals 1 for
 * the two on/off unlocks. After all checks, only the filled slots are shown again, and the
 * GameObject is renamed to the noble level.
 */
using UnityEngine;

public class dwItemNobleVIP : MonoBehaviour
{
    /// <summary>
    /// Matches the literal 12 that Init uses both as the slot count and as the cap on filled
    /// entries.
    /// </summary>
    private const uint MAX_CONTENT_NUM = 12;
    public GameObject m_Detail;
    public UILabel m_Title;

    public void Init(Protocol.DriftNobleInfo info)
    {
        if (m_Title)
        {
            m_Title.text = string.Format(Localization.instance.Get("dwVIP_Level"), info.bNobleLevel);
        }
        // All twelve slots are hidden first so lines from an earlier Init call are cleared,
        // because the later steps only turn slots on.
        for (uint num = 1; num <= 12; num++)
        {
            ShowVIPContent(num, false);
        }
        // Without m_Detail there is nowhere to write lines, so the title is the only thing this
        // call updates.
        if (m_Detail == null)
        {
            return;
        }
        // index counts the filled slots, and is also the number of the last slot written. Each
        // entry increments it before building the path, so the first entry lands in Content1.
        uint index = 0;
        // Above level 1, the first line states that this level includes the previous one,
        // formatted with bNobleLevel - 1. For example, level 4 writes 3 into Content1.
        if (info.bNobleLevel > 1)
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_ContainLastVIP"), info.bNobleLevel - 1);
        }
        else
        {
            index = 0;
        }
        // Each check needs its visibility bit, a positive value and a free slot. The index < 12
        // guard stops the counter at the last slot, and the order of the checks is the display
        // order. Example: level 3, bits 0x40 and 0x2 set, sweep count 5, energy count 0 gives
        // Content1 the inherited-level line and Content2 the sweep line, so index ends at 2.
        if (((info.dwVisibleBit & 0x40) > 0) && ((info.bDailyGrantDriftSweepNum > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyGrantDriftSweepNum"), info.bDailyGrantDriftSweepNum);
        }
        if (((info.dwVisibleBit & 2) > 0) && ((info.bDailyBuyDriftEnergyNum > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyBuyDriftEnergyNum"), info.bDailyBuyDriftEnergyNum);
        }
        if (((info.dwVisibleBit & 4) > 0) && ((info.bDailyBuyDriftStationEliteNum > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyBuyDriftStationEliteNum"), info.bDailyBuyDriftStationEliteNum);
        }
        if (((info.dwVisibleBit & 0x20) > 0) && ((info.bDailyResetSpecStationNum > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyResetSpecStationNum"), info.bDailyResetSpecStationNum);
        }
        if (((info.dwVisibleBit & 0x1000) > 0) && ((info.bDailyResetSpecMaterialStationNum > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyResetSpecMaterialStationNum"), info.bDailyResetSpecMaterialStationNum);
        }
        if (((info.dwVisibleBit & 0x80) > 0) && ((info.bDailyRefreshPartShopNum > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyRefreshPartShopNum"), info.bDailyRefreshPartShopNum);
        }
        if (((info.dwVisibleBit & 0x400) > 0) && ((info.bTechnologyPointLimit > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_TechnologyPointLimit"), info.bTechnologyPointLimit);
        }
        if (((info.dwVisibleBit & 0x800) > 0) && ((info.bDailyBuyTechnologyPointNum > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyBuyTechnologyPointNum"), info.bDailyBuyTechnologyPointNum);
        }
        if (((info.dwVisibleBit & 0x100) > 0) && ((info.bDailyTrophyExchangeForSilverCoin > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyTrophyExchangeForSilverCoin"), info.bDailyTrophyExchangeForSilverCoin);
        }
        if (((info.dwVisibleBit & 0x200) > 0) && ((info.bDailyGoldExchangeForSilverCoin > 0) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_DailyGoldExchangeForSilverCoin"), info.bDailyGoldExchangeForSilverCoin);
        }
        // The two unlock flags must equal exactly 1 rather than merely be positive, and their
        // format strings get no arguments.
        if (((info.dwVisibleBit & 8) > 0) && ((info.bOpenDrift10Sweep == 1) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_OpenDrift10Sweep"), new object[0]);
        }
        if (((info.dwVisibleBit & 0x10) > 0) && ((info.bOpenDrift1KeyPassSpecStation == 1) && (index < 12)))
        {
            index++;
            m_Detail.transform.Find("Content" + index + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("dwVIP_OpenDrift1KeyPassSpecStation"), new object[0]);
        }
        // Only slots 1 through index are shown again. When index is 0, every slot stays hidden.
        for (uint num = 1; num <= index; num++)
        {
            ShowVIPContent(num, true);
        }
        base.name = info.bNobleLevel.ToString();
    }

    /// <summary>
    /// Finds Content&lt;index&gt; directly under m_Detail and toggles it together with its
    /// children. Does nothing when m_Detail is missing.
    /// </summary>
    private void ShowVIPContent(uint index, bool bShow)
    {
        if (m_Detail)
        {
            m_Detail.transform.Find("Content" + index).gameObject.SetActiveRecursively(bShow);
        }
    }
}
