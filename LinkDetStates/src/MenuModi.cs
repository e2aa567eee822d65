/*
 * Drives the garage refit panel, which has three upgrade rows. RebuildWidget reads the selected
 * car's three enhance levels from ssVehicleData. From those levels it sizes each row's progress
 * bar, shows the next upgrade's gold cost or a full-level marker, and shows the current and next
 * stat values. If all three levels are maxed, it asks MenuGarageMod to change its button. When the
 * modify tutorial is active, RebuildWidget also reports that step to the server and starts a timed
 * chain of two tips. The button handlers send refit requests or close the panel through
 * MenuGarage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using SSRes;

public class MenuModi : MenuComponent<MenuModi>
{
	public const int RefitIndexMax = 4;
	/// <summary>
	/// Enhance levels run from 0 to this value, so each per-level stat array is read at indices 0
	/// to RefitLevelMax.
	/// </summary>
	public const int RefitLevelMax = 4;
	
	public GameObject m_RefitPanel;
	public GameObject m_RefitRatePanel;
	public UILabel[] m_Gold;
	public UILabel[] m_Km;
	public UILabel[] m_Km2;
	public GameObject[] m_Km2Arrow;
	public GameObject[] m_Items;

	private bool m_IsShowRefitRate = false;
	public override void RebuildWidget()
	{
		// Only one of the two panels is active. The refit data below is refreshed only when the
		// rate panel is hidden.
		if (m_IsShowRefitRate)
		{
			m_RefitPanel.SetActiveRecursively(false);
			m_RefitRatePanel.SetActiveRecursively(true);
		}
		else
		{
		m_RefitPanel.SetActiveRecursively(true);
		m_RefitRatePanel.SetActiveRecursively(false);
		List<uint> CarList = Garage.Instance.m_TotalCarsList;
		VehicleParam vehicleparam = ssPlayerProfile.Instance.m_VehicleData[CarList[Garage.Instance.m_CurrentIndex]];
		int[] iRefitLevel = new int[3];
		// A car missing from m_VehicleList leaves the widget unfilled and returns early, which
		// also skips the tutorial step below.
		if (ssVehicleData.m_VehicleList.ContainsKey(CarList[Garage.Instance.m_CurrentIndex]))
		{
			ssVehicleInfo Vehicle = ssVehicleData.m_VehicleList[CarList[Garage.Instance.m_CurrentIndex]];
			iRefitLevel[0] = Vehicle.EnhanceLvl[0].Value;
			iRefitLevel[1] = Vehicle.EnhanceLvl[1].Value;
			iRefitLevel[2] = Vehicle.EnhanceLvl[2].Value;

			for (int i = 0; i < 3; i ++)
			{
				// At level 0 the pattern, the bar and the bar head are all hidden. At any higher
				// level they are all shown.
				if (iRefitLevel[i] == 0)
				{
					m_Items[i].transform.Find("ProcessPanel").transform.Find("ProPattern").gameObject.gameObject.SetActive(false);
					m_Items[i].transform.Find("ProcessPanel").transform.Find("ProBar").gameObject.gameObject.SetActive(false);
					m_Items[i].transform.Find("ProcessPanel").transform.Find("ProBarHead").gameObject.SetActive(false);
				}
				else if (iRefitLevel[i] >= 1)
				{
					/*改造进度条相关start*/
					m_Items[i].transform.Find("ProcessPanel").transform.Find("ProPattern").gameObject.gameObject.SetActive(true);
					m_Items[i].transform.Find("ProcessPanel").transform.Find("ProBar").gameObject.gameObject.SetActive(true);
					m_Items[i].transform.Find("ProcessPanel").transform.Find("ProBarHead").gameObject.SetActive(true);
				}
					Transform ProPattern = m_Items[i].transform.Find("ProcessPanel").transform.Find("ProPattern");
					// A width above 376 skips the rest of this row, including the level-4 head
					// hiding, because continue jumps to the next item.
					if (ProPattern.localScale.x > 376)
					{
						continue;
					}
					// The width grows 83.5 per level at a fixed height of 90. For example, level 3
					// gives 250.5 and level 4 gives 334.
					ProPattern.localScale = iRefitLevel[i] * new Vector3(83.5f, 0, 0) + new Vector3(0f, 90, 0);
					Transform ProBar = m_Items[i].transform.Find("ProcessPanel").transform.Find("ProBar");
					if (ProBar.localScale.x > 376)
					{
						continue;
					}
					ProBar.localScale = iRefitLevel[i] * new Vector3(83.5f, 0, 0) + new Vector3(0f, 90, 0);
					
					// At full level the head marker is hidden, so only the filled bar remains.
					if (iRefitLevel[i] == 4)
					{
						m_Items[i].transform.Find("ProcessPanel").transform.Find("ProBarHead").gameObject.SetActive(false);
					}
					/*改造进度条相关end*/

			}

			// The second if is the body of the first, so ChangeButton is sent only when all three
			// enhancements are at level 4. It is skipped when MenuGarageMod has no instance.
			if(iRefitLevel[0] == 4 && iRefitLevel[1] == 4 && iRefitLevel[2] == 4)
			if (MenuGarageMod.HasInstance)
			{
				MenuGarageMod.Instance.SendMessage("ChangeButton",SendMessageOptions.DontRequireReceiver);
			}

		}
		else
		{
			return;
		}

		VehicleParam vehicleparameter = ssPlayerProfile.Instance.m_VehicleData[CarList[Garage.Instance.m_CurrentIndex]];
		// iRefitLevel holds three entries, so m_Gold must not be longer than three. Each row also
		// uses the matching m_Items, m_Km2 and m_Km2Arrow entry.
		for (int i = 0; i < m_Gold.Length; i ++)
		{
			if (iRefitLevel[i] < RefitLevelMax)
			{
				m_Items[i].transform.Find("RefitFull").gameObject.active = false;
				m_Items[i].transform.Find("Button").gameObject.SetActiveRecursively(true);
				// The gold cost is indexed by the current level. For example, level 2 shows
				// EnhanceGold[2], the price of moving to level 3.
				m_Gold[i].text = vehicleparameter.EnhanceGold[iRefitLevel[i]].ToString();
				m_Km2[i].gameObject.active = true;
				m_Km2Arrow[i].gameObject.active = true;
			}
			else
			{
				//满级
				m_Items[i].transform.Find("RefitFull").gameObject.active = true;
				m_Items[i].transform.Find("Button").gameObject.SetActiveRecursively(false);
				m_Gold[i].text = Localization.instance.Get("FullLevel");
				m_Km2[i].gameObject.active = false;
				m_Km2Arrow[i].gameObject.active = false;
			}
		}

		// Below max, the second label previews the next level's value, so level 1 shows entries
		// [1] and [2]. At max, both labels repeat entry [4].
		if (iRefitLevel[0] < RefitLevelMax)
		{
			m_Km[0].text = vehicleparameter.AccelCoefShow[iRefitLevel[0]].ToString() + " Km/s";
			m_Km2[0].text = vehicleparameter.AccelCoefShow[iRefitLevel[0] + 1].ToString() + " Km/s";
		}
		else
		{
			m_Km[0].text = vehicleparameter.AccelCoefShow[iRefitLevel[0]].ToString() + " Km/s";
			m_Km2[0].text = vehicleparameter.AccelCoefShow[iRefitLevel[0]].ToString() + " Km/s";
		}

		if (iRefitLevel[1] < RefitLevelMax)
		{
			m_Km[1].text = vehicleparameter.MaxSpeedShow[iRefitLevel[1]].ToString() + " Km/h";
			m_Km2[1].text = vehicleparameter.MaxSpeedShow[iRefitLevel[1] + 1].ToString() + " Km/h";
		}
		else
		{
			m_Km[1].text = vehicleparameter.MaxSpeedShow[iRefitLevel[1]].ToString() + " Km/h";
			m_Km2[1].text = vehicleparameter.MaxSpeedShow[iRefitLevel[1]].ToString() + " Km/h";
		}

		if (iRefitLevel[2] < RefitLevelMax)
		{
			m_Km[2].text = vehicleparameter.GasConsumSpeedShow[iRefitLevel[2]].ToString() + " Km";
			m_Km2[2].text = vehicleparameter.GasConsumSpeedShow[iRefitLevel[2] + 1].ToString() + " Km";
		}
		else
		{
			m_Km[2].text = vehicleparameter.GasConsumSpeedShow[iRefitLevel[2]].ToString() + " Km";
			m_Km2[2].text = vehicleparameter.GasConsumSpeedShow[iRefitLevel[2]].ToString() + " Km";
		}
		
	}

		// The tutorial flag is updated locally before being sent in the report message. ModiTip1
		// then continues the tutorial after a delay.
		if (UserTutorialView.currentUITutor == UserTutorialView.UITutor.MODIFY)
		{
			ssPlayerInfo.UITutorialFlag = ssUtil.SetUITutorFlag(UserTutorialView.currentUITutor);
			CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSGID_CS_REQ_REPORTGUIDESTATUSOFUI);
			cs.stMsgPara.stCSReqReportGuideStatusOfUIPara.ullGuideStatusOfUI = ssPlayerInfo.UITutorialFlag;
			Network.Instance.SendCSMsg(ref cs, null);
			StartCoroutine(ModiTip1());
			return;
		}
	
    }

	/// <summary>
	/// Waits half a second, then points a tip at the Item2 row. Closing that tip calls ModiTip2.
	/// </summary>
	IEnumerator ModiTip1()
	{
		yield return new WaitForSeconds(0.5f);
		
		UserTutorialView UITutor = UserTutorialView.initUITutorial("ViewGarage", "MenuModi(Clone)/FlyInAnim/Panel/Refit/Item2", UserTutorialView.TutoType.TIPS, null, null, ModiTip2);
		UITutor.setBlackCurtain();
		UITutor.setTipFrame(-210f, 111f, Localization.instance.Get("UITutorial_ModifyTips2"), 0, -65f);
	
	}
	void ModiTip2()
	{
		UserTutorialView UITutor = UserTutorialView.initUITutorial("ViewGarage", "MenuModi(Clone)/FlyInAnim/Panel", UserTutorialView.TutoType.TIPS, null, null, null);
		UITutor.setBlackCurtain();
		UITutor.setTipFrame(-229f, -241f, Localization.instance.Get("UITutorial_ModifyTips3"), 0, -65f);
		// Resetting the tutorial to NONE keeps later rebuilds from reporting and starting the tips
		// again.
		UserTutorialView.currentUITutor = UserTutorialView.UITutor.NONE;
	}
	void tutoCallback()
	{
	}

    public void PlayEffect(int type, int level)
    {
    }

	void OnClose()
	{
		MenuComponent<MenuGarage>.Instance.SwitchModi();
	}

	/// <summary>
	/// All three upgrade handlers target ssPlayerInfo.CurVehicleID, not the car at the garage's
	/// current index that RebuildWidget displays.
	/// </summary>
	void OnUpgrade1(GameObject sender)
	{
		ssVehicleData.RequestEnhanceVehicle(ssPlayerInfo.CurVehicleID, REFIT_TYPE.REFIT_ENGINE);
	}

	void OnUpgrade2(GameObject sender)
	{
		ssVehicleData.RequestEnhanceVehicle(ssPlayerInfo.CurVehicleID, REFIT_TYPE.REFIT_SHELL);
	}

	void OnUpgrade3(GameObject sender)
	{
		ssVehicleData.RequestEnhanceVehicle(ssPlayerInfo.CurVehicleID, REFIT_TYPE.REFIT_EMISSIONS);
	}
	//高亮淡出
	void HighLightFadeOut(GameObject obj)
	{
		// Fades the object's alpha to 0 over 0.15 seconds.
		TweenAlpha.Begin(obj, 0.15f,0);

	}

	
}
