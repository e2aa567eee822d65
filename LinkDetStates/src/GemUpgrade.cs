/*
 * Drives the gem level-up screen. RebuildWidget reads the selected gem from the GemsDataManager
 * singleton, fills the labels, and picks one of two layouts: a level-cap layout that leads to the
 * advance screen, or a feeding layout with up to five material slots. UpdataIcon fills those
 * slots, sums the material experience and predicts the new level and the leftover bar fill.
 * OnUpgrade sends the request, sometimes after one or two confirmation pop-ups. The manager's
 * success event starts a bar animation in Update, which ends in OnStopAnim refreshing the UI; the
 * handler subscribed in RebuildWidget is removed in OnDisable.
 */
using System;
using UnityEngine;

public class GemUpgrade : MenuComponent<GemUpgrade>
{
	public UISprite m_uiGemIcon;
	public UILabel m_uiDesc;
	public UILabel m_uiAttribute;
	public UILabel m_uiLevel;
	public UILabel m_uiMaxNeedExp;
	public UILabel m_uiUpgradeNeedExp;
	public UILabel m_uiMaxLevelTips;
	public UILabel m_uiUpgradeBtnText;
	public UILabel m_uiConsumeTips;
	public UIButton m_uiAutoSelectBtn;
	public GameObject m_uiResourceList;
	public UIFilledSprite m_uiExpProgress;
	public GameObject[] m_IconsBtn;
	public GameObject m_uiFramework;
	public UIButton m_uiUpgradeBtn;

	public UILabel m_uiNewLevel;
	public UILabel m_uiNewAttribute;
	public GameObject m_uiNewInfoTips;
	public UILabel m_uiResourceTotalExp;
	public UILabel m_uiQualityLevel;
	public GameObject m_uiQualityLevelBG;
	public GameObject m_uiBigCollider;
	public GameObject m_uiSuccessEffect;
	public GameObject m_uiSuccessText;
	
	/// <summary>
	/// Set when the gem sits at its quality's level cap; OnUpgrade then opens the advance screen
	/// instead of requesting an upgrade.
	/// </summary>
	private bool m_bNeedAdvance = false;
	/// <summary>
	/// Experience still needed to reach the cap of the current quality; it is the threshold for
	/// auto-select and for the over-feed warning.
	/// </summary>
	private UInt64 m_ulTopLevelExp = 0;
	/// <summary>
	/// Bar fill still to animate after all level-ups, computed in UpdataIcon and spent in Update.
	/// </summary>
	private float m_fRemainProgress = 0.0f;
	/// <summary>
	/// Predicted level after feeding, clamped to the cap; Update counts m_curLevel up to this
	/// value.
	/// </summary>
	private byte m_newLevel = 0;
	/// <summary>
	/// m_curLevel, m_curQuality, m_bLvlUpperLimit and m_gemId are copied in RebuildWidget so Update
	/// can redraw the level and attribute labels while the animation runs.
	/// </summary>
	private byte m_curLevel = 0; // userdata
	private byte m_curQuality = 0; // userdata
	private byte m_bLvlUpperLimit = 0; // userdata
	private UInt32 m_gemId = 0; // userdata
	private bool m_bStartSuccessAnim = false;
	private bool m_bQualityWarningTips = false;
	private bool m_bOverFowelWarningTips = false;
	private bool m_bIsPlaySuccessText = false;
	/// <summary>
	/// Kept so OnDisable can remove the same delegate instance; null means not subscribed.
	/// </summary>
	private GemsDataManager.RespondEventNotify m_eventHandler = null;
	
	public override void RebuildWidget()
	{
		// Per-open state is reset here; the manager's m_ullUpgradeExp stays zero unless the
		// feeding branch below sets it.
		m_bNeedAdvance = false;
		m_ulTopLevelExp = 0;
		m_fRemainProgress = 0.0f;
		m_newLevel = 0;
		GemsDataManager.Instance.m_ullUpgradeExp = 0;
		m_bStartSuccessAnim = false;
		m_bQualityWarningTips = false;
		m_bOverFowelWarningTips = false;
		m_uiBigCollider.SetActiveRecursively(false);
		
		if (null != m_uiSuccessEffect)
		{
			m_uiSuccessEffect.SetActiveRecursively(false);
		}
		if (null != m_uiSuccessText)
		{
			// When OnStopAnim has just shown the success text, it stays visible for this one
			// rebuild and the flag is consumed, so the next rebuild hides it.
			if (!m_bIsPlaySuccessText)
			{
				m_uiSuccessText.SetActiveRecursively(false);
			}
			else
			{
				m_bIsPlaySuccessText = false;
			}
		}
		
		// Subscribes only once; later rebuilds skip this until OnDisable clears the field.
		if(null == m_eventHandler)
		{
			m_eventHandler += new GemsDataManager.RespondEventNotify(EventHandler);
			GemsDataManager.Instance.m_eventNotifier += m_eventHandler;
		}
		
		GemsDataManager.Instance.upgradeResourceList.SortByAscending();
		
		GemsDataManager.Instance.OwnGemsData.Filter(GemsBag.ApplyCondition.GemUpgrade);
		
		SSRes.JewelList desc = GemsDataManager.Instance.GetGemDesc(GemsDataManager.Instance.m_curSelGemInstanceID);
		
		if (null != desc)
		{
			if (null != m_uiGemIcon)
			{
				m_uiGemIcon.spriteName = desc.dwJewelID.ToString();
			}
		
			if (null != m_uiDesc)
			{
				m_uiDesc.text = StringUtility.UTF8BytesToString(ref desc.szJewelName);
			}
		}
		
		GemInfo info = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);
		
		if (null != info)
		{
			// nextParam is null when no higher quality exists, which decides whether the advance
			// button is offered. topLevel is the level row at the cap. The byte casts wrap at 255.
			SSRes.JewelParam param = GemsDataManager.Instance.GetGemParam(info.gemServerInfo.bStoneQuality);
			SSRes.JewelParam nextParam = GemsDataManager.Instance.GetGemParam((byte)(info.gemServerInfo.bStoneQuality + 1));
			SSRes.JewelLevel curLevel = GemsDataManager.Instance.GetGemLevelInfo(info.gemServerInfo.dwJEWELID, info.level);
			SSRes.JewelLevel nextLevel = GemsDataManager.Instance.GetGemLevelInfo(info.gemServerInfo.dwJEWELID, (byte)(info.level + 1));
			SSRes.JewelLevel topLevel = GemsDataManager.Instance.GetGemLevelInfo(info.gemServerInfo.dwJEWELID, param.bLvlUpperLimit);
			m_curLevel = info.level;
			m_curQuality = info.gemServerInfo.bStoneQuality;
			m_gemId = info.gemServerInfo.dwJEWELID;
			m_bLvlUpperLimit = param.bLvlUpperLimit;
			
			if (null != m_uiLevel)
			{
				m_uiLevel.text = string.Format(Localization.instance.Get("GemUpgradeLevel"), info.level, param.bLvlUpperLimit);
			}
			
			if (null != m_uiAttribute)
			{
				m_uiAttribute.text = GemsDataManager.Instance.GetGemAttribute(info.gemServerInfo.dwJEWELID, info.level, info.gemServerInfo.bStoneQuality, true);
			}
			
			if (null != m_uiQualityLevel)
			{
				m_uiQualityLevel.text = GemsDataManager.Instance.GetQualityExtraLevel(info.gemServerInfo.bStoneQuality);
			}
			
			if (null != m_uiQualityLevelBG)
			{
				// The background is shown only when the quality label has text.
				if (m_uiQualityLevel.text.Length > 0)
				{
					m_uiQualityLevelBG.SetActiveRecursively(true);
				}
				else
				{
					m_uiQualityLevelBG.SetActiveRecursively(false);
				}
			}
			
			SetFrameworkColor(info.gemServerInfo.bStoneQuality);
			
			// Cap reached: centered button, full bar and no material slots. The early return also
			// skips the guide block below.
			if (info.level >= param.bLvlUpperLimit)
			{
				m_uiMaxLevelTips.gameObject.SetActiveRecursively(true);
				m_uiAutoSelectBtn.gameObject.SetActiveRecursively(false);
				m_uiResourceList.SetActiveRecursively(false);
				m_uiUpgradeNeedExp.text = Localization.instance.Get("GemUpgradeNeedExp_F");
				m_uiMaxNeedExp.text = Localization.instance.Get("GemMaxNeedExp_F");
				m_uiUpgradeBtnText.text = Localization.instance.Get("GemUpgradeBtnLabel_A");
				m_uiUpgradeBtn.transform.localPosition = new Vector3(0.0f, m_uiUpgradeBtn.transform.localPosition.y, m_uiUpgradeBtn.transform.localPosition.z);
				m_bNeedAdvance = true;
				m_uiExpProgress.fillAmount = 1.0f;
				m_uiNewInfoTips.SetActiveRecursively(false);
				m_uiResourceTotalExp.gameObject.SetActiveRecursively(false);
				
				// With a higher quality the button leads to advancing; otherwise it is hidden and
				// the max-quality tip shows.
				if (null != nextParam)
				{
					m_uiUpgradeBtn.gameObject.SetActiveRecursively(true);
					m_uiMaxLevelTips.text = Localization.instance.Get("GemUpgradeMaxLevelTips");
				}
				else
				{
					m_uiUpgradeBtn.gameObject.SetActiveRecursively(false);
					m_uiMaxLevelTips.text = Localization.instance.Get("GemUpgradeMaxQualityTips");
				}
				return;
			}
			else if (null != nextLevel && null != topLevel)
			{
				m_uiUpgradeBtn.isEnabled = true;
				m_uiAutoSelectBtn.isEnabled = true;
				// Example: cap total 1000 and gem experience 650 give 350. The value is also
				// published to the manager.
				m_ulTopLevelExp = topLevel.ullTotalExp - info.gemServerInfo.ullExp;
				GemsDataManager.Instance.m_ullUpgradeExp = m_ulTopLevelExp;

				if (info.level >= param.bLvlUpperLimit)
				{
					m_uiMaxLevelTips.gameObject.SetActiveRecursively(true);
					m_uiMaxLevelTips.text = Localization.instance.Get("GemUpgradeMaxLevelTips");
					m_uiAutoSelectBtn.gameObject.SetActiveRecursively(false);
					m_uiResourceList.SetActiveRecursively(false);
					m_uiUpgradeNeedExp.text = Localization.instance.Get("GemUpgradeNeedExp_F");
					m_uiMaxNeedExp.text = Localization.instance.Get("GemMaxNeedExp_F");
					m_uiUpgradeBtnText.text = Localization.instance.Get("GemUpgradeBtnLabel_A");
					m_uiUpgradeBtn.transform.localPosition = new Vector3(0.0f, m_uiUpgradeBtn.transform.localPosition.y, m_uiUpgradeBtn.transform.localPosition.z);
					m_bNeedAdvance = true;
					m_uiExpProgress.fillAmount = 1.0f;
					m_uiNewInfoTips.SetActiveRecursively(false);
					m_uiResourceTotalExp.gameObject.SetActiveRecursively(false);
				}
				else
				{
					// Fraction of the current level done. Example: level total 400, gem experience
					// 500, next level needing 200 gives 0.5.
					m_uiExpProgress.fillAmount = (float)(info.gemServerInfo.ullExp - curLevel.ullTotalExp) / (float)nextLevel.ullExp;
					m_uiMaxLevelTips.gameObject.SetActiveRecursively(false);
					m_uiAutoSelectBtn.gameObject.SetActiveRecursively(true);
					m_uiResourceList.SetActiveRecursively(true);
					m_uiUpgradeBtnText.text = Localization.instance.Get("GemUpgradeBtnLabel_U");
					// Moves the button back to x = 120, undoing the x = 0 set by the cap layout.
					m_uiUpgradeBtn.transform.localPosition = new Vector3(120.0f, m_uiUpgradeBtn.transform.localPosition.y, m_uiUpgradeBtn.transform.localPosition.z);
					// Experience to the next level only, e.g. next total 600 minus 500 = 100.
					m_uiUpgradeNeedExp.text = string.Format(Localization.instance.Get("GemUpgradeNeedExp"), nextLevel.ullTotalExp - info.gemServerInfo.ullExp);
					m_uiMaxNeedExp.text = string.Format(Localization.instance.Get("GemMaxNeedExp"), m_ulTopLevelExp);
				
					// Gold cost takes precedence over trophies; if neither is positive, the label
					// keeps its earlier text.
					if (curLevel.dwUpgradeGold > 0)
					{
						m_uiConsumeTips.text = string.Format(Localization.instance.Get("GemUpgradeConsume_Gold"), curLevel.dwUpgradeGold);
					}
					else if (curLevel.dwUpgradeTrophy > 0)
					{
						m_uiConsumeTips.text = string.Format(Localization.instance.Get("GemUpgradeConsume_Trophy"), curLevel.dwUpgradeTrophy);
					}
					
					UpdataIcon();
				}
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemUpgradeInfoErrorTips"));
				m_uiUpgradeBtn.isEnabled = false;
				m_uiAutoSelectBtn.isEnabled = false;
				m_uiResourceList.SetActiveRecursively(false);
				m_uiMaxLevelTips.gameObject.SetActiveRecursively(false);
			}
		}
		
		// 引导
		if (GemsDataManager.Instance.m_bNeedGuid)
		{
			// The guide still runs when no gem info was found. Below the cap, the hand points at
			// the upgrade button once materials are chosen, otherwise at the first slot.
			if (!m_bNeedAdvance)
			{
				ssUtil.HelpTips.HideHelpGuid();
						
				if (GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Count > 0)
				{
					ssUtil.HelpTips.CreateHelpHand(m_uiUpgradeBtn.transform);
							
					UICamera.TargetCollider = m_uiUpgradeBtn.collider;
				}
				else
				{
					ssUtil.HelpTips.CreateHelpHand(m_IconsBtn[0].transform);
					UICamera.TargetCollider = m_IconsBtn[0].collider;
				}
			}
			else
			{
				ssUtil.HelpTips.CreateHelpHand(m_uiUpgradeBtn.transform);
				ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("GemGuidTips_7"));
				
				UICamera.TargetCollider = m_uiUpgradeBtn.collider;
			}
		}
	}
	
	/// <summary>
	/// Each slot handler passes its 1-based slot number to SelectResource.
	/// </summary>
	private void OnSelectResource_1()
	{
		SelectResource(1);
	}
	
	private void OnSelectResource_2()
	{
		SelectResource(2);
	}
	
	private void OnSelectResource_3()
	{
		SelectResource(3);
	}
	
	private void OnSelectResource_4()
	{
		SelectResource(4);
	}
	
	private void OnSelectResource_5()
	{
		SelectResource(5);
	}
	
	/// <summary>
	/// Slots show selected gems first, then resources. A slot within the gem count opens the bag's
	/// gem tab on that gem's page. A later slot, minus the gem count, indexes the resource page
	/// list. Example: 2 gems, slot 4 gives resource entry 2. Any other case opens the resource tab
	/// on its current page. Every branch caps selection at five and returns to this screen.
	/// </summary>
	private void SelectResource(int index)
	{
		if (GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count > 0 && index <= GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count)
		{
			GemsBag.m_curTabState = GemsBag.TabState.GemsList;
			GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemUpgrade;
			GemsDataManager.Instance.OwnGemsData.GotoPage(GemsDataManager.Instance.m_bagSelectedList.m_gemsList[index - 1]);
			GemsBag.m_selNumLimit = 5;
			MenuGems.NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.GEM_UPGRADE, GemsBag.m_curApplyCondition));
		}
		else if (GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Count > 0)
		{
			index -= GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count;
			
			if (index <= GemsDataManager.Instance.m_bagSelectedList.m_resourcePageIndexList.Count)
			{
				GemsBag.m_curTabState = GemsBag.TabState.UpgradeResourceList;
				GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemUpgrade;
				GemsDataManager.Instance.upgradeResourceList.m_curPage = GemsDataManager.Instance.m_bagSelectedList.m_resourcePageIndexList[index - 1].page;
				GemsBag.m_selNumLimit = 5;
				MenuGems.NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.GEM_UPGRADE, GemsBag.m_curApplyCondition));
			}
			else
			{
				GemsBag.m_curTabState = GemsBag.TabState.UpgradeResourceList;
				GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemUpgrade;
				GemsBag.m_selNumLimit = 5;
				MenuGems.NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.GEM_UPGRADE, GemsBag.m_curApplyCondition));
			}
		}
		else
		{
			GemsBag.m_curTabState = GemsBag.TabState.UpgradeResourceList;
			GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemUpgrade;
			GemsBag.m_selNumLimit = 5;
			MenuGems.NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.GEM_UPGRADE, GemsBag.m_curApplyCondition));
		}
	}
	
	/// <summary>
	/// Slot index v is shared across all three loops: gems first, then one slot per unit of each
	/// resource, then the rest up to 5 are blanked.
	/// </summary>
	private void UpdataIcon()
	{
		try
		{
			SSRes.JewelList desc = null;
			UInt64 ullTopLevelUpgradeExp = 0;
			int v = 0;
			byte quality = 0;

			for (; v < GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count; v++)
			{
				// A null description throws here and is handled by the catch below.
				desc = GemsDataManager.Instance.GetGemDesc(GemsDataManager.Instance.m_bagSelectedList.m_gemsList[v]);
				
				m_IconsBtn[v].transform.FindChild("Icon").gameObject.SetActiveRecursively(true);
				m_IconsBtn[v].transform.FindChild("Effect").gameObject.SetActiveRecursively(false);
				m_IconsBtn[v].transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = desc.dwJewelID.ToString();
				m_IconsBtn[v].transform.FindChild("Framework").gameObject.SetActiveRecursively(true);
				quality = GemsDataManager.Instance.OwnGemsData[GemsDataManager.Instance.m_bagSelectedList.m_gemsList[v]].gemServerInfo.bStoneQuality;
				m_IconsBtn[v].transform.FindChild("Quality").gameObject.GetComponent<UILabel>().text = GemsDataManager.Instance.GetQualityExtraLevel(quality);
				
				// Once set, this flag stays set until the next RebuildWidget.
				if(quality >= 3)
				{
					m_bQualityWarningTips = true;
				}
				
				SetGemFrameworkColor(m_IconsBtn[v].transform.FindChild("Framework"), GemsDataManager.Instance.m_bagSelectedList.m_gemsList[v]);
				
				// Gem experience is scaled by the manager's factor and truncated. Example: 1000 ×
				// 0.8 gives 800.
				ullTopLevelUpgradeExp += (UInt64)((float)GemsDataManager.Instance.OwnGemsData[GemsDataManager.Instance.m_bagSelectedList.m_gemsList[v]].gemServerInfo.ullExp * GemsDataManager.Instance.GetGem2UpgradeExp());
			}

			SSRes.DropMaterial res = null;

			foreach (Protocol.ItemValue item in GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Values)
			{
				res = GemsDataManager.Instance.GetResourceDropParam(item.dwItemID);

				if (null != res)
				{
					for (int i = 0; i < item.iItemValue; i++)
					{
						m_IconsBtn[v].transform.FindChild("Icon").gameObject.SetActiveRecursively(true);
						m_IconsBtn[v].transform.FindChild("Effect").gameObject.SetActiveRecursively(false);
						m_IconsBtn[v].transform.FindChild("Framework").gameObject.SetActiveRecursively(true);
						m_IconsBtn[v].transform.FindChild("Quality").gameObject.GetComponent<UILabel>().text = string.Empty;
						SetResourceFrameworkColor(m_IconsBtn[v].transform.FindChild("Framework"), res.bQuality);

						// The post-increment moves to the next slot after the last child is set.
						m_IconsBtn[v++].transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = StringUtility.UTF8BytesToString(ref res.szIcon);
					}

					// Example: dwEXP 50 with 3 units adds 150.
					ullTopLevelUpgradeExp += res.dwEXP * (UInt64)item.iItemValue;
				}
			}

			for (; v < 5; v++)
			{
				m_IconsBtn[v].transform.FindChild("Icon").gameObject.SetActiveRecursively(false);
				m_IconsBtn[v].transform.FindChild("Effect").gameObject.SetActiveRecursively(false);
				m_IconsBtn[v].transform.FindChild("Framework").gameObject.SetActiveRecursively(false);
				m_IconsBtn[v].transform.FindChild("Quality").gameObject.GetComponent<UILabel>().text = string.Empty;
			}
			
			GemInfo info = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);
			
			if (null != info)
			{
				SSRes.JewelParam gemParam = GemsDataManager.Instance.GetGemParam(info.gemServerInfo.bStoneQuality);
				
				if (ullTopLevelUpgradeExp > 0)
				{
					m_uiNewInfoTips.SetActiveRecursively(true);
					// Level reached with the gem's own experience plus all materials.
					m_newLevel = GemsDataManager.Instance.GetGemLevel(info.gemServerInfo.dwJEWELID, ullTopLevelUpgradeExp + info.gemServerInfo.ullExp);
					SSRes.JewelLevel nextLevel = null;
					
					// nextLevel stays null only when the prediction was clamped; at exactly the
					// cap, it is the row for cap + 1.
					if (m_newLevel > gemParam.bLvlUpperLimit)
					{
						m_newLevel = gemParam.bLvlUpperLimit;
					}
					else
					{
						nextLevel = GemsDataManager.Instance.GetGemLevelInfo(info.gemServerInfo.dwJEWELID, (byte)(m_newLevel + 1));
					}

					m_uiNewLevel.text = string.Format("{0}/{1}", m_newLevel, gemParam.bLvlUpperLimit);
					m_uiNewAttribute.text = GemsDataManager.Instance.GetGemAttribute(info.gemServerInfo.dwJEWELID, m_newLevel, info.gemServerInfo.bStoneQuality, false);
					SSRes.JewelLevel curLevel = GemsDataManager.Instance.GetGemLevelInfo(info.gemServerInfo.dwJEWELID, m_newLevel);
					
					// After a level gain, the remainder is the fill within the new level, drawn
					// after the full-bar wraps. Example: new level total 1000, combined 1150, next
					// level needing 300 gives 0.5.
					if (info.level < m_newLevel)
					{
						if (null != nextLevel)
						{
							m_fRemainProgress = (float)(info.gemServerInfo.ullExp + ullTopLevelUpgradeExp - curLevel.ullTotalExp) / (float)nextLevel.ullExp;
						}
						else
						{
							m_fRemainProgress = 0.0f;
						}
					}
					else
					{
						// Without a level gain, only the increase over the current fill is
						// animated. Example: 0.7 target minus 0.5 shown gives 0.2.
						m_fRemainProgress = (float)(info.gemServerInfo.ullExp + ullTopLevelUpgradeExp - curLevel.ullTotalExp) / (float)nextLevel.ullExp - m_uiExpProgress.fillAmount;
					}
				}
				else
				{
					m_uiNewInfoTips.SetActiveRecursively(false);
				}
			}
			
			m_uiResourceTotalExp.gameObject.SetActiveRecursively(true);
			
			// A total above what the cap needs is shown in red. The warning is raised when the
			// excess exceeds 20%: needing 500 with 650 selected gives 0.3.
			if (ullTopLevelUpgradeExp > m_ulTopLevelExp)
			{
				m_uiResourceTotalExp.text = string.Format(Localization.instance.Get("GemResourceTotalExp"),"[FF0000]", ullTopLevelUpgradeExp);
				
				if ((float)(ullTopLevelUpgradeExp - m_ulTopLevelExp) / (float)m_ulTopLevelExp > 0.2f)
				{
					m_bOverFowelWarningTips = true;
				}
				else
				{
					m_bOverFowelWarningTips = false;
				}
			}
			else
			{
				m_uiResourceTotalExp.text = string.Format(Localization.instance.Get("GemResourceTotalExp"), "[FFFFFF]", ullTopLevelUpgradeExp);
				m_bOverFowelWarningTips = false;
			}
		}
		catch (System.Exception)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("TipsFormat_5204"));
			MenuGems.NavigateUIPrev(false);
		}
	}
	
	/// <summary>
	/// Replaces the current selection with up to five items from the front of the sorted list.
	/// Items are added while the running experience stays within the need, plus the first one that
	/// crosses it. Example: need 300, experiences 100, 150, 200: all three are added and a fourth
	/// would stop the loop.
	/// </summary>
	private void OnAutoSelect()
	{
		if (GemsDataManager.Instance.upgradeResourceList.Count > 0)
		{
			GemsDataManager.Instance.upgradeResourceList.SortByAscending();
			int num = (GemsDataManager.Instance.upgradeResourceList.Count > 5) ? 5 : GemsDataManager.Instance.upgradeResourceList.Count;
			GemsDataManager.Instance.m_bagSelectedList.Clear();

			UInt64 current = 0;
			bool bEnd = false;
			for (int i = 0; i < num; i++)
			{
				current += GemsDataManager.Instance.GetResourceDropExp(GemsDataManager.Instance.upgradeResourceList[i]);

				if (current <= m_ulTopLevelExp)
				{
					GemsDataManager.Instance.m_bagSelectedList.AddResource(GemsDataManager.Instance.upgradeResourceList[i], new BagSelectList.ItemPageInfo(1, (UInt32)i));
				}
				else if (!bEnd)
				{
					bEnd = true;
					GemsDataManager.Instance.m_bagSelectedList.AddResource(GemsDataManager.Instance.upgradeResourceList[i], new BagSelectList.ItemPageInfo(1, (UInt32)i));
				}
				else
				{
					break;
				}
			}

			UpdataIcon();
		}
		else
		{
			GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemUpgrade;
			GemsBag.m_curTabState = GemsBag.TabState.UpgradeResourceList;
			GemsBag.m_selNumLimit = 5;
			MenuGems.NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.GEM_UPGRADE, GemsBag.m_curApplyCondition));
		}
	}
	
	/// <summary>
	/// A quality warning popup comes first, and its OK runs Step1. Step1 adds the over-feed popup
	/// if needed, so both warnings can chain before the request. Cancel does nothing.
	/// </summary>
	private void OnUpgrade()
	{
		if (m_bNeedAdvance) // 还未进阶
		{
			MenuGems.NavigateUINext(ViewGarage.UIState.GEM_ADVANCE, new GemsUIStatus(ViewGarage.UIState.GEM_UPGRADE, GemsBag.m_curApplyCondition));
		}
		else if (m_bQualityWarningTips) // 有绿色以上的晶石
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ConfirmUpgrade_Step1, null, Localization.instance.Get("GemUpgradeConfirmTips_1"));
		}
		else if (m_bOverFowelWarningTips)// 经验超过20%
		{
			ConfirmUpgrade_Step1();
		}
		else
		{
			GemsDataManager.Instance.GemsUpgradeRequest();
		}
	}

	private void ConfirmUpgrade_Step1()
	{
		if (m_bOverFowelWarningTips)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ConfirmUpgrade_Step2, null, Localization.instance.Get("GemUpgradeConfirmTips_2"));
		}
		else
		{
			GemsDataManager.Instance.GemsUpgradeRequest();
		}
	}

	private void ConfirmUpgrade_Step2()
	{
		GemsDataManager.Instance.GemsUpgradeRequest();
	}
	
	/// <summary>
	/// Tints the main frame's background and both frame edges by quality; the three named children
	/// must exist.
	/// </summary>
	private void SetFrameworkColor(byte quality)
	{
		UISlicedSprite background = m_uiFramework.transform.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite framedown = m_uiFramework.transform.FindChild("FrameDown").GetComponent<UISlicedSprite>();
		UISlicedSprite frameup = m_uiFramework.transform.FindChild("FrameUp").GetComponent<UISlicedSprite>();
		background.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
		framedown.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
		frameup.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
	}
	
	/// <summary>
	/// Instance IDs not in OwnGemsData leave the slot frame untouched.
	/// </summary>
	private void SetGemFrameworkColor(Transform obj, UInt64 id)
	{
		if (GemsDataManager.Instance.OwnGemsData.ContainsKey(id))
		{
			byte quality = GemsDataManager.Instance.OwnGemsData[id].gemServerInfo.bStoneQuality;
			UISlicedSprite background = obj.FindChild("Common_BG").GetComponent<UISlicedSprite>();
			UISprite framedown = obj.FindChild("FrameDown").GetComponent<UISprite>();
			UISprite frameup = obj.FindChild("FrameUp").GetComponent<UISprite>();
			background.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
			framedown.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
			frameup.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
		}
	}
	
	private void SetResourceFrameworkColor(Transform obj, byte quality)
	{
		UISlicedSprite background = obj.FindChild("Common_BG").GetComponent<UISlicedSprite>();
		UISprite framedown = obj.FindChild("FrameDown").GetComponent<UISprite>();
		UISprite frameup = obj.FindChild("FrameUp").GetComponent<UISprite>();
		background.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
		framedown.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
		frameup.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
	}
	
	/// <summary>
	/// Only the upgrade-success event acts. It starts the animation, shows the full-screen collider
	/// and the effect, and swaps each selected slot's icon and frame for its effect.
	/// </summary>
	private void EventHandler(GemsDataManager.EventNotifyType type)
	{
		if (type == GemsDataManager.EventNotifyType.GemUpgradeSuccess)
		{
			m_bStartSuccessAnim = true;
			m_uiBigCollider.SetActiveRecursively(true);
			m_uiSuccessEffect.SetActiveRecursively(true);
			int max = GemsDataManager.Instance.m_bagSelectedList.Count();
			Transform effectTran = null;
			Transform iconTran = null;
			Transform frameOject = null;
			
			for (int i = 0; i < max; i++)
			{
				effectTran = m_IconsBtn[i].transform.FindChild("Effect");
				
				if (null != effectTran)
				{
					effectTran.gameObject.SetActiveRecursively(true);
				}
				
				iconTran = m_IconsBtn[i].transform.FindChild("Icon");
				
				if (null != iconTran)
				{
					iconTran.gameObject.SetActiveRecursively(false);
				}
				
				frameOject = m_IconsBtn[i].transform.FindChild("Framework");
				
				if (null != frameOject)
				{
					frameOject.gameObject.SetActiveRecursively(false);
				}

				m_IconsBtn[i].transform.FindChild("Quality").gameObject.GetComponent<UILabel>().text = string.Empty;
			}
		}
	}
	
	/// <summary>
	/// Phase one fills the bar at 2 per second, wrapping and raising m_curLevel until it reaches
	/// m_newLevel. Phase two adds m_fRemainProgress at 1 per second. Below 0.01 remaining, it
	/// stops. At 0.02 s per frame, one level takes about 25 frames.
	/// </summary>
	private void Update()
	{
		if (m_bStartSuccessAnim)
		{
			if (m_curLevel < m_newLevel)
			{
				m_uiExpProgress.fillAmount += Time.deltaTime * 2;
				
				if (m_uiExpProgress.fillAmount >= 1.0f)
				{
					m_uiExpProgress.fillAmount = 0.0f;
					m_curLevel++;
					
					if (null != m_uiLevel)
					{
						m_uiLevel.text = string.Format(Localization.instance.Get("GemUpgradeLevel"), m_curLevel, m_bLvlUpperLimit);
					}
					
					if (null != m_uiAttribute)
					{
						m_uiAttribute.text = GemsDataManager.Instance.GetGemAttribute(m_gemId, m_curLevel, m_curQuality, true);
					}
				}
			}
			else if (m_fRemainProgress > 0.01f)
			{
				// The last step adds exactly what remains so the bar ends on the predicted fill.
				if (Time.deltaTime > m_fRemainProgress)
				{
					m_uiExpProgress.fillAmount += m_fRemainProgress;
					m_fRemainProgress = 0;
				}
				else
				{
					m_uiExpProgress.fillAmount += Time.deltaTime;
					m_fRemainProgress -= Time.deltaTime;
				}
			}
			else
			{
				OnStopAnim();		
			}
		}
	}
	
	/// <summary>
	/// The flag set here lets the next RebuildWidget keep the success text visible once.
	/// </summary>
	private void OnStopAnim()
	{
		m_bStartSuccessAnim = false;
		
		if (null != m_uiSuccessEffect)
		{
			m_uiSuccessEffect.SetActiveRecursively(false);
		}
		
		if (null != m_uiSuccessText)
		{
			m_uiSuccessText.SetActiveRecursively(true);
		}
		
		m_uiBigCollider.SetActiveRecursively(false);
		m_bIsPlaySuccessText = true;
		ViewGarage.Instance.RefreshCurrentUI();
	}
	
	/// <summary>
	/// Clearing the field lets the next RebuildWidget subscribe again.
	/// </summary>
	private void OnDisable()
	{
		GemsDataManager.Instance.m_eventNotifier -= m_eventHandler;
		m_eventHandler = null;
		m_bIsPlaySuccessText = false;
	}
}
