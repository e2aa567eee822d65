/*
 * Prepares the panel for opening a gem notch: it hides the unlock effect, sets the tip texts, and
 * shows a red point while punch tools are held. The buttons send the punch request or open the
 * gold shop.
 */
using UnityEngine;

public class OpenNotch : MonoBehaviour
{
    public GameObject m_uiUnLockEffect;
    public UILabel m_uiDrillNumTips;
    public UILabel m_uiRechageTips;
    public GameObject m_uiRedPoint;
    void OnEnable()
    {
        m_uiUnLockEffect.SetActiveRecursively(false);
        m_uiRechageTips.text = Localization.instance.Get("GemOpenNotchTips_1");
        uint punchNotchToolNum = GemsDataManager.Instance.GetPunchNotchToolNum(GemsDataManager.Instance.m_curSelNotchType);
        if (punchNotchToolNum > 0)
        {
            // The colour tag passed to the tip differs only by whether the tool count is above
            // zero; the count itself is formatted after it.
            m_uiDrillNumTips.text = string.Format(Localization.instance.Get("GemOpenNotchTips_2"), "[008000]", punchNotchToolNum);
        }
        else
        {
            m_uiDrillNumTips.text = string.Format(Localization.instance.Get("GemOpenNotchTips_2"), "[FF0000]", punchNotchToolNum);
        }

        // The count is read again here; the red point is shown only when it is above zero, and
        // only if one is assigned.
        if (GemsDataManager.Instance.GetPunchNotchToolNum(GemsDataManager.Instance.m_curSelNotchType) > 0)
        {
            if(m_uiRedPoint != null)
                m_uiRedPoint.SetActiveRecursively(true);
        }
        else
        {
            if(m_uiRedPoint != null)
                m_uiRedPoint.SetActiveRecursively(false);
        }
    }

    void OnOpenNotch()
    {
        GemsDataManager.Instance.GemsPunchRequest();
    }

    void OnRecharge()
    {
        // Opens the gold shop and sends it "Select3", which must match a method on the shop
        // object.
        MenuShopGold shop = MenuShopGold.Create();
        shop.SendMessage("Select3");
    }
}
