/*
 * Drives the anniversary event screen, which has three page states: a not-yet-started notice, a
 * rules notice, and a main page with team rankings, mileage figures, a countdown and a row of
 * checkpoint cities. The button handlers set PageState and then call RebuildWidget. RebuildWidget
 * reads ssAnniversaryData.gameInfoPara and redraws only the widgets of the current page, and draws
 * nothing while that data is null. OnRefreshButton only sends a request and does not redraw.
 * Update polls the countdown, which limits itself to one redraw per second.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MenuAnniversary : MenuComponent<MenuAnniversary> {
	public UILabel MyDisLabel;
	public UILabel TimeLeftLabel_Chinese;
	public UIGrid CityGrid;
	public UISlider DisSlider;
	public UILabel GlobalDisLabel;
	public UITextList TopTextList;
	public UIPanel CityPanel;
	public ItemAnniversaryCity itemAnniversaryCity;
	public UISprite MyTeamSprite;
	public Transform PageNotice;
	public Transform PageMain;
	public UILabel RuleLabel;
    public UILabel NotBeginLabel;
    public Transform HasBeganTrans;
    public Transform NotBeginTrans;
    public UISprite RuleEnterButtonSprite;
   
	/// <summary>
	/// Cities created by the last main-page rebuild, in creation order: the start item first, then
	/// one item per checkpoint. ClearCities empties this list before each rebuild.
	/// </summary>
	List<ItemAnniversaryCity> CityItemList = new List<ItemAnniversaryCity>();
	/// <summary>
	/// Added to the panel scroll offset in RebuildWidget after the progress-based offset is
	/// computed, before clamping.
	/// </summary>
	public float CityCenterOffset = -350.0f;
	public float myDebugDis = 54000000.0f;
	/// <summary>
	/// NGUI color prefix put before the player's own team line in the ranking; the line is closed
	/// with "[-]".
	/// </summary>
	public string MyTeamColor = "[FFFF00]";
    public enum PAGE_STATE
    {
        PAGE_STATE_NOTICE_NOT_BEGIN,
        PAGE_STATE_NOTICE,
        PAGE_STATE_MAIN
    }
	public PAGE_STATE PageState = PAGE_STATE.PAGE_STATE_MAIN;
	/// <summary>
	/// Time.time of the last countdown redraw. Because it starts at zero, the first redraw happens
	/// once more than a second of game time has passed.
	/// </summary>
	float LastLeftTimeUpdateTime = 0.0f;

	/// <summary>
	/// From the rules page this returns to the main page. From the main page or the not-yet-started
	/// page it leaves to the garage home screen.
	/// </summary>
	public void OnBackHome() {
        if (this.PageState == PAGE_STATE.PAGE_STATE_NOTICE)
        {
            this.PageState = PAGE_STATE.PAGE_STATE_MAIN;
            this.RebuildWidget();
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
        }
	}

    public void OnEnterButton()
    {
        this.PageState = PAGE_STATE.PAGE_STATE_MAIN;
        this.RebuildWidget();
    }

    /// <summary>
    /// Switches to the rules page and sets the enter button's sprite before rebuilding.
    /// </summary>
    public void OnRuleButton()
    {
        this.PageState = PAGE_STATE.PAGE_STATE_NOTICE;
        if (this.RuleEnterButtonSprite)
        {
            this.RuleEnterButtonSprite.spriteName = "GarageAnn_FontG";
        }
        this.RebuildWidget();
    }

    public void OnBackButton() {

        BackToHome();
    }
    
    public void OnRefreshButton()
    {	
        // Only sends the request for fresh game info; the screen is not redrawn here.
        ssAnniversaryData.ReqGetAnniversaryGameInfo();		
    }

    public static void BackToHome() {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
    }

	/// <summary>
	/// Comparison for Array.Sort that puts higher mileage first. For mileages 300 and 500 it
	/// returns 500 - 300 = 200, so the 500 team sorts ahead.
	/// </summary>
	public int TeamInfoCmp(Protocol.AnniversaryGameTeamInfo info1, Protocol.AnniversaryGameTeamInfo info2)	{
        int mil1 = (int)info1.dwMileage;
        int mil2 = (int)info2.dwMileage;
        return mil2 - mil1;
	}
	
	private void ClearCities() {
		foreach (ItemAnniversaryCity city in CityItemList) {
			if (city) {
				// Detaching first matters because Destroy is deferred to the end of the frame.
				// Otherwise the old cities would still be grid children when RebuildWidget walks
				// CityGrid and repositions it in the same frame.
				city.transform.parent = null;
				GameObject.Destroy(city.gameObject);
			}
		}
		CityItemList.Clear();
	}
	
	public void RefreshCity(int cityIndex)
	{
		foreach (ItemAnniversaryCity city in CityItemList) {
			if (city && city.CityIndex == cityIndex) {
				// Writes the same Enable value back, so the property setter runs again for each
				// matching city without changing the value.
				bool tmpEnable = city.Enable;
				city.Enable = tmpEnable;
			}
		}
	}

    public override void RebuildWidget()
    {
        if (ssAnniversaryData.gameInfoPara != null) {
			if (PageNotice && PageMain) {
				// Both notice states share PageNotice; the two inner transforms below choose
				// between the not-begun text and the rules text.
				PageNotice.gameObject.SetActiveRecursively(PageState == PAGE_STATE.PAGE_STATE_NOTICE || PageState == PAGE_STATE.PAGE_STATE_NOTICE_NOT_BEGIN);
				PageMain.gameObject.SetActiveRecursively(PageState == PAGE_STATE.PAGE_STATE_MAIN);
			}

            if (this.NotBeginTrans)
            {
                this.NotBeginTrans.gameObject.SetActiveRecursively(this.PageState == PAGE_STATE.PAGE_STATE_NOTICE_NOT_BEGIN);
            }

            if (this.HasBeganTrans)
            {
                this.HasBeganTrans.gameObject.SetActiveRecursively(this.PageState == PAGE_STATE.PAGE_STATE_NOTICE);
            }

			if (PageState == PAGE_STATE.PAGE_STATE_NOTICE_NOT_BEGIN) {
				if (NotBeginLabel) {
                    System.DateTime time = ssUtil.ConvertServerTime2LocalDataTime(ssAnniversaryData.gameInfoPara.dwBeginTime);
                    string str = String.Format(Localization.instance.Get("AnniversaryBeginNotice"), time.Year, time.Month, time.Day);
                    NotBeginLabel.text = str;
				}
			}
			else if (PageState == PAGE_STATE.PAGE_STATE_NOTICE) {
				if (MyTeamSprite) {
					// Team IDs start at zero but sprite numbers start at one, so team 2 gives
					// "ID_Team03".
					MyTeamSprite.spriteName = string.Format("ID_Team{0:D2}", ssAnniversaryData.gameInfoPara.dwMyTeamID + 1);
				}
				
				if (RuleLabel) {
                    System.DateTime time1 = ssUtil.ConvertServerTime2LocalDataTime(ssAnniversaryData.gameInfoPara.dwBeginTime);
                    System.DateTime time2 = ssUtil.ConvertServerTime2LocalDataTime(ssAnniversaryData.gameInfoPara.dwEndTime);

					RuleLabel.text = string.Format(Localization.instance.Get("AnniversaryRules"), 
                        time1.Month, time1.Day, time2.Month, time2.Day);
				}
			}
			else if (PageState == PAGE_STATE.PAGE_STATE_MAIN) {
				if (TopTextList) {
					TopTextList.Clear();
					// Sorts the shared team array in place, so gameInfoPara keeps the descending
					// order afterwards and the rank shown is the position in that array plus one.
					Array.Sort(ssAnniversaryData.gameInfoPara.astTeamInfo, TeamInfoCmp);
					// Iterates dwTeamNum entries rather than the array length, so the array must
					// hold at least that many teams.
					for (int i = 0; i < ssAnniversaryData.gameInfoPara.dwTeamNum; ++i) {
						Protocol.AnniversaryGameTeamInfo teamInfo = ssAnniversaryData.gameInfoPara.astTeamInfo[i];
						uint dis = teamInfo.dwMileage;
						string teamName = Localization.instance.Get("AnniversaryTeam" + teamInfo.dwTeamID);
						string topInfo = string.Format(Localization.instance.Get("AnniversaryTeamTop"), (i + 1), teamName, dis);
						if (teamInfo.dwTeamID == ssAnniversaryData.gameInfoPara.dwMyTeamID) {
							topInfo = MyTeamColor + topInfo + "[-]";
						}
						TopTextList.Add(topInfo);
					}
				}
				
				if (MyDisLabel) {
					MyDisLabel.text = String.Format("{0:N0}", ssAnniversaryData.gameInfoPara.dwMyMileage);
				}
				
				// Subject to the one-second throttle, so this call may leave the countdown
				// unchanged.
				UpdateLeftTime();
				
				if (GlobalDisLabel) {
					GlobalDisLabel.text = String.Format("{0:N0}", ssAnniversaryData.gameInfoPara.dwTotalMileage);
				}
				
				// After the checkpoint loop this holds the sum of all checkpoint mileages, which
				// decides below whether the slider is moved at all.
				uint the_dis = 0;
				if (itemAnniversaryCity && CityGrid) {
					ClearCities();
					
					// The first item is the start point, created with index 0 and always enabled.
					ItemAnniversaryCity item = MonoBehaviour.Instantiate(itemAnniversaryCity) as ItemAnniversaryCity;
					if (item) {
						CityItemList.Add(item);
						item.Init(0);
						item.Enable = true;
						item.transform.parent = CityGrid.transform;
						item.transform.localPosition = Vector3.zero;
						item.transform.localScale = Vector3.one;
					}
					
					// the_index ends as the highest checkpoint number whose cumulative mileage is
					// covered by dwTotalMileage, and the_lastCityDis as that cumulative mileage.
					// Both stay 0 if no checkpoint is reached.
					int the_index = 0;
					uint the_lastCityDis = 0;
					for (int i = 1; i <= ssAnniversaryData.gameInfoPara.dwCheckPointNum; ++i) {
						the_dis += ssAnniversaryData.gameInfoPara.astCheckPointInfo[i - 1].dwMileage;
						
						ItemAnniversaryCity item1 = MonoBehaviour.Instantiate(itemAnniversaryCity) as ItemAnniversaryCity;
						if (item1) {
							CityItemList.Add(item1);
							// Checkpoint IDs are shifted by one because index 0 is taken by the
							// start item.
							item1.Init((int)ssAnniversaryData.gameInfoPara.astCheckPointInfo[i - 1].dwID + 1);
							
							bool bEnable = ssAnniversaryData.gameInfoPara.dwTotalMileage >= the_dis;
							if (bEnable) {
								the_index = i;
								the_lastCityDis = the_dis;
							}
							item1.Enable = bEnable;
							item1.transform.parent = CityGrid.transform;
							item1.transform.localPosition = Vector3.zero;
							item1.transform.localScale = Vector3.one;
						}
					} // End For
					
					int index = 0;
					// Grid children come in creation order, so index 0 is the start item and index
					// n is the n-th checkpoint. Only the child at the_index is marked current.
					foreach (Transform tr in CityGrid.transform) {
						ItemAnniversaryCity city = tr.GetComponent<ItemAnniversaryCity>();
						if (city) {
							if (index == the_index) {
								city.Current = true;
							}
							else {
								city.Current = false;
							}
							
							index++;
							
							UIButtonMessage[] buttons = city.GetComponentsInChildren<UIButtonMessage>();
							foreach (UIButtonMessage button in buttons) {
								// Points each button's message target at its own city, so clicks
								// go to that city's object.
								button.target = city.gameObject;
							}
						}
					}
					
					CityGrid.Reposition();
					
					if (DisSlider && CityGrid) {
                        // The track spans from the first cell to the last: 5 cities with cellWidth
                        // 200 give 800. An empty grid would give a negative width, which is raised
                        // to 0.
                        float fullSizeX = CityGrid.cellWidth * (CityGrid.transform.childCount - 1);
                        if (fullSizeX <= 0.0f)
                        {
                            fullSizeX = 0.0f;
                        }
                        DisSlider.fullSize = new Vector2(fullSizeX, DisSlider.fullSize.y);
                        Transform bgTransform = DisSlider.transform.FindChild("Background");
                        if (bgTransform)
                        {
                            Vector3 tmpScale = bgTransform.transform.localScale;
                            tmpScale.x = fullSizeX;
                            bgTransform.transform.localScale = tmpScale;
                        }
                        if (DisSlider.foreground)
                        {
                            Vector3 tmpScale = DisSlider.foreground.transform.localScale;
                            tmpScale.x = fullSizeX;
                            DisSlider.foreground.transform.localScale = tmpScale;
                        }
					}
					if (DisSlider) {
						if (the_dis > 0) {
							// Between checkpoints, progress is the passed checkpoint count plus
							// the covered fraction of the next leg, divided by the checkpoint
							// count. Example: 4 checkpoints of 100 each and total mileage 250 give
							// the_index 2, the_lastCityDis 200 and cityDis 100, so 2/4 +
							// (50/100)/4 = 0.625.
							if (0 <= the_index && the_index < ssAnniversaryData.gameInfoPara.dwCheckPointNum) {
								uint cityDis = ssAnniversaryData.gameInfoPara.astCheckPointInfo[the_index].dwMileage;
								float cityRatio = (float)the_index / (float)ssAnniversaryData.gameInfoPara.dwCheckPointNum;
								cityRatio += ((float)(ssAnniversaryData.gameInfoPara.dwTotalMileage - the_lastCityDis) / (float)cityDis * 1.0f) / (float)ssAnniversaryData.gameInfoPara.dwCheckPointNum;
								DisSlider.sliderValue = cityRatio;
							}
							else if (the_index == ssAnniversaryData.gameInfoPara.dwCheckPointNum) {
								DisSlider.sliderValue = 1.0f;
							}
						}
						else {
							DisSlider.sliderValue = 0.0f;
						}
						// Keeps the value within the slider's 0 to 1 range whatever the branches
						// above produced.
						DisSlider.sliderValue = Mathf.Clamp01(DisSlider.sliderValue);
						
						if (CityPanel) {
							UIDraggablePanel panel = CityPanel.GetComponent<UIDraggablePanel>();
							if (panel) {
								// Resets the scroll first so that MoveRelative applies the offset
								// from the start position rather than adding to the previous
								// scroll.
								panel.ResetPosition();
								float cityCount = CityItemList.Count - 1;
								// Scrolls in proportion to progress. With cellWidth 200, 5 cities
								// and slider 0.625 this is 500; adding CityCenterOffset -350 gives
								// 150, which is inside the clamp, so the panel moves left by 150.
								float tmpPanelOffset = CityGrid.cellWidth * cityCount * DisSlider.sliderValue;
								tmpPanelOffset += CityCenterOffset;
                                float tmpPanelBound = 2242.455f;
                                tmpPanelOffset = Mathf.Clamp(tmpPanelOffset, 1.328654f, tmpPanelBound);
								Vector3 delta = new Vector3(-tmpPanelOffset, 0, 0);
								panel.MoveRelative(delta);
							}
						}
					}
				}
			}
		}
    }

	void Update() {
		UpdateLeftTime();
	}
	
	private void UpdateLeftTime() {
		// Redraws at most once per second of game time.
		if (Time.time - LastLeftTimeUpdateTime > 1.0f) {
			LastLeftTimeUpdateTime = Time.time;
			
			// Skips drawing while the anniversary screen is not the active garage state, even
			// though Update keeps calling this.
			if (ssAnniversaryData.gameInfoPara != null && ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_ANNIVERSARY) {
				if (TimeLeftLabel_Chinese) {
					if (ssAnniversaryData.gameInfoPara.dwEndTime > (uint)ssUtil.GetCurrentServerTime()) {
                          System.TimeSpan subTime = ssUtil.ConvertServerTime2TimeSpan((uint)ssUtil.GetCurrentServerTime(), ssAnniversaryData.gameInfoPara.dwEndTime);
                          // With at least one day left, shows days and hours through the localized
                          // format. With less than a day, shows a padded clock, e.g. 5 h 7 min 9 s
                          // as "05:07:09".
                          if (subTime.Days > 0) {
							  TimeLeftLabel_Chinese.text = string.Format(Localization.instance.Get("AnniversaryLeftTime"), subTime.Days, subTime.Hours);
						  }
						  else {
							  TimeLeftLabel_Chinese.text = string.Format("{0:D2}:{1:D2}:{2:D2}", subTime.Hours, subTime.Minutes, subTime.Seconds);
						  }
					}
					else {
						// Shown once the current server time has reached the end time.
						TimeLeftLabel_Chinese.text = Localization.instance.Get("AnniversaryFinished");
					}
				}
			}
		}
	}
}
