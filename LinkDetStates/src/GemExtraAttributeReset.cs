using UnityEngine;
using Protocol;

/// <summary>
/// Gem extra attribute reroll screen for the gem selected in the gems screen: one row per extra
/// attribute, each lockable (a locked attribute is kept, the others are rerolled; at least one
/// stays unlocked), the gold and trophy price for the number locked, and the gem consumed by the
/// reroll, picked in the gems bag. After a reroll the rerolled rows are marked once.
/// </summary>
public class GemExtraAttributeReset : MenuComponent<GemExtraAttributeReset>
{
    public UISprite m_uiGemIcon;
    public UILabel m_uiGemName;
    /// <summary>Rows with children "Name" (UILabel), "Lock" (UICheckbox) and "New".</summary>
    public GameObject[] m_uiAttriRows;
    public UILabel m_uiCostGold;
    public UILabel m_uiCostTrophy;
    public UISprite m_uiConsumeGemIcon;
    public UIButton m_uiResetBtn;

    public override void RebuildWidget()
    {
        GemsDataManager mgr = GemsDataManager.Instance;
        GemInfo gem = mgr.GetOwnGemInfo(mgr.m_curSelGemInstanceID);
        if (gem == null)
        {
            return;
        }
        JewelInfo info = gem.gemServerInfo;
        SSRes.JewelList desc = mgr.GetGemDescByGemId(info.dwJEWELID);
        if (m_uiGemName != null)
        {
            m_uiGemName.text = desc != null ? StringUtility.UTF8BytesToString(ref desc.szJewelName) : string.Empty;
        }
        if (m_uiGemIcon != null)
        {
            m_uiGemIcon.spriteName = info.dwJEWELID.ToString();
        }

        for (int i = 0; i < m_uiAttriRows.Length; ++i)
        {
            GameObject row = m_uiAttriRows[i];
            // Row i shows attribute i. Rows at or beyond bAttriNum are hidden, so a gem with 2
            // attributes shows only rows 0 and 1.
            bool used = i < info.bAttriNum;
            NGUITools.SetActive(row, used);
            if (!used)
            {
                continue;
            }
            SSRes.JewelAddtionAttriInfo attri = mgr.GetGemExtraAttributeData(info.astAttri[i].bAttriID);
            Transform name = row.transform.Find("Name");
            if (name != null)
            {
                // An attribute missing from the data still shows its value, with an empty name,
                // e.g. " +30".
                string attriName = attri != null ? StringUtility.UTF8BytesToString(ref attri.szAttriName) : string.Empty;
                name.GetComponent<UILabel>().text = string.Format("{0} +{1}", attriName, info.astAttri[i].dwAttriValue);
            }
            Transform lockBox = row.transform.Find("Lock");
            if (lockBox != null)
            {
                // The row index, cast to a byte, is the key in m_extraAttriLockList.
                lockBox.GetComponent<UICheckbox>().SetNoNotify(mgr.m_extraAttriLockList.Contains((byte)i));
            }
            Transform newMark = row.transform.Find("New");
            if (newMark != null)
            {
                // Bit i of MenuResetAttriFlag marks row i. For example, a flag of 5 (binary 101)
                // marks rows 0 and 2.
                NGUITools.SetActive(newMark.gameObject, ((mgr.MenuResetAttriFlag >> i) & 1) != 0);
            }
        }
        // The rerolled rows are marked for this showing only.
        mgr.MenuResetAttriFlag = 0;

        RefreshCost(mgr);

        // Only the first gem picked in the bag is the consume gem.
        bool hasConsumeGem = mgr.m_bagSelectedList.m_gemsList.Count > 0;
        if (m_uiConsumeGemIcon != null)
        {
            GemInfo consume = hasConsumeGem ? mgr.GetOwnGemInfo(mgr.m_bagSelectedList.m_gemsList[0]) : null;
            NGUITools.SetActive(m_uiConsumeGemIcon.gameObject, consume != null);
            if (consume != null)
            {
                m_uiConsumeGemIcon.spriteName = consume.gemServerInfo.dwJEWELID.ToString();
            }
        }
        if (m_uiResetBtn != null)
        {
            // A reroll needs a consume gem and at least one extra attribute to reroll.
            m_uiResetBtn.isEnabled = hasConsumeGem && info.bAttriNum > 0;
        }
    }

    void RefreshCost(GemsDataManager mgr)
    {
        uint gold = 0;
        uint trophy = 0;
        GemExtraAttributeCfg cfg = mgr.gemsExtraAttributeCfg;
        if (cfg != null && cfg.extraAttriPriceCfg != null)
        {
            int lockNum = mgr.m_extraAttriLockList.Count;
            // The price entry is matched on the exact lock count. If no entry matches, both costs
            // stay 0. If several match, the last one wins.
            for (int i = 0; i < cfg.extraAttriPriceCfg.bLockJewelAttriCfgNum; ++i)
            {
                if (cfg.extraAttriPriceCfg.astLockJewelAttriCfg[i].bLockAttriNum == lockNum)
                {
                    gold = cfg.extraAttriPriceCfg.astLockJewelAttriCfg[i].dwLockGold;
                    trophy = cfg.extraAttriPriceCfg.astLockJewelAttriCfg[i].dwLockTrophy;
                }
            }
        }
        if (m_uiCostGold != null)
        {
            m_uiCostGold.text = gold.ToString();
        }
        if (m_uiCostTrophy != null)
        {
            m_uiCostTrophy.text = trophy.ToString();
        }
    }

    /// <summary>Locks or unlocks the attribute of the row; the last unlocked one cannot be locked.</summary>
    void ToggleLock(int index)
    {
        GemsDataManager mgr = GemsDataManager.Instance;
        GemInfo gem = mgr.GetOwnGemInfo(mgr.m_curSelGemInstanceID);
        // Extra attribute indexes are ignored, e.g. OnLock3 on a gem with 2 attributes.
        if (gem == null || index >= gem.gemServerInfo.bAttriNum)
        {
            return;
        }
        byte attri = (byte)index;
        // A new lock is added only while the count after adding stays below bAttriNum. With 3
        // attributes at most 2 can be locked, so one is always rerolled.
        if (mgr.m_extraAttriLockList.Contains(attri))
        {
            mgr.m_extraAttriLockList.Remove(attri);
        }
        else if (mgr.m_extraAttriLockList.Count + 1 < gem.gemServerInfo.bAttriNum)
        {
            mgr.m_extraAttriLockList.Add(attri);
        }
        // The rebuild refreshes the checkbox states and the price for the new lock count.
        RebuildWidget();
    }

    void OnLock0() { ToggleLock(0); }
    void OnLock1() { ToggleLock(1); }
    void OnLock2() { ToggleLock(2); }
    void OnLock3() { ToggleLock(3); }

    void OnSelectConsumeGem()
    {
        GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemExtraAttributeReset;
        // The bag limits the pick to one consume gem.
        GemsBag.m_selNumLimit = 1;
        // Back from the bag, this screen is restored with the bag's GemExtraAttributeReset
        // condition.
        MenuGems.NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.GEM_EXTRA_ATTRIBUTE_RESET, GemsBag.m_curApplyCondition));
    }

    void OnReset()
    {
        GemsDataManager.Instance.GemsAttriLockAndResetRequest();
    }

    void OnBack()
    {
        MenuGems.NavigateUIPrev();
    }
}
