/*
 * Shows one gem resource as a pooled list row, with its icon, name, exp text and quality-coloured
 * frame, and passes checkbox changes on to a parent object. Init fills the row from the drop
 * parameters found by id and keeps the page and index. In upgrade mode it also restores the
 * checked state from the manager's selected list. OnActivate runs when the checkbox toggles: it
 * limits upgrade selections to five, and otherwise sends the id, checked flag, page and index to
 * the parent. Init has to run first so that the id, parent and position are set.
 */
using UnityEngine;
using System;

public class GemUpgradeResourceListItem : ssObjectPool
{
    public UISprite m_uiIcon;
    public UILabel m_uiName;
    public UILabel m_uiExp;
    public GameObject m_parent;
    public UICheckbox m_uiSelectFlag;
    public GameObject m_uiPrice;
    public GameObject m_uiFramework;

    private uint m_resourceID;

    private uint m_page;
    private uint m_index;

    public void Init(uint id, uint page, uint index, GameObject parent, GemsBag.ApplyCondition cond)
    {
        m_resourceID = id;

        m_parent = parent;
        m_page = page;
        m_index = index;

        if (m_uiPrice != null)
            m_uiPrice.SetActiveRecursively(false);

        SSRes.DropMaterial sSDropParam = GemsDataManager.Instance.GetResourceDropParam(id);
        if(sSDropParam != null)
        {
            if (m_uiExp != null)
                m_uiExp.text = String.Format(Localization.instance.Get("GemMaterialsExp"), sSDropParam.dwEXP);

            if (m_uiIcon)
            {
                m_uiIcon.spriteName = StringUtility.UTF8BytesToString(ref sSDropParam.szIcon);
            }
            if (m_uiName != null)
            {
                m_uiName.text = StringUtility.UTF8BytesToString(ref sSDropParam.szName);
            }
            SetFrameworkColor(sSDropParam.bQuality);
        }
        

        // In sell mode the checkbox's radio root is the row's parent, so checking one row unchecks
        // its siblings. In other modes a null root lets each row toggle on its own.
        if (GemsBag.m_curApplyCondition == GemsBag.ApplyCondition.GemSell)
            m_uiSelectFlag.radioButtonRoot = transform.parent;
        else
            m_uiSelectFlag.radioButtonRoot = null;

        // Clears the check first, so a row reused from the pool does not keep the previous entry's
        // state.
        m_uiSelectFlag.SetNoNotify(false);

        if (GemsBag.m_curApplyCondition == GemsBag.ApplyCondition.GemUpgrade)
        {
            // A row counts as selected only if both page and index match, so the same index on
            // another page does not match.
            for (int i = 0; i < GemsDataManager.Instance.m_bagSelectedList.m_resourcePageIndexList.Count; i++)
            {
                if (GemsDataManager.Instance.m_bagSelectedList.m_resourcePageIndexList[i].index == m_index &&
                    GemsDataManager.Instance.m_bagSelectedList.m_resourcePageIndexList[i].page == m_page)
                {
                    m_uiSelectFlag.SetNoNotify(true);
                    break;
                }
            }
        }
        else
        {
            m_uiSelectFlag.SetNoNotify(false);
        }

        if (m_uiPrice != null)
            m_uiPrice.SetActiveRecursively(false);
    }
    void OnActivate(bool bCheckd)
    {
        if(GemsBag.m_curApplyCondition == GemsBag.ApplyCondition.GemUpgrade)
        {
            // The count is taken before this row is added. With five rows already selected,
            // checking a sixth reverts the box and shows a tip. Unchecking always gets through.
            if (bCheckd && GemsDataManager.Instance.m_bagSelectedList.Count() >= 5)
            {
                m_uiSelectFlag.SetNoNotify(false);
                //提示
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemOverMaxResourceSelTips"));
                return;
            }
        }
        // The receiver must unpack the values in this order: id, checked, page, index. With
        // DontRequireReceiver, a parent that has no handler raises no error.
        object[] arg = { (uint)m_resourceID, bCheckd ,m_page,m_index };
        m_parent.SendMessage("OnResourceSelect", arg, SendMessageOptions.DontRequireReceiver);
    }

    void SetFrameworkColor(byte quality)
    {
        // Looks up three children by name; the up and down frames share the framework colour.
        var background = m_uiFramework.transform.FindChild("Background").GetComponent<UISlicedSprite>();
        var frameDown = m_uiFramework.transform.FindChild("FrameDown").GetComponent<UISlicedSprite>();
        var frameUp = m_uiFramework.transform.FindChild("FrameUp").GetComponent<UISlicedSprite>();

        background.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
        frameDown.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
        frameUp.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
    }
}
