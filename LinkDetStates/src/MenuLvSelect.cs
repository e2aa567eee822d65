/*
 * Level selection screen that shows one chapter at a time for the station type (common or elite)
 * held in dwStationCfg. RebuildWidget sets the round type to chapter, refreshes the arrows, the
 * locked-chapter tip, the tab highlight and the level icons, and checks for a tutorial 0.2 seconds
 * later. m_CurrentChapter is static, so the chapter shown persists between openings. OnEnable
 * resets it to the furthest playable chapter only when the screen is entered from the drift world
 * home. Every chapter change also switches the Guild scene, by casting the chapter index directly
 * to a scene type. Clicking a level icon stores that station's index in dwStationCfg.m_LevelIndex
 * and moves to the detail menu.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Protocol;

/// <summary>
/// 关卡选择界面
/// </summary>
public class MenuLvSelect : MenuComponent<MenuLvSelect>
{
    /// <summary>
    /// Static chapter index, kept between 0 and 9 by OnLeft and OnRight. It is cast straight to
    /// Guild.SceneType, so chapter n selects scene value n.
    /// </summary>
    public static int m_CurrentChapter = 0;
    #region 挂点
    //关卡图标
    public GameObject m_LvIcon;
    //标题
    public UILabel m_Title;
    /// <summary>
    /// Tab highlights: index 0 marks the common tab and index 1 the elite tab.
    /// </summary>
    public GameObject[] m_arrayLights;

    //左箭头
    public GameObject m_LeftArrow;
    //右箭头
    public GameObject m_RightArrow;

    //关卡未开启时遮罩
    public GameObject m_Tips;
    public UILabel m_TipsContent;

    public dwTutorialMgr.TutorialCallBack Enter1LevelCallBack; //第一次进入选关界面的回调
    public dwTutorialMgr.TutorialCallBack DeliteDifficultyCallBack; //第一次进入精英关卡界面的回调

    /// <summary>
    /// Static one-shot flag that TriggerTutorial clears once it has used it.
    /// </summary>
    public static bool TriggerEndGameTutorial = false;//能否在当前界面触发开场战斗回调
    #endregion

    /// <summary>
    /// Icons created by RefreshLevels are kept here so the next refresh can destroy them.
    /// </summary>
    List<GameObject> m_Temp = new List<GameObject>();

    //刷新请求回调
    public override void RebuildWidget()
    {
        // Setting the chapter round type here makes the detail menu offer multi-sweep and return
        // to this screen.
        dwStationCfg.m_RoundType = Protocol.ENMDRIFTROUNDTYPE.ENM_ROUNDTYPE_CHAP;
        RefreshArrows();
        RefreshLevelTip();
        RefreshTabColor();
        RefreshLevels();

        // Called by name through Invoke, 0.2 seconds after the rebuild.
        base.Invoke("TriggerTutorial", 0.2f);        
    }

    //刷新左右箭头
    private void RefreshArrows()
    {
        // The right arrow is hidden once the current chapter is past the furthest playable one.
        // For elite it is also hidden when that playable chapter fails CanEliteChapterPlay. With a
        // playable index of 2, chapter 2 still shows the arrow, so locked chapter 3 can be viewed
        // along with its tip.
        int canIndex = dwStationCfg.GetChapterCanPlay(dwStationCfg.m_StationType);
        m_RightArrow.SetActiveRecursively(true);
        if ((dwStationCfg.m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_COMMON && m_CurrentChapter > canIndex)
            || (dwStationCfg.m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_ELITE && (!dwStationCfg.CanEliteChapterPlay((byte)canIndex) || m_CurrentChapter > canIndex)))
        {
            m_RightArrow.SetActiveRecursively(false);
        }
        if (m_CurrentChapter == 0)
        {
            m_LeftArrow.SetActiveRecursively(false);
        }
        else
        {
            m_LeftArrow.SetActiveRecursively(true);
        }
    }

    //刷新关卡未开启提示
    private void RefreshLevelTip()
    {
        // Uses the same lock conditions as RefreshArrows, so the tip appears exactly where the
        // right arrow disappears.
        int canIndex = dwStationCfg.GetChapterCanPlay(dwStationCfg.m_StationType);
        m_Tips.SetActiveRecursively(false);
        if (dwStationCfg.m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_COMMON && m_CurrentChapter > canIndex)
        {
            m_Tips.SetActiveRecursively(true);
            // A locked common chapter shows the car level required for the current chapter.
            m_TipsContent.text = string.Format(Localization.instance.Get("OpenStationCondition"), dwStationCfg.GetCarLevelLimit(m_CurrentChapter));
        }
        else if (dwStationCfg.m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_ELITE)
        {
            if (!dwStationCfg.CanEliteChapterPlay((byte)canIndex) || m_CurrentChapter > canIndex)
            {
                m_Tips.SetActiveRecursively(true);
                m_TipsContent.text = Localization.instance.Get("OpenEliteCondition");
            }
        }
    }

    private void RefreshTabColor()
    {
        if (dwStationCfg.m_StationType == Protocol.ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_COMMON)
        {
            m_arrayLights[0].SetActiveRecursively(true);
            m_arrayLights[1].SetActiveRecursively(false);
        }
        else
        {
            m_arrayLights[0].SetActiveRecursively(false);
            m_arrayLights[1].SetActiveRecursively(true);
        }
    }

    /// <summary>
    /// 刷新
    /// </summary>
    private void RefreshLevels()
    {
        //1清空
        while (m_Temp.Count > 0)
        {
            // Each icon is destroyed at once and removed from the list.
            GameObject.DestroyImmediate(m_Temp[0]);
            m_Temp.RemoveAt(0);
        }
        Protocol.DStationCfg stationcfg = dwStationCfg.GetStationCfg(dwStationCfg.m_StationType);
        // A chapter index past the configured chapter count returns with no icons and leaves the
        // title unchanged.
        if (m_CurrentChapter >= stationcfg.bChapterNum)
        {
            return;
        }
        // The title is set before the lock check, so a locked chapter shows its title but no level
        // icons.
        m_Title.text = StringUtility.UTF8BytesToString(ref stationcfg.astChapterCfg[m_CurrentChapter].szTitle);

        int canIndex = dwStationCfg.GetChapterCanPlay(dwStationCfg.m_StationType);
        if (m_CurrentChapter > canIndex)
        {
            return;
        }

        Protocol.DStationInfo m_stationinfo = dwStationCfg.GetStationInfo(dwStationCfg.m_StationType);
        int canplaystation = dwStationCfg.GetStationCanPlay(dwStationCfg.m_StationType);
        int index = 0;
        // All stations of the type are scanned, and those whose chapter ID matches are kept. Both
        // the icon name and the station info lookup use i, the index into the whole station array,
        // not a position within the chapter.
        for (int i = 0; i < stationcfg.wStationNum; ++i)
        {
            if (m_CurrentChapter == stationcfg.astStationCfgs[i].bChapterID)
            {
                GameObject inst = UnityEngine.Object.Instantiate(m_LvIcon) as GameObject;
                // OnClickItem reads this name from the clicked button's parent, so it relies on
                // the button being a direct child of this instance.
                inst.name = i.ToString();
                inst.transform.parent = this.transform;
                inst.transform.localScale = Vector3.one;
                inst.transform.localPosition = Vector3.zero;
                var but = inst.GetComponentsInChildren<UIButtonMessage>();
                foreach (var item in but)
                {
                    item.target = gameObject;
                }
                m_Temp.Add(inst);

                GameObject icon = inst.transform.Find("Icon").gameObject;//整个icon背景框
                Transform carIDicon =inst.transform.Find("Icon/BG/Car/IDicon");//车子图片
                UITexture carIDtex = null;
                if (carIDicon != null)
                { 
                    carIDtex =carIDicon.GetComponent<UITexture>();
                }
                Transform star = inst.transform.Find("Icon/BG/Star");   //星星栏
                Transform JYbg = inst.transform.Find("Icon/BG/bg_JY");
                Transform PTbg = inst.transform.Find("Icon/BG/bg_PT");

                // Each icon hides the background that belongs to the other station type.
                if (dwStationCfg.m_StationType == ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_COMMON)
                {
                    if (JYbg)
                    {
                        JYbg.gameObject.SetActiveRecursively(false);
                    }
                }
                else if (dwStationCfg.m_StationType == ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_ELITE)
                {
                    if (PTbg)
                    {
                        PTbg.gameObject.SetActiveRecursively(false);
                    }
                }
                //显示的关卡
                if (dwStationCfg.CanShowLevel(stationcfg.astStationCfgs[i].bChapterID, stationcfg.astStationCfgs[i].wStationID))
                {
                    int rec = m_stationinfo.astStaionInfo[i].bRateRecord;
                    //设置星星数值
                    for (int j = 1; j <= star.childCount; ++j)
                    {
                        GameObject s = star.FindChild(j.ToString()).gameObject;
                        if (j <= rec)
                        {
                            s.SetActiveRecursively(true);
                        }
                        else
                        {
                            s.SetActiveRecursively(false);
                        }
                    }
                    //设置关卡代表图片
                    if (carIDtex != null)
                    {
                        string path = "UI/ID_dwCar/" + stationcfg.astStationCfgs[i].dwPictureID;
                        carIDtex.mainTexture = Resources.Load(path) as Texture2D;
                        //使背景图片中可见部分和实际图片大小相同
                        carIDtex.MakePixelPerfect();
                    }

                    Transform iconTransform = inst.transform.Find("Icon/BG");
                    if(null != iconTransform)
                    {
                        TweenPosition tweenPos = iconTransform.GetComponent<TweenPosition>();
                        if(tweenPos)
                        {
                            // The tween stays on only for the station that can be played now, and
                            // only if that station is not also the one played last.
                            if(stationcfg.astStationCfgs[i].wStationID != canplaystation //非当前可以玩的关卡
                               || stationcfg.astStationCfgs[i].wStationID == m_stationinfo.wCurStation ) //或上次玩的关卡
                            {
                                tweenPos.enabled = false;//关闭动效
                            }
                        }
                    }
                }
                else//不显示的关卡
                {
                    // A hidden station keeps its instance, guide bind point and index; only its
                    // icon frame is hidden.
                    icon.SetActiveRecursively(false);
                }
                // Guide points are named Point0, Point1, and so on, in display order within the
                // chapter, counting hidden stations too.
                Guild.Instance.BindPoint("Point" + index.ToString(), inst.transform);
                index++;
            }
        }
    }

    private void TriggerTutorial()
    {
        if (TriggerEndGameTutorial)
        {
            // Runs the win-round guide at most once each time the flag is set.
            ssPlayerInfo.OptionFlagType guideId = dwStationCfg.GetGuideIdWithCondition(Protocol.ENMDRIFTGUIDEYPE.ENM_GUIDETYPE_WIN_ROUND);
            ViewGarage.Instance.dwTutoMgr.TryTriggerTutorial(guideId, ViewGarage.UIState.MENU_LV_SELECT, false);

            TriggerEndGameTutorial = false;
        }
    }

    #region UI回调
    public void OnBackToGarage()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
    }

    /// <summary>
    /// Read and cleared by OnEnable; entering from DRIFTWORLD_HOME resets the chapter to the
    /// furthest playable one.
    /// </summary>
    public static ViewGarage.UIState m_stateFrom = ViewGarage.UIState.STATE_NULL; //记录是从哪一个界面进入的
    private void OnBack()
    {
        // dwMenuTopNav.m_StateFrom is a one-shot return target, cleared after use so the next back
        // press goes to the drift world home.
        if (dwMenuTopNav.m_StateFrom != ViewGarage.UIState.STATE_NULL)
        {
            ViewGarage.Instance.SetUIState(dwMenuTopNav.m_StateFrom);
            dwMenuTopNav.m_StateFrom = ViewGarage.UIState.STATE_NULL;
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_HOME);
        }
    }

    private void OnLeft()
    {
        if (m_CurrentChapter > 0)
        {
            --m_CurrentChapter;

            ChangeScene((Guild.SceneType)m_CurrentChapter);
            MenuLvSelect.Refresh();
        }
    }

    private void OnRight()
    {
        // 9 is the highest chapter index reachable with the arrows.
        if (m_CurrentChapter < 9)
        {
            ++m_CurrentChapter;

            ChangeScene((Guild.SceneType)m_CurrentChapter);
            MenuLvSelect.Refresh();
        }
    }
    #endregion


    /// <summary>
    /// 点击小关卡 发送信息 从服务器获取数据 跳转到关卡详细面板
    /// </summary>
    /// <param name="sender"></param>
	private void OnClickItem(GameObject sender)
	{
		// The button's parent is the icon instance, whose name is its station index from
		// RefreshLevels.
		dwStationCfg.m_LevelIndex = int.Parse(sender.transform.parent.name);
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_DETAIL);
        MenuLineup.m_lineUpFrom = MenuLineup.LineUpFrom.LineUpFromLevel;

        //对话框回调
        if (null != Enter1LevelCallBack)
        {
            Enter1LevelCallBack();
        }
	}

    void ChangeScene(Guild.SceneType type)
    {
        Guild.Instance.SetCurrentScene(type);
    }

    void OnEnable()
    {
        if (MenuLvSelect.m_stateFrom == ViewGarage.UIState.DRIFTWORLD_HOME)
        {
            m_CurrentChapter = dwStationCfg.GetChapterCanPlay(dwStationCfg.m_StationType);
            MenuLvSelect.m_stateFrom = ViewGarage.UIState.STATE_NULL;
        }
        ChangeScene((Guild.SceneType)m_CurrentChapter);
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// 点击切换到普通关卡
    /// </summary>
    private void OnSwitch1()
    {
        dwStationCfg.m_StationType = Protocol.ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_COMMON;
        m_CurrentChapter = dwStationCfg.GetChapterCanPlay(dwStationCfg.m_StationType);
        ChangeScene((Guild.SceneType)m_CurrentChapter);
        MenuLvSelect.Refresh();
    }

    /// <summary>
    /// 点击切换到精英关卡
    /// </summary>
    private void OnSwitch2()
    {
        // While elite is locked the click does nothing, and the station type stays as it was.
        if (dwStationCfg.IsEliteLevelLocked())   return;//精英未开启 直接返回不切换关卡

        dwStationCfg.m_StationType = Protocol.ENMDRIFTSTATIONTYPE.ENM_DSTATIONTYPE_ELITE;
        m_CurrentChapter = dwStationCfg.GetChapterCanPlay(dwStationCfg.m_StationType);
        ChangeScene((Guild.SceneType)m_CurrentChapter);
        MenuLvSelect.Refresh();

        //根据guide判断是否触发回调
        if (null != DeliteDifficultyCallBack)
        {
            DeliteDifficultyCallBack();
        }
    }
}
