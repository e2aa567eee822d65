/*
 * Fills a "not enough resources" tip according to the gem bag's current tab, and routes its button
 * to a gem source or to level selection. In any other tab state the labels keep whatever text they
 * held before.
 */
using UnityEngine;

public class NoGemResourceTips : MonoBehaviour
{
    public UILabel m_uiText;
    public UILabel m_uiTips;
    public UILabel m_uiBtnText;

    void OnEnable()
    {
        if (GemsBag.m_curTabState == GemsBag.TabState.UpgradeGemList)
        {
            m_uiText.text = Localization.instance.Get("GemNoResourceText_1");
            m_uiTips.gameObject.SetActiveRecursively(false);
            m_uiBtnText.text = Localization.instance.Get("GemNoResourceBtnText_1");
        }
        else if (GemsBag.m_curTabState == GemsBag.TabState.UpgradeResourceList)
        {
            m_uiText.text = Localization.instance.Get("GemNoResourceText_2");
            m_uiTips.gameObject.SetActiveRecursively(true);
            m_uiTips.text = Localization.instance.Get("GemNoResourceTips_2");
            m_uiBtnText.text = Localization.instance.Get("GemNoResourceBtnText_2");
        }
    }

    /// <summary>
    /// In the resource tab, the current garage state is saved as the level menu's return state
    /// before switching to level selection.
    /// </summary>
    void OnGotoBtn()
    {
        if (GemsBag.m_curTabState == GemsBag.TabState.UpgradeGemList)
        {
            GemsGetTips.Popup();
        }
        else if (GemsBag.m_curTabState == GemsBag.TabState.UpgradeResourceList)
        {
            MenuLevelTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SELECT_LEVEL);
        }
    }
}
