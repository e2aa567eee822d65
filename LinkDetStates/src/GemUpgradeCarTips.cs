/*
 * Sets the tip label from a 3×3 table indexed by the selected car's rate and the selected notch
 * type when both are in range. The other handler switches the garage to normal feature mode.
 */
using UnityEngine;

public class GemUpgradeCarTips : MonoBehaviour
{
    public UILabel m_uiLevelTips;
	
	private static string[][] TipsMatrix = new string[][]{ new string[]{"[B级]", "[A级]", "[S级]"},
															new string[]{string.Empty, "[A级]", "[S级]" },
															new string[]{string.Empty, string.Empty, "[S级]" }};
	
	void OnEnable()
	{
		if (null != GemsDataManager.Instance.curSelectCar)
		{
			byte notch = GemsDataManager.Instance.curSelectCar.m_curRate;
			byte type = GemsDataManager.Instance.m_curSelNotchType;
			
			// Row 2's length bounds the type because every row has three entries.
			if (TipsMatrix.Length > notch && TipsMatrix[2].Length > type)
			{
				m_uiLevelTips.text = TipsMatrix[notch][type];
			}
		}
	}

	void OnGoToUpgradeCar()
	{
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        MenuGarage.Instance.m_ShowFeature = MenuGarage.FEATURE_TYPE.NORMAL_FEATURE;
        MenuGarage.Instance.SwitchModi();
        MenuQuickStart.Instance.HideStartButton();
	}
}
