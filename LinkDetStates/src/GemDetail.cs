using UnityEngine;

/// <summary>
/// Detail panel of the gem in the selected notch of the gems screen: name, level, quality colour
/// and attributes. A gem this client has no description for shows the unknown-gem tip instead
/// (the client needs an update).
/// </summary>
public class GemDetail : MonoBehaviour
{
    public UILabel m_Name;
    public UILabel m_Level;
    public UILabel m_Attribute;
    public UISprite m_Icon;
    public UISprite m_Frame;
    public GameObject m_Info;
    public GameObject m_UnknownGemTips;

    public void Refresh()
    {
        GemsDataManager mgr = GemsDataManager.Instance;
        GemInfo gem = mgr.GetOwnGemInfo(mgr.m_curSelGemInstanceID);
        SSRes.JewelList desc = gem != null ? mgr.GetGemDescByGemId(gem.gemServerInfo.dwJEWELID) : null;
        bool known = gem != null && desc != null;
        NGUITools.SetActive(m_Info, known);
        NGUITools.SetActive(m_UnknownGemTips, gem != null && desc == null);
        if (!known)
        {
            return;
        }
        uint jewelID = gem.gemServerInfo.dwJEWELID;
        byte quality = gem.gemServerInfo.bStoneQuality;
        if (m_Name != null)
        {
            m_Name.text = StringUtility.UTF8BytesToString(ref desc.szJewelName);
            m_Name.color = mgr.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
        }
        if (m_Level != null)
        {
            m_Level.text = "Lv." + gem.level;
        }
        if (m_Attribute != null)
        {
            m_Attribute.text = mgr.GetGemAttribute(jewelID, gem.level, quality);
        }
        if (m_Icon != null)
        {
            m_Icon.spriteName = jewelID.ToString();
            m_Icon.MakePixelPerfect();
        }
        if (m_Frame != null)
        {
            m_Frame.color = mgr.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
        }
    }

    /// <summary>Takes the unknown-gem tip down (before the notch is shown again).</summary>
    public void OnUnknowGemTips()
    {
        NGUITools.SetActive(m_UnknownGemTips, false);
    }
}
