/*
 * Builds the guild raid milestone screen from cached motorcade data and starts a raid run.
 * RebuildWidget first calls GetGuildDate, which copies the guild config and guild info into
 * fields, fills the count and reset-time labels, and finds the current milestone through
 * MileStoneIndex. It then recreates the grid with a leading start item plus one item per
 * milestone, sizes the distance slider to the grid, and places the slider with GetSliderValue.
 * OnRaid checks the daily attempt limit before switching the garage view to car selection, and the
 * static isChallengeInRaid flag records that the run began here.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

public class MenuMotorcadeRaid: MenuComponent<MenuMotorcadeRaid>
{
    private const float PanelStartX = 0;
    private const float clipStartX = 0;

    public UIGrid m_Grid;

    public UIPanel m_Panel;
    public UISlider m_DisSlider;
    public uint m_SliderOffset_X = 59;

    public UIPanel m_UIPanelRaid;

    public UILabel m_NextDistance;
    public UILabel m_NowDistance;
    public UILabel m_NumTotalRaid;
    public UILabel m_NumRemainRaid; 
    public UILabel m_DayFresh;        
    public UILabel m_HourFresh;

    public UISprite m_Challege;

    public Transform m_SliderPosition;

    /// <summary>
    /// Tracks the items this menu created so that ClearGrid can remove exactly those.
    /// </summary>
    List<ItemMotorcadeRaid> RaiditemList = new List<ItemMotorcadeRaid>();  

    /// <summary>
    /// Static, so it outlives this menu. RebuildWidget clears it, and OnRaid sets it just before
    /// leaving for car selection.
    /// </summary>
    public static bool isChallengeInRaid = false;

    private void Start()
    {
        
    }

    /// <summary>
    /// Each item is detached before Destroy because Unity destroys objects only at the end of the
    /// frame. Without the detach, the following Reposition and the childCount read in RebuildWidget
    /// would still count the old items.
    /// </summary>
    private void ClearGrid()
    {
        foreach (ItemMotorcadeRaid item in RaiditemList)
        {
            if (item)
            {
                item.transform.parent = null;
                Destroy(item.gameObject);
            }
        }
        RaiditemList.Clear();
        m_Grid.Reposition();
    }

    public ItemMotorcadeRaid itemMotorcadeRaid;

    /// <summary>
    /// GetGuildDate fills these fields. NumMileStone is the config's raid count, and curTotalDis is
    /// the guild's total mileage in raw units, which the labels divide by 1000. IndexMileStone is
    /// the milestone that MileStoneIndex finds.
    /// </summary>
    private uint NumMileStone;
    public uint curTotalDis;
    private GuildCfg guildcfg;
    private GuildInfo guildInfo;
    private uint IndexMileStone;

    /// <summary>
    /// When the config is null the fields are left unchanged, so guildcfg can still hold the value
    /// from an earlier call. RebuildWidget checks guildcfg and guildInfo afterwards.
    /// </summary>
    private void GetGuildDate()
    {
        if (ssMotorcadeData.m_GuildCfg != null)
        {
            guildcfg = ssMotorcadeData.m_GuildCfg;
            NumMileStone = ssMotorcadeData.m_GuildCfg.bRaidNum;
            if (m_NumTotalRaid)
            {
                m_NumTotalRaid.text = guildcfg.bRaidNumPerDay.ToString();
            }
            // The remaining count is written only while attendance has not passed the daily limit,
            // so the subtraction never goes below zero.
            if (ssPlayerInfo.m_SelfPlayerBaseInfo != null && m_NumRemainRaid && 
			    guildcfg.bRaidNumPerDay >= ssPlayerInfo.m_SelfPlayerBaseInfo.stGuildRaidInfo.bAttendNum)
            {
                m_NumRemainRaid.text = (guildcfg.bRaidNumPerDay - ssPlayerInfo.m_SelfPlayerBaseInfo.stGuildRaidInfo.bAttendNum).ToString();
            }
            if (ssPlayerInfo.m_SelfPlayerBaseInfo != null && ssPlayerInfo.m_SelfPlayerBaseInfo.stGuildRaidInfo.bAttendNum >= guildcfg.bRaidNumPerDay)
            {
				if(m_Challege)
				{
                	m_Challege.spriteName = "GarageTeam_BtnRed_Gray";
				}
            }
            // dwResetTime is split into whole days and leftover hours. For example, 200000 gives
            // day 2 (172800 s) and hour 27200 / 3600 = 7, and the day selects the key
            // RaidFleshDay2. When day is 7 or more, both labels keep their previous text.
            uint resetTime = guildcfg.dwResetTime;
            uint day = resetTime / (24 * 3600);
            uint hour = (resetTime - day * (24 * 3600)) / 3600;
            if (day < 7)
            {
                string DayFresh = "RaidFleshDay" + day.ToString();
                if (m_DayFresh)
                {
                	m_DayFresh.text = Localization.instance.Get(DayFresh);
				}
				if(m_HourFresh)
				{
                	m_HourFresh.text = hour.ToString();
				}
            }
            
        }
        if (ssMotorcadeData.m_MyGuildInfo != null && guildcfg != null)
        {
            guildInfo = ssMotorcadeData.m_MyGuildInfo;
            curTotalDis = ssMotorcadeData.m_MyGuildInfo.dwTotalMilage;
            if (ssMotorcadeData.m_GuildCfg != null)
            {
                IndexMileStone = MileStoneIndex(curTotalDis, guildcfg);
            }
        }
    }
   
    /// <summary>
    /// Finds how far the distance has progressed through the thresholds. With thresholds 1000, 5000
    /// and 9000, a distance of 6000 matches the pair at i = 1 and returns 2. A distance of 500
    /// matches no pair and returns 0. A distance of 9500 is caught by the final check and returns
    /// 2, the last index. astRaidLevel must hold at least bRaidNum entries.
    /// </summary>
    private uint MileStoneIndex(uint curDis, GuildCfg guildCfg)
    {
        uint index = 0;
        if (guildCfg.bRaidNum < 1)
        {
            return index;
        }
        for (uint i = 0; i < guildCfg.bRaidNum - 1; i++)
        {       
            if (curDis >= guildCfg.astRaidLevel[i].dwNeedMilage && curDis < guildCfg.astRaidLevel[i + 1].dwNeedMilage)
            {
                index = i+1;
                break;                
            }
        }

        if (guildCfg.bRaidNum - 1 > 0 && curDis >= guildCfg.astRaidLevel[guildCfg.bRaidNum - 1].dwNeedMilage)
        {
            index = guildCfg.bRaidNum - 1;
        }
        return index;      
    }

    public override void RebuildWidget()
    {
        isChallengeInRaid = false;
        GetGuildDate();

		
       
        if (itemMotorcadeRaid && guildcfg != null && guildInfo != null) 
        {
            if (m_Grid)
			{
				ClearGrid();

				// Item 0 carries no level data and marks the start of the track. Items
				// 1..NumMileStone get astRaidLevel[i - 1], so the grid ends with NumMileStone + 1
				// children.
				ItemMotorcadeRaid item = Object.Instantiate(itemMotorcadeRaid) as ItemMotorcadeRaid;
				if (item)
				{
					item.Init(0, null);
					RaiditemList.Add(item);
					item.transform.parent = m_Grid.transform;
					item.transform.localScale = Vector3.one;
					item.transform.localPosition = Vector3.zero;
				}
				for (uint i = 1; i < (NumMileStone + 1); i++)
				{
					item = Object.Instantiate(itemMotorcadeRaid) as ItemMotorcadeRaid;
					if (item)
					{
						item.Init(i, guildcfg.astRaidLevel[i - 1]);
						RaiditemList.Add(item);
						item.transform.parent = m_Grid.transform;
						item.transform.localScale = Vector3.one;
						item.transform.localPosition = Vector3.zero;
					}
				}
				m_Grid.Reposition();

				if (m_DisSlider && m_Grid)
				{
					// The width spans childCount - 1 cells, from the first cell to the last. For
					// example, 4 children with cellWidth 120 give 360; a single child gives 0.
					float fWidth = m_Grid.cellWidth * (m_Grid.transform.childCount - 1);
					if (fWidth <= 0)
					{
						fWidth = 0;
					}
					if (m_NextDistance)
					{
						// Both values are cut to whole thousands before subtracting, so threshold
						// 9000 and distance 6400 show 9 - 6 = 3. Once the distance is past the
						// threshold, the label shows 0.
						if (guildcfg.astRaidLevel[IndexMileStone].dwNeedMilage >= curTotalDis)
						{
							m_NextDistance.text = (guildcfg.astRaidLevel[IndexMileStone].dwNeedMilage / 1000 - curTotalDis / 1000).ToString();
						}
						else
						{
							m_NextDistance.text = "0";
						}
					}

					// The slider's full size and the x scale of its background and foreground
					// sprites all get the same width, so the bar lines up with the milestone row.
					m_DisSlider.fullSize = new Vector2(fWidth, m_DisSlider.fullSize.y);

					Transform Background = m_DisSlider.transform.FindChild("Background");
					if (Background)
					{
						Vector3 scale = Background.transform.localScale;
						scale.x = fWidth;
						Background.transform.localScale = scale;
					}
					if (m_DisSlider.foreground)
					{
						Vector3 scale = m_DisSlider.foreground.transform.localScale;
						scale.x = fWidth;
						m_DisSlider.foreground.transform.localScale = scale;
					}
				}

				if (m_DisSlider)
				{
					// The label shows whole thousands, the same flooring that GetSliderValue
					// applies.
					m_NowDistance.text = (curTotalDis / 1000).ToString();
					m_DisSlider.sliderValue = GetSliderValue(IndexMileStone, curTotalDis, guildcfg);
					m_DisSlider.sliderValue = Mathf.Clamp01(m_DisSlider.sliderValue);
				}

				ScrollPanelStartPos();
			}

        }
        else
        {
            // Shown when the item prefab or the guild data is missing. The popup receives this
            // object and the name ResetToMainMenu, which logs the player out.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, gameObject, "ResetToMainMenu", string.Empty, Localization.instance.Get("GuildDateError"));
        }
    }
	
	public void ResetToMainMenu()
	{
		ssPlayerInfo.Instance.Logout();
	}

    /// <summary>
    /// Moves the scroll panel and its clip range back to x = 0 so the rebuilt list starts at its
    /// left end. The y and z positions and the clip size are kept.
    /// </summary>
    private void ScrollPanelStartPos()
    {
        m_Panel.transform.localPosition = new Vector3(PanelStartX, m_Panel.transform.localPosition.y, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(clipStartX, m_Panel.clipRange.y, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }

    /// <summary>
    /// Splits the bar into bRaidNum equal segments and fills the current segment by the share of
    /// distance covered between its two thresholds, after flooring the distance to thousands.
    /// Example with thresholds 1000, 5000 and 9000, distance 6400 and index 2: the floored distance
    /// is 6000 and each segment is 1/3. The covered share is 1000 of 4000, so the result is 2/3 +
    /// 1/3 × 0.25 = 0.75. At or past the last threshold it returns 1, below the first it scales
    /// within segment 0, and the remaining cases return 0.
    /// </summary>
    private float GetSliderValue(uint index, uint curDis, GuildCfg guildCfg)
    {
        if (guildcfg.bRaidNum > 0)
        {
            curDis = curDis / 1000 * 1000;
            if (curDis >= guildcfg.astRaidLevel[guildcfg.bRaidNum - 1].dwNeedMilage)
            {
                return 1.0f;
            }
            if (curDis < guildcfg.astRaidLevel[0].dwNeedMilage)
            {
                float indexValue = 1.0f / guildcfg.bRaidNum;
                float sliderValue = index * indexValue + indexValue * curDis / guildcfg.astRaidLevel[0].dwNeedMilage;
                return sliderValue;
            }
            if (index > 0 && index < guildcfg.bRaidNum)
            {
                float indexValue = 1.0f / guildcfg.bRaidNum;  // 每个点占整个滑槽的比例大小
                uint CurDelta = curDis - guildcfg.astRaidLevel[index - 1].dwNeedMilage;
                uint MileStoneDelt = guildcfg.astRaidLevel[index].dwNeedMilage - guildcfg.astRaidLevel[index - 1].dwNeedMilage;               
                if (MileStoneDelt > CurDelta)    // 2个点之间
                {
                    float sliderValue = index * indexValue + indexValue * CurDelta / MileStoneDelt;
                    return sliderValue;
                }
            }
        }
        return 0f;
    }

    private void Update()
    {
    }

    #region 排行榜事件
	/// <summary>
	/// Opens the mileage ranking menu only when the player's guild info is loaded.
	/// </summary>
	void OnShowRaidRankWorldly()
	{
		if(ssMotorcadeData.m_MyGuildInfo != null)
		{
			MenuMileage menu = MenuComponent<MenuMileage>.Create(null, ViewGarage.Instance.gameObject, ViewGarage.Instance.m_UICamera, "UI/Motorcade/MenuMileage");
            if (menu != null)
            {
                menu.ShowMileage();
            }		
		}
	}
    #endregion

    #region 发车事件
    /// <summary>
    /// Allowed only while today's attendance is below bRaidNumPerDay, read from the guildcfg that
    /// GetGuildDate stored. The return state, next state, start mode and race mode are all set
    /// before SetUIState switches to car selection.
    /// </summary>
    public void OnRaid()
    {
        if (guildcfg.bRaidNumPerDay > ssPlayerInfo.m_SelfPlayerBaseInfo.stGuildRaidInfo.bAttendNum)
        {          
            MenuChooseCar.m_BackTo = ViewGarage.UIState.MOTORCADE_RAID;

            isChallengeInRaid = true;
            MenuChooseCar.m_Goto = ViewGarage.UIState.SHOP;
            ssGameData.m_StartGameMode = ssGameData.StartGameMode.Normal;
            ssPlayerInfo.m_RaceMode = GameMode.GAMING_MODE_RACE; 
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
        }
        else
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("Raid_UseUp"));
    }
    #endregion

    private void OnClose()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MOTORCADE_HOME);        
    }

    /// <summary>
    /// Registers the car-team scene with Guild every time the menu is enabled, not only when it is
    /// first created.
    /// </summary>
    void OnEnable()
    {
        Guild.Instance.SetCurrentScene(Guild.SceneType.CarTeam);
    }

}
