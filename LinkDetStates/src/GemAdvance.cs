/*
 * Shows a selected gem beside a preview of the same gem one quality higher, lists the materials
 * the advance costs in up to five clickable slots, and sends the advance request. RebuildWidget
 * reads the gem chosen in GemsDataManager, fills both panels, and then picks gem mode or resource
 * mode from the quality's parameters. The mode decides what the slot click handlers open, and
 * m_bCanAdvance gates both the advance button and gem selection. A delegate subscribed to
 * GemsDataManager's notifier plays the success sequence. After a three second Invoke,
 * DoSuccessEffectFinalShow hides the old gem and lights up the new one.
 */
using UnityEngine;
using System;

public class GemAdvance : MenuComponent<GemAdvance>
{
	/// <summary>
	/// Panel roots whose children are looked up by name ("Icon", "Attribute", "Level", "Gem_Name",
	/// "Quality", "QualityBG", "NameBG"), so the prefab hierarchy must keep those names.
	/// </summary>
	public Transform m_curGemInfo = null;
	public Transform m_newGemInfo = null;
	/// <summary>
	/// Cost slots indexed in step with the requirement arrays; every loop dereferences each element
	/// and its UIButton without null checks, and the click handlers reach indices 0 to 4.
	/// </summary>
	public Transform[] m_resourceList = null; // Transform
	public UIButton m_uiAdvanceBtn = null;
	public GameObject m_uiCurGemFramework = null;
	public GameObject m_uiNewGemFramework = null;
	public GameObject m_uiSuccessEffect = null;
	public GameObject m_uiSuccessText = null;
	public UILabel m_uiConsumeTips = null;
	public UILabel m_uiMaxQualityTips = null;

	/// <summary>
	/// Written during RebuildWidget, where the last write comes from CanAdvanceByCond; read by
	/// OnAdvance, SelectGems and the guide logic.
	/// </summary>
	private bool m_bCanAdvance = false;
	/// <summary>
	/// Required gem count for the current quality, handed to GemsBag.m_selNumLimit when the bag
	/// opens for selection.
	/// </summary>
	private int m_needGemsNum = 0;
	/// <summary>
	/// Holds NeedItemID only in resource mode and is reset to null on every rebuild, so
	/// SelectResource does nothing until resource mode fills it.
	/// </summary>
	private uint[] m_needItems = null;
	/// <summary>
	/// Kept so OnDisable can remove the exact delegate that was added; null means not subscribed.
	/// </summary>
	private GemsDataManager.RespondEventNotify m_eventHandler = null;
	private enum Mode
	{
		Gems,
		Resource
	}
	/// <summary>
	/// Chosen in RebuildWidget and read by the OnResourceSelect_N handlers to decide between bag
	/// selection and material tips.
	/// </summary>
	private Mode m_mode = Mode.Gems;
	
	/// <summary>
	/// Redraws the whole screen from GemsDataManager's current selection; it can run many times, so
	/// each step resets what an earlier run or a success sequence may have changed.
	/// </summary>
	public override void RebuildWidget()
	{
		// Subscribes once per enable: OnDisable clears the field, so the next rebuild after
		// re-enabling subscribes again instead of adding a second copy.
		if (m_eventHandler == null)
		{
			m_eventHandler = new GemsDataManager.RespondEventNotify(EventHandler);
			GemsDataManager.Instance.m_eventNotifier += m_eventHandler;
		}

		// Success visuals from a previous advance are hidden before the new state is drawn.
		if(m_uiSuccessEffect != null)
		{
			m_uiSuccessEffect.SetActiveRecursively(false);
		}

		if(m_uiSuccessText != null)
		{
			m_uiSuccessText.SetActiveRecursively(false);
		}

		if(m_uiMaxQualityTips != null)
		{
			m_uiMaxQualityTips.gameObject.SetActiveRecursively(false);
		}
		
		m_needItems = null;
		GemInfo curGemInfo = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_curSelGemInstanceID);
		// The selected instance is no longer owned, so a tip is shown and the menu steps back;
		// returning here keeps every panel lookup below from using a null gem.
		if(curGemInfo == null)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("TipsFormat_5205"));
			MenuGems.NavigateUIPrev();	
			return;	
		}
		
		SSRes.JewelList jewel = GemsDataManager.Instance.GetGemDesc(GemsDataManager.Instance.m_curSelGemInstanceID);
		// Parameters of the current quality supply the level cap, the advance cost and the needed
		// gem count used further down.
		SSRes.JewelParam curGemParam = GemsDataManager.Instance.GetGemParam(curGemInfo.gemServerInfo.bStoneQuality);
			
		// set current gem information
		Transform iconTran = m_curGemInfo.FindChild("Icon");
		Transform attribTran = m_curGemInfo.FindChild("Attribute");
		Transform levelTran = m_curGemInfo.FindChild("Level");
		Transform gemNameTran = m_curGemInfo.FindChild("Gem_Name");
		Transform qualityTran = m_curGemInfo.FindChild("Quality");
		Transform qualityBgTran = m_curGemInfo.FindChild("QualityBG");
		Transform nameBgTran = m_curGemInfo.FindChild("NameBG");
		if(iconTran != null)
		{
			iconTran.gameObject.SetActiveRecursively(true);
			UISprite iconSp = iconTran.GetComponent<UISprite>();
			if(iconSp != null)
			{
				// Icon sprites are named by the gem's jewel ID as decimal text.
				iconSp.spriteName = curGemInfo.gemServerInfo.dwJEWELID.ToString();					
			}		
		}	
		
		if(levelTran != null)
		{
			levelTran.gameObject.SetActiveRecursively(true);
			UILabel level = levelTran.GetComponent<UILabel>();
			if(level != null)
			{
				// The localized format gets the current level and this quality's level cap as its
				// two arguments.
				level.text = string.Format(Localization.instance.Get("GemAdvanceLevel"), (int)curGemInfo.level, (int)curGemParam.bLvlUpperLimit);						
			}			
		}		

		if(attribTran != null)
		{
			attribTran.gameObject.SetActiveRecursively(true);
			UILabel attrib = attribTran.GetComponent<UILabel>();
			if(attrib != null)
			{
				attrib.text = GemsDataManager.Instance.GetGemAttribute(curGemInfo.gemServerInfo.dwJEWELID, curGemInfo.level, curGemInfo.gemServerInfo.bStoneQuality, true);						
			}			
		}	
		
		if(gemNameTran != null)
		{
			gemNameTran.gameObject.SetActiveRecursively(true);
			UILabel gemName = gemNameTran.GetComponent<UILabel>();
			if(gemName != null)
			{
				gemName.text = StringUtility.UTF8BytesToString(ref jewel.szJewelName);						
			}			
		}	
		
		if(qualityTran != null)
		{
			qualityTran.gameObject.SetActiveRecursively(true);
			UILabel qualityLb = qualityTran.GetComponent<UILabel>();
			if(qualityLb != null)
			{
				qualityLb.text = GemsDataManager.Instance.GetQualityExtraLevel(curGemInfo.gemServerInfo.bStoneQuality);						
				if(qualityBgTran != null)
				{
					// An empty quality suffix hides its background plate so no blank badge is
					// drawn.
					if(qualityLb.text.Length > 0)
					{
						qualityBgTran.gameObject.SetActiveRecursively(true);		
					}
					else
					{
						qualityBgTran.gameObject.SetActiveRecursively(false);							
					}
				}					
			}			
		}	
		
		if(nameBgTran != null)
		{
			nameBgTran.gameObject.SetActiveRecursively(true);
		}

		SetFrameworkColor(m_uiCurGemFramework, curGemInfo.gemServerInfo.bStoneQuality);
		// Quality plus one as a byte, so a quality of 255 would wrap to 0.
		SetFrameworkColor(m_uiNewGemFramework, (byte)(curGemInfo.gemServerInfo.bStoneQuality + 1));
		
		// set new gem information
		SSRes.JewelParam newGemParam = GemsDataManager.Instance.GetGemParam((byte)(curGemInfo.gemServerInfo.bStoneQuality + 1));
		iconTran = m_newGemInfo.FindChild("Icon");
		attribTran = m_newGemInfo.FindChild("Attribute");
		levelTran = m_newGemInfo.FindChild("Level");
		gemNameTran = m_newGemInfo.FindChild("Gem_Name");
		qualityTran = m_newGemInfo.FindChild("Quality");
		qualityBgTran = m_newGemInfo.FindChild("QualityBG");
		if(newGemParam != null)
		{
			if(iconTran != null)
			{
				UISprite iconSp = iconTran.GetComponent<UISprite>();
				if(iconSp != null)
				{
					iconSp.spriteName = curGemInfo.gemServerInfo.dwJEWELID.ToString();	
					// The preview icon is tinted half grey until DoSuccessEffectFinalShow restores
					// full white after a successful advance.
					iconSp.color = new Color(0.5f, 0.5f, 0.5f);				
				}		
			}	
			
			if(levelTran != null)
			{
				UILabel level = levelTran.GetComponent<UILabel>();
				if(level != null)
				{
					// The level shown stays the current one while the cap comes from the next
					// quality; with level 20 and caps 20 and 30 the preview reads 20 against 30.
					level.text = string.Format(Localization.instance.Get("GemAdvanceLevel"), (int)curGemInfo.level, (int)newGemParam.bLvlUpperLimit);						
				}			
			}		

			if(attribTran != null)
			{
				UILabel attrib = attribTran.GetComponent<UILabel>();
				if(attrib != null)
				{
					// Attribute text for the same level evaluated at the next quality, so the two
					// panels compare like for like.
					attrib.text = GemsDataManager.Instance.GetGemAttribute(curGemInfo.gemServerInfo.dwJEWELID, curGemInfo.level, (byte)(curGemInfo.gemServerInfo.bStoneQuality + 1), true);						
				}			
			}	
			
			if(gemNameTran != null)
			{
				UILabel gemName = gemNameTran.GetComponent<UILabel>();
				if(gemName != null)
				{
					gemName.text = StringUtility.UTF8BytesToString(ref jewel.szJewelName);						
				}			
			}	
			
			if(qualityTran != null)
			{
				qualityTran.gameObject.SetActiveRecursively(true);
				UILabel qualityLb = qualityTran.GetComponent<UILabel>();
				if(qualityLb != null)
				{
					qualityLb.text = GemsDataManager.Instance.GetQualityExtraLevel((byte)(curGemInfo.gemServerInfo.bStoneQuality + 1));						
					if(qualityBgTran != null)
					{
						if(qualityLb.text.Length > 0)
						{
							qualityBgTran.gameObject.SetActiveRecursively(true);		
						}
						else
						{
							qualityBgTran.gameObject.SetActiveRecursively(false);							
						}
					}					
				}			
			}
			m_uiConsumeTips.gameObject.SetActiveRecursively(true);
			// Gold is checked first, so when both costs are set only gold is shown; when both are
			// zero the label text is not changed.
			if(curGemParam.dwAdvanceGold > 0)
			{
				m_uiConsumeTips.text = string.Format(Localization.instance.Get("GemAdvanceConsume_Gold"), (uint)curGemParam.dwAdvanceGold);
			}
			else if(curGemParam.dwAdvanceTrophy > 0)
			{
				m_uiConsumeTips.text = string.Format(Localization.instance.Get("GemAdvanceConsume_Trophy"), (uint)curGemParam.dwAdvanceTrophy);
			}											
		}		
		else
		{
					
			// Maximum quality: the preview, every slot, the cost text and the button are hidden
			// and only the max quality tip stays. The return skips mode selection, the final
			// condition check and the guide.
			if(iconTran != null)
			{
				iconTran.gameObject.SetActiveRecursively(false);			
			}	
			
			if(levelTran != null)
			{
				levelTran.gameObject.SetActiveRecursively(false);								
			}		

			if(attribTran != null)
			{
				attribTran.gameObject.SetActiveRecursively(false);								
			}	
			
			if(gemNameTran != null)
			{
				gemNameTran.gameObject.SetActiveRecursively(false);							
			}	
			
			if(qualityTran != null)
			{
				qualityTran.gameObject.SetActiveRecursively(false);							
			}	
			
			if(qualityBgTran != null)
			{
				qualityBgTran.gameObject.SetActiveRecursively(false);
			}
			
			for(int i=0; i<m_resourceList.Length;++i)
			{			
				m_resourceList[i].gameObject.SetActiveRecursively(false);
			}
			
			m_uiConsumeTips.gameObject.SetActiveRecursively(false);
			m_uiAdvanceBtn.gameObject.SetActiveRecursively(false);
			m_uiMaxQualityTips.gameObject.SetActiveRecursively(true);
			
			return;    
		}
		
		// display resource information	
		m_uiAdvanceBtn.gameObject.SetActiveRecursively(true);					

		// Stored for SelectGems, which passes it to the bag as the selection limit.
		m_needGemsNum = curGemParam.bNeedJewelNum;
		
		// These locals are declared once and reused for every slot iteration.
		Transform icon = null;
		Transform num = null;
		Transform framework = null;
		Transform lackItem = null;
		Transform quality = null;
		Transform effect = null;
		
		UISprite iconSprite = null;
		UILabel numLabel = null;
		UILabel qualityLabel = null;
		
		// A quality that needs no gems is advanced with materials listed in NeedItemID instead.
		if(curGemParam.bNeedJewelNum <= 0)
		{
			m_mode = Mode.Resource;
			m_needItems = curGemParam.NeedItemID;
			// The bag's resource list is cleared and refilled below with each owned material, so
			// it reflects only this rebuild.
			GemsDataManager.Instance.m_bagSelectedList.m_resourceList.Clear();

			bool isLack = false;
			for(int i=0; i<m_resourceList.Length;++i)
			{		
				m_resourceList[i].gameObject.SetActiveRecursively(true);

				icon = m_resourceList[i].FindChild("Icon");
				if(icon != null)
				{
					iconSprite = icon.GetComponent<UISprite>();
				}
				
				num = m_resourceList[i].FindChild("Num");
				if(num != null)
				{
					numLabel = num.GetComponent<UILabel>();
				}
				
				framework = m_resourceList[i].FindChild("Framework");
				
				lackItem = m_resourceList[i].FindChild("LackItem");
				
				quality = m_resourceList[i].FindChild("Quality");
				if(quality != null)
				{
					qualityLabel = quality.GetComponent<UILabel>();
				}
				
				effect = m_resourceList[i].FindChild("Effect");
				if(effect != null)
				{
					effect.gameObject.SetActiveRecursively(false);
				}
				
				if(qualityLabel != null)
				{
					qualityLabel.text = string.Empty;
				}
				
				// Slots past the end of NeedItemID are hidden and their buttons disabled.
				if(i < curGemParam.NeedItemID.Length)
				{	
					SSRes.DropMaterial dropMaterialList = GemsDataManager.Instance.GetResourceDropParam(curGemParam.NeedItemID[i]);
					if(dropMaterialList != null)
					{
						// Owned count of the material; only a count of zero marks the slot as
						// lacking, so owning 3 of 5 shows black "3/5" with no lack marker.
						int curNum = GemsDataManager.Instance.GetAdvanceResourceNum(dropMaterialList.dwMaterialID);
						if(iconSprite != null)
						{
							NGUITools.SetActive(iconSprite.gameObject, true);
							iconSprite.spriteName = StringUtility.UTF8BytesToString(ref dropMaterialList.szIcon);
							
							if(curNum > 0)
							{
								iconSprite.color = new Color(1.0f, 1.0f, 1.0f );
								if(lackItem != null)
								{
									lackItem.gameObject.SetActiveRecursively(false);
								}
							}
							else
							{
								iconSprite.color = new Color(0.5f, 0.5f, 0.5f );
								if(lackItem != null)
								{
									lackItem.gameObject.SetActiveRecursively(true);							
								}
							}
						}
						
						if(numLabel != null)
						{
							NGUITools.SetActive(numLabel.gameObject, true);
							if(curNum > 0)
							{
								m_resourceList[i].GetComponent<UIButton>().isEnabled = true;
								// The leading [RRGGBB] tag is NGUI colour markup: black for an
								// owned material, red for a missing one.
								numLabel.text = string.Format("[000000]{0}/{1}", curNum, curGemParam.szNeedItemValue[i]);
								GemsDataManager.Instance.m_bagSelectedList.AddResource(dropMaterialList.dwMaterialID);
							}
							else						
							{
								// A lacking slot stays enabled so tapping it can open
								// GemAdvanceGetTips for that material.
								m_resourceList[i].GetComponent<UIButton>().isEnabled = true;
								// The format ignores {0} and always prints 0 before the required
								// amount.
								numLabel.text = string.Format("[FF0000]0/{1}", curNum, curGemParam.szNeedItemValue[i]);
								isLack = true;
							}
						}
						
						if(framework != null)
						{
							SetResourceFrameworkColor(framework, dropMaterialList.bQuality);
						}
					}				
				}
				else
				{
					if(iconSprite != null)
					{
						NGUITools.SetActive(iconSprite.gameObject, false);				
					}
					
					if(numLabel != null)
					{
						NGUITools.SetActive(numLabel.gameObject, false);					
					}
					
					if(framework != null)
					{
						framework.gameObject.SetActiveRecursively(false);					
					}
					
					if(lackItem != null)
					{
						lackItem.gameObject.SetActiveRecursively(false);
					}
					
					m_resourceList[i].GetComponent<UIButton>().isEnabled = false;						
				}
			}
			
			// This result is replaced a few lines below by CanAdvanceByCond.
			if(isLack)
			{
				m_bCanAdvance = false;
			}
			else
			{
				m_bCanAdvance = true;
			}		
		}
		else
		{
			m_mode = Mode.Gems;		
			GemInfo gemInfo = null;
			
			// A gem selection already in the bag, for example one made in GemsBag before returning
			// here, is kept; only an empty selection triggers auto-selection, which returns how
			// many gems it picked.
			uint selectedGemsNum = (uint)GemsDataManager.Instance.m_bagSelectedList.m_gemsList.Count;
			if(selectedGemsNum <= 0)
			{
				selectedGemsNum = GemsDataManager.Instance.AutoSelectGemsForAdvance(curGemInfo.gemServerInfo.dwJEWELID, curGemInfo.gemServerInfo.bStoneQuality, curGemParam.bNeedJewelNum);
			}
			
			if(selectedGemsNum < curGemParam.bNeedJewelNum)
			{
				m_bCanAdvance = false;			
			}
			else
			{
				m_bCanAdvance = true;							
			}
			
			for(int i=0; i<m_resourceList.Length;++i)
			{	
				icon = m_resourceList[i].FindChild("Icon");
				if(icon != null)
				{
					iconSprite = icon.GetComponent<UISprite>();
				}
				
				num = m_resourceList[i].FindChild("Num");
				if(num != null)
				{
					numLabel = num.GetComponent<UILabel>();
				}
				
				framework = m_resourceList[i].FindChild("Framework");
				
				lackItem = m_resourceList[i].FindChild("LackItem");
				
				quality = m_resourceList[i].FindChild("Quality");
				if(quality != null)
				{
					qualityLabel = quality.GetComponent<UILabel>();
				}
			
				effect = m_resourceList[i].FindChild("Effect");
				if(effect != null)
				{
					effect.gameObject.SetActiveRecursively(false);
				}
				
				// Only the first bNeedJewelNum slots are used. With 3 needed, 2 selected and 5
				// slots: slots 0 and 1 read black "1/1", slot 2 reads red "0/1" with the lack
				// marker, and slots 3 and 4 are hidden and disabled.
				if(i < curGemParam.bNeedJewelNum)
				{
					m_resourceList[i].GetComponent<UIButton>().isEnabled = true;
					
					if(numLabel != null)
					{
						numLabel.gameObject.SetActiveRecursively(true);
					}
						
					if(iconSprite != null)
					{
						iconSprite.gameObject.SetActiveRecursively(true);
						iconSprite.spriteName = curGemInfo.gemServerInfo.dwJEWELID.ToString();
					}
					
					if(i < selectedGemsNum)
					{					
						if(numLabel != null)
						{
							numLabel.text = "[000000]1/1";											
						}
							
						if(lackItem != null)
						{
							lackItem.gameObject.SetActiveRecursively(false);
						}
						
						if(iconSprite != null)
						{
							iconSprite.color = new Color(1.0f, 1.0f, 1.0f );
						}
					}
					else
					{
						if(numLabel != null)
						{
							numLabel.text = "[FF0000]0/1";
						}
						
						if(lackItem != null)
						{
							lackItem.gameObject.SetActiveRecursively(true);						
						}
						
						if(iconSprite != null)
						{
							iconSprite.color = new Color(0.5f, 0.5f, 0.5f );						
						}
					}
					
					if(i < selectedGemsNum)
					{
						// A filled slot's frame and quality text come from the selected gem at the
						// same index; unfilled slots use the parameter's lowest accepted quality
						// with no text.
						gemInfo = GemsDataManager.Instance.GetOwnGemInfo(GemsDataManager.Instance.m_bagSelectedList.m_gemsList[i]);
						if(gemInfo != null)
						{
							if(framework != null)
							{
								SetResourceFrameworkColor(framework, gemInfo.gemServerInfo.bStoneQuality);
							}
							
							if(qualityLabel != null)
							{
								qualityLabel.text = GemsDataManager.Instance.GetQualityExtraLevel(gemInfo.gemServerInfo.bStoneQuality);
							}
						}
					}
					else
					{
						if(framework != null)
						{
							SetResourceFrameworkColor(framework, curGemParam.bJewelLowQuality);
						}
						
						if(qualityLabel != null)
						{
							qualityLabel.text = string.Empty;
						}
					}					
				}
				else
				{
					m_resourceList[i].GetComponent<UIButton>().isEnabled = false;
					
					if(iconSprite != null)
					{
						iconSprite.gameObject.SetActiveRecursively(false);				
					}
					
					if(numLabel != null)
					{
						numLabel.gameObject.SetActiveRecursively(false);						
					}
					
					if(framework != null)
					{
						framework.gameObject.SetActiveRecursively(false);					
					}
					
					if(lackItem != null)
					{
						lackItem.gameObject.SetActiveRecursively(false);					
					}
					
					if(qualityLabel != null)
					{
						qualityLabel.text = string.Empty;									
					}
				}
			}
		}
		
		// The data manager's condition check has the last word on m_bCanAdvance, overriding what
		// either slot loop computed.
		if(GemsDataManager.Instance.CanAdvanceByCond(GemsDataManager.Instance.m_curSelGemInstanceID))
		{
			m_bCanAdvance = true;
		}
		else
		{
			m_bCanAdvance = false;	
		}
		
		// gem advance related guide
		if(GemsDataManager.Instance.m_bNeedGuid)
		{
			if(!m_bCanAdvance)
			{
				UICamera.ClearTargetCollider();
				GemsDataManager.Instance.m_bNeedGuid = false;
				ssUtil.HelpTips.DestroyHelpHand();
				ssUtil.HelpTips.DestroyHelpGuid();
			}
			else
			{
				// 00f is just 0f, so the hand is placed with zero offsets.
				ssUtil.HelpTips.CreateHelpHand(m_uiAdvanceBtn.transform, 0.0f, 00f);
				ssUtil.HelpTips.HideHelpGuid();
				UICamera.TargetCollider = m_uiAdvanceBtn.collider;
			}			
		}
	}

	/// <summary>
	/// The five slot click handlers each pass a fixed slot index, 0 to 4, and send it to bag
	/// selection or material tips depending on m_mode.
	/// </summary>
	private void OnResourceSelect_1()
	{
		if(m_mode == Mode.Gems)
		{
			SelectGems(0);
		}
		else
		{
			SelectResource(0);						
		}
	}
	
	private void OnResourceSelect_2()
	{
		if(m_mode == Mode.Gems)
		{
			SelectGems(1);		
		}
		else
		{
			SelectResource(1);							                              				
		}
	}
	
	private void OnResourceSelect_3()
	{
		if(m_mode == Mode.Gems)
		{
			SelectGems(2);			
		}
		else
		{
			SelectResource(2);							
		}
	}
	
	private void OnResourceSelect_4()
	{
		if(m_mode == Mode.Gems)
		{
			SelectGems(3);		
		}
		else
		{
			SelectResource(3);						
		}
	}
	
	private void OnResourceSelect_5()
	{
		if(m_mode == Mode.Gems)
		{
			SelectGems(4);	
		}
		else
		{
			SelectResource(4);					
		}
	}

	/// <summary>
	/// When the advance is blocked a tip on obtaining gems pops up. Otherwise the bag opens on the
	/// page of the gem selected at this slot index, limited to m_needGemsNum picks, with
	/// GEM_ADVANCE pushed as the state to return to.
	/// </summary>
	private void SelectGems(int index)
	{
		if(m_bCanAdvance == false)
		{
			GemsGetTips.Popup();		
		}
		else
		{
			GemsBag.m_curApplyCondition = GemsBag.ApplyCondition.GemAdvance;
			// Indexes the selection list by slot number, so the list needs an entry at this index
			// when an enabled slot is clicked.
			GemsDataManager.Instance.OwnGemsData.GotoPage(GemsDataManager.Instance.m_bagSelectedList.m_gemsList[index]);
			GemsBag.m_selNumLimit = m_needGemsNum;
			MenuGems.NavigateUINext(ViewGarage.UIState.GEMS_BAG, new GemsUIStatus(ViewGarage.UIState.GEM_ADVANCE, GemsBag.m_curApplyCondition));			
		}			
	}
	
	/// <summary>
	/// Opens the acquisition tip for the material ID at the slot index; nothing happens while
	/// m_needItems is null.
	/// </summary>
	private void SelectResource(byte index)
	{
		if(m_needItems != null)
		{
			GemAdvanceGetTips.Popup(m_needItems[index]);					
		}
	}
	
	/// <summary>
	/// Colours a cost slot's frame by quality, using children Common_BG, FrameDown and FrameUp;
	/// both frame halves share the FRAMEWORK colour.
	/// </summary>
	private void SetResourceFrameworkColor(Transform obj, byte quality)
	{
		// FindChild results are dereferenced directly, so a missing child throws here.
		UISlicedSprite background = obj.FindChild("Common_BG").GetComponent<UISlicedSprite>();
		UISprite bottom = obj.FindChild("FrameDown").GetComponent<UISprite>();
		UISprite top = obj.FindChild("FrameUp").GetComponent<UISprite>();
				
		background.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
		bottom.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
		top.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
	}

	/// <summary>
	/// Only sends the request; the outcome arrives later through EventHandler.
	/// </summary>
	private void OnAdvance()
	{
		if(m_bCanAdvance)
		{
			GemsDataManager.Instance.GemsAdvanceRequest();
		}
		else
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("GemAdvanceLackResourceTips"));		
		}				
	}
	
	/// <summary>
	/// Unsubscribes the stored delegate and clears the field so the next RebuildWidget subscribes
	/// again.
	/// </summary>
	private void OnDisable()
	{
		GemsDataManager.Instance.m_eventNotifier -= m_eventHandler;
		m_eventHandler = null;
	}
	
	/// <summary>
	/// Reacts only to GemAdvance_Success; every other notification type is ignored.
	/// </summary>
	private void EventHandler(GemsDataManager.EventNotifyType type)
	{
		if(type == GemsDataManager.EventNotifyType.GemAdvance_Success)		
		{
			if(m_uiSuccessEffect != null)
			{
				m_uiSuccessEffect.SetActiveRecursively(true);		
			}
			
			// The button is hidden so the same advance cannot be sent twice while the effect
			// plays.
			m_uiAdvanceBtn.gameObject.SetActiveRecursively(false);
									
			Transform icon = null;
			Transform num = null;
			Transform framework = null;
			Transform quality = null;
			Transform effect = null;
			
			// Every slot is disabled and emptied, and its own effect is shown in place of the
			// consumed material.
			for(int i=0; i<m_resourceList.Length;++i)
			{
				m_resourceList[i].GetComponent<UIButton>().isEnabled = false;				
				icon = m_resourceList[i].FindChild("Icon");
				if(icon != null)
				{
					icon.gameObject.SetActiveRecursively(false);				
				}
				
				num = m_resourceList[i].FindChild("Num");
				if(num != null)
				{
					num.gameObject.SetActiveRecursively(false);
				}
				
				framework = m_resourceList[i].FindChild("Framework");
				if(framework != null)
				{
					framework.gameObject.SetActiveRecursively(false);
				}
				
				quality = m_resourceList[i].FindChild("Quality");
				if(quality != null)
				{
					quality.GetComponent<UILabel>().text = string.Empty;
				}
				
				effect = m_resourceList[i].FindChild("Effect");
				if(effect != null)
				{
					effect.gameObject.SetActiveRecursively(true);
				}
			}
			
			// The top navigation bar is refreshed only when an instance of it exists.
			if (MenuComponent<MenuTopNav>.HasInstance)
			{
				MenuComponent<MenuTopNav>.Refresh();
			}
						
			// Invoke looks the method up by name, so renaming DoSuccessEffectFinalShow breaks the
			// delayed call without a compile error.
			Invoke("DoSuccessEffectFinalShow", 3.0f);		
		}
	}
	
	/// <summary>
	/// Final step of the success sequence: it hides the whole current gem panel, swaps the effect
	/// for the success text, and shows the preview icon at full colour as the new gem.
	/// </summary>
	private void DoSuccessEffectFinalShow()
	{
		Transform icon = m_curGemInfo.FindChild("Icon");
		Transform attrib = m_curGemInfo.FindChild("Attribute");
		Transform level = m_curGemInfo.FindChild("Level");
		Transform gemName = m_curGemInfo.FindChild("Gem_Name");
		Transform quality = m_curGemInfo.FindChild("Quality");
		Transform qualityBg = m_curGemInfo.FindChild("QualityBG");
		Transform nameBg = m_curGemInfo.FindChild("NameBG");		
		
		if(icon != null)
		{
			icon.gameObject.SetActiveRecursively(false);
		}
			
		if(attrib != null)
		{
			attrib.gameObject.SetActiveRecursively(false);
		}
			
		if(level != null)
		{
			level.gameObject.SetActiveRecursively(false);													
		}		
			
		if(gemName != null)
		{	
			gemName.gameObject.SetActiveRecursively(false);					
		}	
			
		if(quality != null)
		{
			quality.gameObject.SetActiveRecursively(false);			
		}	
			
		if(qualityBg != null)
		{
			qualityBg.gameObject.SetActiveRecursively(false);					
		}
			
		if(nameBg != null)
		{
			nameBg.gameObject.SetActiveRecursively(false);								
		}
		
		if(m_uiSuccessText != null)
		{
			m_uiSuccessText.SetActiveRecursively(true);
		}
		
		if(m_uiSuccessEffect != null)
		{
			m_uiSuccessEffect.SetActiveRecursively(false);
		}

		// The old frame is recoloured with quality 0 once its contents are hidden.
		SetFrameworkColor(m_uiCurGemFramework, 0);
									
		icon = m_newGemInfo.FindChild("Icon");
		if(icon != null)
		{
			UISprite iconSprite = icon.GetComponent<UISprite>();
			if(iconSprite != null)
			{
				iconSprite.color = new Color(1.0f, 1.0f, 1.0f );				
			}		
		}					
	
		// A tutorial in progress ends here, and its final tip's OK button leads to
		// FinalGuidTipsOK.
		if(GemsDataManager.Instance.m_bNeedGuid)
		{
			UICamera.ClearTargetCollider();
			GemsDataManager.Instance.m_bNeedGuid = false;
			ssUtil.HelpTips.DestroyHelpHand();
			ssUtil.HelpTips.DestroyHelpGuid();
			MenuPopUp.Create(MenuPopUp.eStyle.Done, FinalGuidTipsOK, null, Localization.instance.Get("GemGuidFinalTips"));
		}				
	}
	
	/// <summary>
	/// Empties the gems menu navigation stack and switches the garage view back to the main gems
	/// menu.
	/// </summary>
	private void FinalGuidTipsOK()
	{
		MenuGems.ClearUIStack();
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
	}
	
	/// <summary>
	/// Counterpart of SetResourceFrameworkColor for the two large gem panels: it takes a
	/// GameObject, reads the "Background" child instead of "Common_BG", and expects UISlicedSprite
	/// on all three parts.
	/// </summary>
	private void SetFrameworkColor(GameObject obj, byte quality)
	{
		UISlicedSprite background = obj.transform.FindChild("Background").GetComponent<UISlicedSprite>();
		UISlicedSprite bottom = obj.transform.FindChild("FrameDown").GetComponent<UISlicedSprite>();
		UISlicedSprite top = obj.transform.FindChild("FrameUp").GetComponent<UISlicedSprite>();
				
		background.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
		bottom.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
		top.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);		
	}
}
