/*
 * Fills a noble VIP level panel with its title and a list of perk lines. Init hides all eight
 * Content slots and always writes the savings requirement into Content1. Each perk present is
 * written into the next free slot, so shown lines stay contiguous with no gaps. At the end slots 1
 * through num are shown. The GameObject is named after the noble level.
 */
using UnityEngine;
using Protocol;

public class ItemNobleVIP : MonoBehaviour
{
    public UILabel m_Title;
    public GameObject m_Detail;

    /// <summary>
    /// This is the number of Content children under m_Detail. The savings line plus the seven
    /// conditional perks add up to exactly 8.
    /// </summary>
    private const uint MAX_CONTENT_NUM = 8;

    public void Init(NobleInfo info)
    {
        m_Title.text = string.Format(Localization.instance.Get("NobleVIPLevel"), info.bNobleLevel);
        
        // Every slot is hidden first, so slots left over from an earlier, longer call do not stay
        // visible.
        for (uint i = 1; i <= MAX_CONTENT_NUM; i++)
        {
            ShowVipContent(i, false);
        }

        // num is the index of the last filled slot; each added perk writes into the next one.
        uint num = 1;

        // 最上面默认显示一项
        m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VIP_SaveNum"), info.dwNeedSaveValue);
        if (info.bStationNormalPlayNum > 0)
        {
            num += 1;
            m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VIP_StationNormalPlayNum"), info.bStationNormalPlayNum);
        }

        if (info.bBuyEnergyNum > 0)
        {
            num += 1;
            m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VIP_BuyEnergyNum"), info.bBuyEnergyNum);
        }

        // The sweep configuration is indexed by level - 1. It is read only when the level is
        // between 1 and the configured level count and the feature is not closed by client tag.
        if (ssPlayerProfile.Instance.m_StationSweepInfo != null
            && info.bNobleLevel>0
            && info.bNobleLevel <= ssPlayerProfile.Instance.m_StationSweepInfo.stSweepTicketCfg.bLevelNum
            && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETTYPE_EMEPIC))
        {
            byte sweepNum = ssPlayerProfile.Instance.m_StationSweepInfo.stSweepTicketCfg.astSysGiveSweepTicketForNoblePlayerCfg[info.bNobleLevel - 1].bSysGiveSweepTicketForNoble;
            if (sweepNum > 0)
            {
                num += 1;
                m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VIP_StationSweepNum"), sweepNum);
            }
        }

        // The discount is stored as a whole number under 100 and shown divided by 10. For example,
        // 85 displays as 8.5.
        if (info.bJewelLotteryDiscount > 0 && info.bJewelLotteryDiscount < 100)
        {
            num += 1;
            m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VIP_JewelLotteryDiscount"), info.bJewelLotteryDiscount / 10.0f);
        }

        if (info.bPlayStationEliteNum > 0)
        {
            num += 1;
            m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VIP_PlayStationEliteNum"), info.bPlayStationEliteNum);
        }

        // Only the first award is used. It adds a line only when its item ID resolves to a gem
        // description.
        if (info.bAwardNum > 0)
        {
            uint dwJewelId = info.astAwardInfo[0].stContent.stItemValue.dwItemID;
            SSRes.JewelList jewel = GemsDataManager.Instance.GetGemDescByGemId(dwJewelId);
            if (jewel != null)
            {
                num += 1;
                m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("NobleVIPGift"), StringUtility.UTF8BytesToString(ref jewel.szJewelName));
            }   
        }

        if (info.bAdditionalDailyBuyTCarPartNum > 0)
        {
            num += 1;
            m_Detail.transform.Find("Content" + num + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("VIP_TCarPartBuyTimes"), info.bAdditionalDailyBuyTCarPartNum);
        }

        // Shows exactly the filled slots. For example, the savings line plus two perks gives num =
        // 3, so Content1 to Content3 are shown.
        for (uint i = 1; i <= num; i++)
        {
            ShowVipContent(i, true);
        }

        name = info.bNobleLevel.ToString();
    }

    /// <summary>
    /// Looks up the child by the name "Content" plus the index and toggles it and all its
    /// descendants.
    /// </summary>
    void ShowVipContent(uint index, bool bShow)
    {
        m_Detail.transform.Find("Content" + index).gameObject.SetActiveRecursively(bShow);
    }
}
