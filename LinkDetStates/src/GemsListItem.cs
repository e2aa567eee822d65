using UnityEngine;

/// <summary>
/// One pooled gem entry of the gems bag: icon, name, level, quality frame and a mark when it is
/// mounted on a car. Ticking it tells the bag (OnGemSelect with the instance ID and the new tick);
/// in single-choice modes the list's parent makes the ticks exclusive. Init must run on each reuse.
/// </summary>
public class GemsListItem : ssObjectPool
{
    public UISprite m_uiIcon;
    public UILabel m_uiName;
    public UILabel m_uiLevel;
    public UICheckbox m_uiSelectFlag;
    public GameObject m_uiMounted;
    public GameObject m_uiFramework;

    private GameObject m_parent;
    private ulong m_instanceID;

    public void Init(GameObject parent, ulong instanceID, bool singleSelect)
    {
        m_parent = parent;
        m_instanceID = instanceID;

        GemsDataManager mgr = GemsDataManager.Instance;
        GemInfo gem = mgr.GetOwnGemInfo(instanceID);
        if (gem != null)
        {
            uint jewelID = gem.gemServerInfo.dwJEWELID;
            SSRes.JewelList desc = mgr.GetGemDescByGemId(jewelID);
            if (m_uiName != null)
            {
                m_uiName.text = desc != null ? StringUtility.UTF8BytesToString(ref desc.szJewelName) : string.Empty;
            }
            if (m_uiLevel != null)
            {
                m_uiLevel.text = "Lv." + gem.level;
            }
            if (m_uiIcon != null)
            {
                m_uiIcon.spriteName = jewelID.ToString();
            }
            NGUITools.SetActive(m_uiMounted, gem.gemServerInfo.dwCurVehicleID != 0);
            SetFrameworkColor(gem.gemServerInfo.bStoneQuality);
        }

        if (m_uiSelectFlag != null)
        {
            m_uiSelectFlag.radioButtonRoot = singleSelect ? transform.parent : null;
            m_uiSelectFlag.SetNoNotify(mgr.m_bagSelectedList.m_gemsList.Contains(instanceID));
        }
    }

    void OnActivate(bool bChecked)
    {
        if (m_parent == null)
        {
            return;
        }
        object[] arg = { m_instanceID, bChecked };
        m_parent.SendMessage("OnGemSelect", arg, SendMessageOptions.DontRequireReceiver);
    }

    void SetFrameworkColor(byte quality)
    {
        if (m_uiFramework == null)
        {
            return;
        }
        GemsDataManager mgr = GemsDataManager.Instance;
        UIWidget[] widgets = m_uiFramework.GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; ++i)
        {
            bool background = widgets[i].name == "Background";
            widgets[i].color = mgr.GetQualityColor(quality, background ? GemsDataManager.QualityColorPart.BACKGROUND : GemsDataManager.QualityColorPart.FRAMEWORK);
        }
    }
}
