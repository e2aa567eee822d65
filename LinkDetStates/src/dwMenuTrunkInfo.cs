using UnityEngine;
using Protocol;

/// <summary>
/// Info card of an item in the drift car trunk: icon, name, description and count. A consumable
/// can be used from here (one at a time); its award is shown as a floating tip with an effect, and
/// the card closes once the last one is used.
/// </summary>
public class dwMenuTrunkInfo : MonoBehaviour
{
    /// <summary>
    /// Only one card at a time: Create releases the previous one first.
    /// </summary>
    public static dwMenuTrunkInfo m_Instance = null;

    public UISprite m_Icon;
    public UILabel m_Name;
    public UILabel m_Desc;
    public UILabel m_Num;
    public GameObject m_UseButton;
    public GameObject m_Effect;

    private uint m_ItemID;

    public static void Create(uint itemID)
    {
        ReleaseObject();
        Camera cam = ssGame.UICamera;
        GameObject go = ssUtil.InstantiateResource("UI/DriftWorld/dwMenuTrunkInfo", new Vector3(0f, 0f, -80f), Quaternion.identity, Vector3.one, cam != null ? cam.transform : null);
        if (go == null)
        {
            return;
        }
        m_Instance = go.GetComponent<dwMenuTrunkInfo>();
        if (m_Instance != null)
        {
            m_Instance.Show(itemID);
        }
    }

    void Show(uint itemID)
    {
        m_ItemID = itemID;
        SSRes.Thing thing = ssPlayerProfile.Instance.GetThing(itemID);
        if (m_Icon != null)
        {
            m_Icon.spriteName = itemID.ToString();
            m_Icon.MakePixelPerfect();
        }
        if (m_Name != null)
        {
            // The name comes from the thing's UTF-8 bytes when present, else from the localized
            // "Thing_Name_" key.
            m_Name.text = thing != null && thing.szName != null ? StringUtility.UTF8BytesToString(ref thing.szName) : Localization.instance.Get("Thing_Name_" + itemID);
        }
        if (m_Desc != null)
        {
            m_Desc.text = Localization.instance.Get("dwTrunkItemDesc_" + itemID);
        }
        if (m_UseButton != null)
        {
            // The use button shows only for tuning consumables; an unknown item hides it.
            NGUITools.SetActive(m_UseButton, thing != null && thing.chType == (sbyte)SSRes.THINGTYPE.ThingType_TuningConsume);
        }
        if (m_Effect != null)
        {
            NGUITools.SetActive(m_Effect, false);
        }
        // A card opened for an item with a count of 0 closes right away.
        RefreshItemNum();
    }

    int ItemCount
    {
        // Items absent from the list count as 0.
        get { return ssItemData.m_ItemList.ContainsKey(m_ItemID) ? ssItemData.m_ItemList[m_ItemID].Count : 0; }
    }

    public void RefreshItemNum()
    {
        int count = ItemCount;
        if (m_Num != null)
        {
            m_Num.text = count.ToString();
        }
        if (count <= 0)
        {
            // Releases m_Instance, which is this card.
            ReleaseObject();
        }
    }

    /// <summary>Floating "+count name" tip for what using the item gave.</summary>
    public void ShowAddTip(AwardInfo award)
    {
        if (award == null)
        {
            return;
        }
        int count;
        ENMAWARDCONTENTTYPE contentType;
        SSRes.THINGTYPE thingType;
        string typeName = ssUtil.GetAwardTypeAndCount(award, out count, out contentType, out thingType);
        if (typeName == null)
        {
            return;
        }
        string name = award.stContent.stItemValue != null ? Localization.instance.Get("Thing_Name_" + award.stContent.stItemValue.dwItemID) : typeName;
        DialogFadeInOut.CreateFadeDialog(transform, string.Format("+{0} {1}", count, name), 0.5f, 1.0f, 0.5f);
    }

    public void ShowEffect()
    {
        if (m_Effect == null)
        {
            return;
        }
        // Turning it off and on restarts an effect that is already playing.
        NGUITools.SetActive(m_Effect, false);
        NGUITools.SetActive(m_Effect, true);
    }

    void OnUse()
    {
        if (ItemCount > 0)
        {
            // Requests one use. The shown count changes only when RefreshItemNum runs.
            dwPlayerDriftCarMgr.ReqDriftConsume(m_ItemID, 1);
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
        ReleaseObject();
    }
}
