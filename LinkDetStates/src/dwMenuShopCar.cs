/// <summary>
/// Shows the player's NewCoinFromCarDeposeNum value and a localized tip on every rebuild, skipping
/// any label that is not assigned.
/// </summary>
public class dwMenuShopCar : MenuComponent<dwMenuShopCar>
{
	public UILabel m_LaberThorhy;

	public UILabel m_MenuShopCarTips;

	public override void RebuildWidget()
	{
		if ((bool)m_LaberThorhy)
		{
			m_LaberThorhy.text = ssPlayerInfo.NewCoinFromCarDeposeNum.ToString();
		}
		if ((bool)m_MenuShopCarTips)
		{
			m_MenuShopCarTips.text = Localization.instance.Get("dwMenuShopCarTips");
		}
	}
}
