/*
 * Fills the arsenal top bar with the player's trophy and gold counts, the selected weapon's name
 * and level as "current/max", and the heart count, and handles its back and add buttons. Back
 * returns to the state stored in m_StateFrom when one was set; otherwise it goes from the arsenal
 * to car choice.
 */
using UnityEngine;

public class MenuArsenalTopNav : MenuComponent<MenuArsenalTopNav>
{
	public UILabel			m_LabelTrophy;
	public UILabel			m_LabelGold;
	public UILabel			m_LabelWeaponName;
	public UILabel			m_LabelWeaponLevel;
    public HeartBar         heartBar;
	
    /// <summary>
    /// Static, so other screens can set it before opening the arsenal; OnBackHome uses it once and
    /// resets it to STATE_NULL, so the next back press takes the default route.
    /// </summary>
    public static ViewGarage.UIState m_StateFrom = ViewGarage.UIState.STATE_NULL;
    public void OnBackHome()
    {
        if (m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            ViewGarage.Instance.SetUIState(m_StateFrom);
            m_StateFrom = ViewGarage.UIState.STATE_NULL;
        }
        else if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.ARSENAL)
        {
            Garage.Instance.NextCar(0);
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
        }
    }
    void OnAddHeart()
    {
        MenuShopGoldMod.Create().BuyHeartView();
    }

    void OnAddWealth()
    {
        MenuShopGoldMod.Create().BuyCoinView();
    }

	public override void RebuildWidget()
	{
		m_LabelTrophy.text = ssPlayerInfo.Trophy.ToString();
		m_LabelGold.text = ssPlayerInfo.Gold.ToString();
		
		if(Arsenal.Instance.m_SelectedWeaponID > 0)
		{
			m_LabelWeaponName.text = StringUtility.UTF8BytesToString(ref ssPlayerProfile.Instance.GetCommodity(Arsenal.Instance.m_SelectedWeaponID).szName);
			Protocol.WeaponInfo weaponInfo1 = ssWeaponInfo.QueryWeaponInfo(Arsenal.Instance.m_SelectedWeaponID);
			uint MaxLevel = ssPlayerProfile.Instance.GetFlightModeWeaponMaxLevel(Arsenal.Instance.m_SelectedWeaponID);
			// A weapon the player does not own has no WeaponInfo, so the label shows level 1 of
			// the max, e.g. "1/5" for a five-level weapon.
			if(weaponInfo1 != null)
			{
				m_LabelWeaponLevel.text = string.Format("{0}/{1}", weaponInfo1.bLevel, MaxLevel);
			}
			else
			{
				m_LabelWeaponLevel.text = string.Format("{0}/{1}", 1, MaxLevel);
			}
		}

        // heartBar may be unassigned, in which case the heart count is left as it was.
        if(heartBar!=null)
        {
            heartBar.currentHeart = ssPlayerInfo.Tire;
        }
	}
}
