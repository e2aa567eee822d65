/*
 * Fills the arsenal's weapon viewer from the commodity record of the weapon selected in Arsenal,
 * and routes back and share clicks to the matching garage UI states.
 */
using System;
using UnityEngine;
using SSRes;

/// <summary>
/// Weapon viewer: shows the selected weapon's description; the logo and the share button are hidden.
/// </summary>
public class MenuViewWeapon : MenuComponent<MenuViewWeapon>
{
    // manor
    private ViewGarage.UIState backUIState = ViewGarage.UIState.STATE_NULL;
    public GameObject m_CarDesc = null;
    public UILabel m_labDesc = null;
    public UISprite m_Logo = null;
    public GameObject m_objShareStr;
    public GameObject m_objSharedStr;
    public GameObject m_objShareBtn;
    public UISprite m_PlatIcon;
    private int m_iShowBtnState = 1;
    // end of manor

    public bool HasThisWeapon(uint thisWeaponID)
    {
        if (!ssWeaponInfo.m_WeaponList.ContainsKey(thisWeaponID))
        {
            return false;
        }

        return true;
    }

    uint GetCurWeaponID()
    {
        // The selected id comes from Arsenal, which must exist when this runs.
        return Arsenal.Instance.m_SelectedWeaponID;
    }

    // IMenu
    public override void RebuildWidget()
    {
        // 1.  设置按钮状态
        uint carid = GetCurWeaponID();
        bool isTCar = false;

        isTCar = false;
        if (isTCar)
        {
            GameObject goldIcon = GameObject.Find("AwardGold").gameObject;
            GameObject noGoldIcon = GameObject.Find("NoGold").gameObject;
            if (WGPlatform.queryShareAwardNum() > 0 && WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK)
            {
                goldIcon.SetActive(true);
                noGoldIcon.SetActive(false);
            }
            else
            {
                goldIcon.SetActive(false);
                noGoldIcon.SetActive(true);
            }
        }
        else
        {
            m_objShareBtn.SetActive(false);
        }

        // 2.  desc + logo
        Commodity weapon = ssPlayerProfile.Instance.GetCommodity(carid);
        // The description comes from the commodity record of the selected id; an empty string
        // hides the description panel.
        string strDesc = StringUtility.UTF8BytesToString(ref weapon.szDesc);
        if (String.IsNullOrEmpty(strDesc))
        {
            m_CarDesc.SetActiveRecursively(false);
        }
        else
        {
            m_CarDesc.SetActiveRecursively(true);
            m_labDesc.text = strDesc;
        }
        // 3.  logo: a weapon's record has none
        m_Logo.enabled = false;
    }

    /// <summary>
    /// Sets the platform icon to the share background, then shows the "share" string for state 1
    /// and the "shared" string otherwise.
    /// </summary>
    void _SetShowBtnState()
    {
        m_PlatIcon.spriteName = "ShareCar_BG";
        m_PlatIcon.MakeSizePerfect();
        if (m_iShowBtnState == 1)
        {
            m_objShareStr.SetActiveRecursively(true);
            m_objSharedStr.SetActiveRecursively(false);
        }
        else
        {
            m_objShareStr.SetActiveRecursively(false);
            m_objSharedStr.SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// Back always returns to the arsenal, whatever screen opened this one.
    /// </summary>
    public void OnBackHome()
    {
        // back to last
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.ARSENAL);
    }

    /// <summary>
    /// Opens the weapon share screen only for an owned weapon; otherwise the ShareWeapon_NoCarTip
    /// popup is shown.
    /// </summary>
    public void OnShareWeapon()
    {
        uint carid = GetCurWeaponID();

        if (HasThisWeapon(carid))
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHARE_WEAPON);
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty,
                   Localization.instance.Get("ShareWeapon_NoCarTip"));
        }
    }
}
