/*
 * Shows a popup listing the benefits of the player's current noble VIP level. Create destroys any
 * previous popup, instantiates the prefab under the UI camera, stores it in the static m_Current
 * and fills it. RefreshVipInfo first hides Content1 to Content7. It then writes each benefit whose
 * configured value qualifies into the next free slot in a fixed order, and shows only the slots it
 * used. Exiting calls ReleaseObject, which destroys the popup and clears m_Current.
 */
using System;
using UnityEngine;
using Protocol;

public class MenuNobleLevelUp : MonoBehaviour
{
    /// <summary>
    /// There are seven optional benefit checks below, so at most seven slots are ever filled.
    /// </summary>
    private const uint MAX_CONTENT_NUM = 7;

    /// <summary>
    /// Tracks the single live popup so that Create and ReleaseObject can replace or destroy it.
    /// </summary>
    private static MenuNobleLevelUp m_Current = null;
    public UILabel m_Title;
    public GameObject m_Detail;

    public static MenuNobleLevelUp Create()
    {
        ReleaseObject();

        GameObject go =
    Instantiate(Resources.Load("UI/Normal/MenuNobleLevelUp")) as GameObject;
        GameObject parent = ssGame.UICamera.gameObject;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            // The z offset of -20 places the popup in front of other UI under the camera, with
            // rotation and scale reset.
            go.transform.localPosition = new Vector3(0, 0, -20);
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
        }

        MenuNobleLevelUp nobleLvlUpObj = go.GetComponent<MenuNobleLevelUp>();
        m_Current = nobleLvlUpObj;

        if (null != m_Current)
        {
            m_Current.RefreshVipInfo();
        }

        return nobleLvlUpObj;

    }

    private void RefreshVipInfo()
    {

        // Every slot is hidden first, so slots left over from a previous fill are not shown when
        // fewer benefits apply.
        for (uint i = 1; i <= MAX_CONTENT_NUM; ++i)
        {
            ShowVipContent(i, false);
        }

        // Noble levels are 1-based while astNobleInfo is 0-based, so level 1 reads entry 0. A
        // level of 0, or one above bLevelNum, shows no benefits and no title.
        if (ssVipData.m_NobleVipLevel >= 1 &&
            ssVipData.m_NobleVipLevel <= ssVipData.m_NobleCfg.bLevelNum)
        {
            NobleInfo nobleLevelInfo = ssVipData.m_NobleCfg.astNobleInfo[ssVipData.m_NobleVipLevel-1];

            if (!object.ReferenceEquals(nobleLevelInfo, null))
            {
                // showNum is the index of the last filled slot. Benefits are packed without gaps:
                // if the normal play count is 0 but energy purchases are 5, the energy line goes
                // into Content1.
                uint showNum = 0;
                if (nobleLevelInfo.bStationNormalPlayNum > 0)    //关卡普通模式每日游戏次数
                {
                    showNum++;
                    m_Detail.transform.Find("Content" + showNum.ToString() + "/Label").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("VIP_StationNormalPlayNum"), nobleLevelInfo.bStationNormalPlayNum);
                }

                if (nobleLevelInfo.bBuyEnergyNum > 0)            //购买体力次数
                {
                    showNum++;
                    m_Detail.transform.Find("Content" + showNum.ToString() + "/Label").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("VIP_BuyEnergyNum"), nobleLevelInfo.bBuyEnergyNum);
                }

                // Sweep tickets are shown only when sweep info exists, the noble level lies within
                // the sweep config, and the sweep feature is not closed. The config is indexed by
                // bNobleLevel - 1.
                if (ssPlayerProfile.Instance.m_StationSweepInfo != null && nobleLevelInfo.bNobleLevel > 0 && nobleLevelInfo.bNobleLevel <= ssPlayerProfile.Instance.m_StationSweepInfo.stSweepTicketCfg.bLevelNum
                    && !ssUtil.CheckCloseTag(TagCloseType.CTT_StationSweepSwitch))
                {
                    byte bSweepNum = ssPlayerProfile.Instance.m_StationSweepInfo.stSweepTicketCfg.astSysGiveSweepTicketForNoblePlayerCfg[nobleLevelInfo.bNobleLevel - 1].bSysGiveSweepTicketForNoble;
                    if (bSweepNum > 0)
                    {
                        showNum++;   //扫荡次数
                        m_Detail.transform.Find("Content" + showNum.ToString() + "/Label").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("VIP_StationSweepNum"), bSweepNum);
                    }
                }

                // Only discounts from 1 to 99 are listed. The value is divided by ten for display,
                // so 80 is shown as 8.
                if (nobleLevelInfo.bJewelLotteryDiscount > 0 && nobleLevelInfo.bJewelLotteryDiscount < 100)   //大力神秘宝石抽取折扣
                {
                    showNum++;
                    m_Detail.transform.Find("Content" + showNum.ToString() + "/Label").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("VIP_JewelLotteryDiscount"), nobleLevelInfo.bJewelLotteryDiscount / 10.0f);
                }

                if (nobleLevelInfo.bPlayStationEliteNum > 0)                       //关卡精英模式次数
                {
                    showNum++;
                    m_Detail.transform.Find("Content" + showNum.ToString() + "/Label").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("VIP_PlayStationEliteNum"), nobleLevelInfo.bPlayStationEliteNum);
                }

                if (nobleLevelInfo.bAwardNum > 0)
                {
                    // Only the first award entry is shown. Its item is looked up as a gem, and the
                    // line is skipped if no gem description is found.
                    var giftId = nobleLevelInfo.astAwardInfo[0].stContent.stItemValue.dwItemID;
                    SSRes.JewelList jewel = GemsDataManager.Instance.GetGemDescByGemId(giftId);
                    if (!object.ReferenceEquals(jewel, null))
                    {
                        showNum++;
                        m_Detail.transform.Find("Content" + showNum.ToString() + "/Label").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("NobleVIPGift"), StringUtility.UTF8BytesToString(ref jewel.szJewelName));
                    }
                }

                if (nobleLevelInfo.bAdditionalDailyBuyTCarPartNum > 0)   //追加购买次数
                {
                    showNum++;
                    m_Detail.transform.Find("Content" + showNum.ToString() + "/Label").GetComponent<UILabel>().text = String.Format(Localization.instance.Get("VIP_TCarPartBuyTimes"), nobleLevelInfo.bAdditionalDailyBuyTCarPartNum);
                }

                // Only the slots that received text are re-shown. The rest stay hidden from the
                // earlier loop.
                for (uint i = 1; i <= showNum; ++i)
                {
                    ShowVipContent(i, true);
                }

            }

            // m_Current was set by Create before this call, so it is this popup's own title label.
            m_Current.m_Title.text = String.Format(Localization.instance.Get("NobleLevelUpTitle"), ssVipData.m_NobleVipLevel);
        }
    }

    private void ShowVipContent(uint index, bool bShow)
    {
        m_Detail.transform.Find("Content" + index.ToString()).gameObject.SetActiveRecursively(bShow);
    }

    /// <summary>
    /// Does nothing when no popup is live. Clearing m_Current afterwards lets a later Create start
    /// fresh.
    /// </summary>
    public static void ReleaseObject()
    {
        if (m_Current != null)
        {
            GameObject.Destroy(m_Current.gameObject);
            m_Current = null;
        }
    }

    private void OnExit()
    {
        ReleaseObject();
    }
}
