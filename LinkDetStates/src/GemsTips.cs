using UnityEngine;
using Protocol;

/// <summary>
/// Tip card for a gem material, an accessory award or a gem: name, icon, level and description.
/// One card is open at a time, on the UI layer the caller names ("UI1" or "UI2").
/// </summary>
public class GemsTips : MonoBehaviour
{
    public enum eMateriaType
    {
        Material,
        AccessoryAward,
        Gem,
    }

    public UILabel m_Name;
    public UILabel m_Desc;
    public UILabel m_Level;
    public UISprite m_Icon;
    public UISprite m_Frame;
    /// <summary>Horizontal distance between award slots; the card of an award sits over its slot.</summary>
    public float m_SlotWidth = 160f;

    static GemsTips m_Instance = null;

    /// <summary>
    /// Every card goes through here, so opening one destroys the previous card whatever its layer.
    /// </summary>
    static GemsTips CreateCard(string layer)
    {
        ReleaseObject();
        Camera cam = ssGame.UICamera;
        GameObject go = ssUtil.InstantiateResource("UI/Normal/GemsTips", new Vector3(0f, 0f, -90f), Quaternion.identity, Vector3.one, cam != null ? cam.transform : null);
        if (go == null)
        {
            return null;
        }
        // Applied to the whole card hierarchy so the camera for that layer draws all its widgets.
        NGUITools.SetLayer(go, LayerMask.NameToLayer(layer));
        m_Instance = go.GetComponent<GemsTips>();
        return m_Instance;
    }

    /// <summary>Card for a thing (gem material or accessory award); index is the award's slot.</summary>
    public static void Create(uint id, eMateriaType type, int index, string layer)
    {
        GemsTips tips = CreateCard(layer);
        if (tips == null)
        {
            return;
        }
        // The localized "Thing_Name_<id>" text is only a fallback; a name in the thing's own data
        // replaces it.
        string name = Localization.instance.Get("Thing_Name_" + id);
        SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(id);
        if (thing != null && thing.szName != null)
        {
            name = StringUtility.UTF8BytesToString(ref thing.szName);
        }
        tips.SetText(tips.m_Name, name);
        tips.SetText(tips.m_Desc, Localization.instance.Get("Thing_Desc_" + id));
        if (tips.m_Level != null)
        {
            // Things have no level, so the level label stays hidden on these cards.
            NGUITools.SetActive(tips.m_Level.gameObject, false);
        }
        if (tips.m_Icon != null)
        {
            tips.m_Icon.spriteName = id.ToString();
            tips.m_Icon.MakePixelPerfect();
        }
        if (tips.m_Frame != null)
        {
            tips.m_Frame.color = GemsDataManager.Instance.GetQualityColor(GemsDataManager.Instance.GetResourceQuality(id), GemsDataManager.QualityColorPart.FRAMEWORK);
        }
        if (type == eMateriaType.AccessoryAward)
        {
            Vector3 pos = tips.transform.localPosition;
            // Only award cards move, to their slot: index 2 with a slot width of 160 gives x =
            // 320; y and z stay as created.
            pos.x = tips.m_SlotWidth * index;
            tips.transform.localPosition = pos;
        }
    }

    /// <summary>Card for a gem someone else has mounted.</summary>
    public static void Create(JewelVisibleInfo info, string layer)
    {
        // A null info opens nothing and leaves any card already open.
        if (info == null)
        {
            return;
        }
        GemsTips tips = CreateCard(layer);
        if (tips == null)
        {
            return;
        }
        SSRes.JewelList desc = GemsDataManager.Instance.GetGemDescByGemId(info.dwJewelID);
        tips.SetText(tips.m_Name, desc != null ? StringUtility.UTF8BytesToString(ref desc.szJewelName) : string.Empty);
        tips.SetText(tips.m_Desc, GemsDataManager.Instance.GetGemAttribute(info.dwJewelID, info.bJewelLvl, info.bJewelQuality));
        tips.SetText(tips.m_Level, "Lv." + info.bJewelLvl);
        if (tips.m_Icon != null)
        {
            tips.m_Icon.spriteName = info.dwJewelID.ToString();
            tips.m_Icon.MakePixelPerfect();
        }
        if (tips.m_Frame != null)
        {
            tips.m_Frame.color = GemsDataManager.Instance.GetQualityColor(info.bJewelQuality, GemsDataManager.QualityColorPart.FRAMEWORK);
        }
    }

    void SetText(UILabel label, string text)
    {
        if (label != null)
        {
            // Each written label is shown, whatever its state in the prefab.
            NGUITools.SetActive(label.gameObject, true);
            label.text = text;
        }
    }

    public static void ReleaseObject()
    {
        if (m_Instance != null)
        {
            Destroy(m_Instance.gameObject);
            m_Instance = null;
        }
    }

    void OnClose()
    {
        // Only the tracked card releases, so a card that is no longer m_Instance leaves a newer
        // card alone.
        if (this == m_Instance)
        {
            ReleaseObject();
        }
    }
}
