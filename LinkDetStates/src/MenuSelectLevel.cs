/*
 * Drives the level-selection map. Stations from the level configuration are split into pages of
 * four, and one page is shown at a time on one of two alternating map roots. Each page has arrows
 * joining consecutive stations, a row of page dots and a highlight on the newest unlocked station.
 * RebuildWidget lays out the whole page from the level data and the saved page number. Swipes read
 * by OnStart and OnEnd go through OnMapMove, which fills the incoming root, slides both roots by
 * one page width and leaves the old arrows for OnMapMoveFinished to destroy. Station taps lead to
 * a talk, a key-unlock request or the level info view, and the current page and one-time prompts
 * are kept in PlayerPrefs.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public class MenuSelectLevel : MenuComponent<MenuSelectLevel>
{
    public static bool m_LevelNeedKey = false;
    const int POINTS_ONE_BLOCK = 4;//一屏幕显示的点数(见SelectLevel场景)
    /// <summary>
    /// Width of one page in map units; the off-screen root sits one BLOCK_WIDTH away, and arrows
    /// that cross into a neighbouring page shift that page's station by it.
    /// </summary>
    const int BLOCK_WIDTH = 1136;
    /// <summary>
    /// Reference aspect ratio 1020:640 (1.59375), against which RebuildWidget stretches station X
    /// positions.
    /// </summary>
    const int BASE_SCREEN_WIDTH = 1020;
    const int BASE_SCREEN_HEIGHT = 640;
    /// <summary>
    /// Set by CalMapBlock to the station count divided by four, rounded up; it stays 0 until then.
    /// </summary>
    private int MAX_MAP_BLOCK;//一共有多少屏幕
    /// <summary>
    /// Vertical lift added to both arrow ends in BuildOneLevelArrow; it moves the arrow but cancels
    /// out of its length and angle.
    /// </summary>
    private const int deltaY = 30;
    /// <summary>
    /// Offsets from a station's position to the highlight effect placed by ShowPlayingLevelEffect.
    /// </summary>
    private const int diffuseEffectDeltaX = 58;
    private const int diffuseEffectDeltaY = 99;
    private const int diffuseEffectZ = -62;
    /// <summary>
    /// The two roots take turns holding pages: odd pages use root 1 and even pages root 2, so the
    /// outgoing page stays drawn while the incoming one slides in.
    /// </summary>
    public GameObject m_MapRoot1;
    public GameObject m_MapRoot2;
    public GameObject m_CurBossDiffuseEffect;
    public GameObject m_CurNormalDiffuseEffect;
    public GameObject m_CurUnlockEffect;
    public GameObject m_UpgradeBossEffect;
    public GameObject m_UpgradeNormalEffect;
    public GameObject m_ButtonRacer;
    public GameObject m_ButtonArsenal;
    public GameObject m_ButtonGarage;
    public UILabel m_LevelName;
    public UILabel m_LevelNumber;
    public UILabel m_LevelTip;
    public GameObject m_LeftMapBlock;
    public GameObject m_RightMapBlock;
    /// <summary>
    /// 1-based. Its parity picks the map root, and (page−1)*4 is the index of the first station on
    /// that page.
    /// </summary>
    private int m_CurrentMapBlock = 1;//当前选中的屏幕的序号
    /// <summary>
    /// Root currently on screen; OnMapMove tweens it away and then replaces it.
    /// </summary>
    private GameObject m_OldMapRoot;
    public GameObject m_CountPoint;
    private GameObject m_CountPointMask;

    /// <summary>
    /// Only cleared in this class; CalMapBlock reads it to advance one page and then resets it.
    /// </summary>
    public static bool m_FirstPassCommonLevel = false;

    public enum MoveDirection
    {
        MOVE_RIGHT = 0,
        MOVE_LEFT = 1
    }
    /// <summary>
    /// Decides which end of m_NewArrowList RebuildLevelArrow keeps; MOVE_LEFT means the map slides
    /// left to show the next page.
    /// </summary>
    MoveDirection m_direction = MoveDirection.MOVE_LEFT;

    //////////private variable//////////

    ssBaseLevelData m_LevelData = null;

    /// <summary>
    /// One dot per page, recreated only when the page count changes.
    /// </summary>
    private List<GameObject> m_CountPointList = new List<GameObject>();

    /// <summary>
    /// Arrows of the shown page, ordered left to right, so the connector at either end can be
    /// picked out and reused on the next page.
    /// </summary>
    private List<GameObject> m_NewArrowList = new List<GameObject>();
    /// <summary>
    /// Arrows of the page being slid away; they are destroyed in OnMapMoveFinished so they move off
    /// with their root instead of vanishing mid-slide.
    /// </summary>
    private List<GameObject> m_OldArrowList = new List<GameObject>();
    /// <summary>
    /// Pointer position at press, compared with the release position in OnEnd.
    /// </summary>
    Vector3 m_StartPos = Vector3.zero;

    void Awake()
    {
        // Switches the shared level data to the common station type and asks for its station
        // configuration.
        LevelDataFactory.Instance().ChangeLevelDataState();
        m_LevelData = LevelDataFactory.Instance().GetLevelDataObj();
        m_LevelData.m_stationType = (int)ssBaseLevelData.LevelType.COMMON;
        m_LevelData.ReqGetStationCfg();

        // One mask is created here and reused; RefreshCountPoint moves it onto the current page's
        // dot.
        m_CountPointMask = Instantiate(Resources.Load("UI/Normal/CountPointMask")) as GameObject;
        m_CountPointMask.transform.parent = m_CountPoint.transform;
        UISprite countPointMask = m_CountPointMask.GetComponent<UISprite>();        
        // The widget is sized through its scale, which is set to the atlas sprite's outer pixel
        // size.
        m_CountPointMask.transform.localScale = new Vector3(countPointMask.GetAtlasSprite().outer.width, countPointMask.GetAtlasSprite().outer.height, 1);


        foreach (GameObject go in m_NewArrowList)
        {
            DestroyObject(go);
        }
        m_NewArrowList.Clear();
        foreach (GameObject go in m_OldArrowList)
        {
            DestroyObject(go);
        }
        m_OldArrowList.Clear();
    }

    protected override void AfterVisible()
    {
        // Each talk shows at most once, because its PlayerPrefs key is written before the talk
        // opens.
        if (!PlayerPrefs.HasKey("Talks1HasShow"))
        {
            // Talk 1 only appears while the first station's rate record is below 1; otherwise the
            // key stays unset and the check repeats next time.
            if (m_LevelData.GetRateRecord(0) < 1)
            {
                //第一关都还没通过
                PlayerPrefs.SetInt("Talks1HasShow", 1);
                MenuTalks.Instance.ShowTalks(1);
            }
        }

        //最后一关
        if (m_LevelData.IsAllLevelPassed() && !PlayerPrefs.HasKey("Talks2HasShow"))
        {
            // Talk 2 follows the same write-then-show rule, once every level is passed.
            PlayerPrefs.SetInt("Talks2HasShow", 1);
            MenuTalks.Instance.ShowTalks(2);
        }
    }

    public override void RebuildWidget()
    {
        LevelDataFactory.Instance().ChangeLevelDataState();

        // Until the level data allows refresh, the whole menu is hidden and the configuration is
        // requested again instead of being drawn.
        if (m_LevelData.m_EnableRefresh == false)
        {
            gameObject.SetActiveRecursively(false);
            m_LevelData.ReqGetStationCfg();
            return;
        }

        // Arrows from the previous layout are destroyed so the page is drawn from scratch.
        foreach (GameObject go in m_NewArrowList)
        {
            DestroyObject(go);
        }
        m_NewArrowList.Clear();
        foreach (GameObject go in m_OldArrowList)
        {
            DestroyObject(go);
        }
        m_OldArrowList.Clear();

        m_direction = MoveDirection.MOVE_LEFT;

        // Stretches station X positions once per level-data object to the device's aspect ratio;
        // m_bScaled stops a second pass from compounding. Example on a 1136×640 screen: 1.775 /
        // 1.59375 ≈ 1.114, so iPosX 500 becomes 556. Y positions are left unchanged.
        if (!m_LevelData.m_bScaled)
        {
            float curscleX = (float)Screen.width / Screen.height;
            float ratioX = curscleX / ((float)BASE_SCREEN_WIDTH / BASE_SCREEN_HEIGHT);//本地客户端相对于标准屏幕大小(1020X640)偏大的倍数            

            //对坐标进行重新赋值
            for (int i = 0; i < m_LevelData.m_LevelCfg.Count; i++)
            {
                Protocol.SingleStationCfg stationData = m_LevelData.GetLevelCfg((uint)i);
                if (stationData != null)
                {
                    stationData.iPosX = (int)(stationData.iPosX * ratioX);//乘以一个比例
                }
            }
            m_LevelData.m_bScaled = true;
        }

        // All highlight effects start hidden; ShowPlayingLevelEffect later turns one of the two
        // diffuse effects back on.
        m_CurBossDiffuseEffect.SetActiveRecursively(false);
        m_CurNormalDiffuseEffect.SetActiveRecursively(false);
        m_CurUnlockEffect.SetActiveRecursively(false);
        m_UpgradeBossEffect.SetActiveRecursively(false);
        m_UpgradeNormalEffect.SetActiveRecursively(false);

        // Order matters: CalMapBlock sets MAX_MAP_BLOCK and the current page, which the layout and
        // dots below read.
        CalMapBlock();
        RebuildMapBlock();
        RefreshCountPoint();

        //生成每个屏最后一关的连接箭头
        if (m_CurrentMapBlock > 1)
        {
            // Pages after the first get an arrow from the previous page's last station into their
            // own first station; on page 3 that joins stations 7 and 8.
            GameObject currentRight = m_CurrentMapBlock % 2 == 0 ? m_MapRoot2 : m_MapRoot1;
            Transform lineRight = currentRight.transform.Find("Line");
            int curLevelStationIndex = (m_CurrentMapBlock - 1) * POINTS_ONE_BLOCK;
            int nextLevelStationIndex = curLevelStationIndex - 1;
            BuildTheLeftLevelArrow(curLevelStationIndex, nextLevelStationIndex, lineRight);
        }
        // With m_direction reset to MOVE_LEFT, the connector just built is the last and only
        // entry, so RebuildLevelArrow keeps it at the front and appends the page's other arrows
        // after it.
        RebuildLevelArrow();
        HideUnshowedRoot();
        // The newest-unlocked highlight is shown only when that station's page is on screen.
        if (IsInFarestBlock())
        {
            ShowPlayingLevelEffect(true);
        }
        else
        {
            ShowPlayingLevelEffect(false);
        }
        ShowLevelInfo();

        //显示跳过常规关卡
        ShowPassCommonStarTip();
        HideBlockArrow();

        //赛车头像
        UISprite racerSprite = m_ButtonRacer.transform.Find("Racer").GetComponent<UISprite>();
        // Button art follows the current racer, weapon and car; each sprite name is built from the
        // corresponding ID.
        racerSprite.spriteName = "QuickRacer" + ssPlayerInfo.CurRacerID.ToString();
        racerSprite.MakePixelPerfect();

        //武器头像
        UISprite weaponSprite = m_ButtonArsenal.transform.Find("Weapon").GetComponent<UISprite>();
        weaponSprite.spriteName = ssPlayerInfo.CurWeaponID.ToString();
        weaponSprite.MakePixelPerfect();

        //赛车图片
        UISprite carSprite = m_ButtonGarage.transform.Find("Car").GetComponent<UISprite>();
        uint validCarID = Garage.Instance.GetValidCarID();
        carSprite.spriteName = validCarID.ToString();
        carSprite.MakePixelPerfect();
    }

    public void ShowLevelInfo()
    {
        // Two pages share one level name: pages 1 and 2 show LevelName0 with number 1, and pages 3
        // and 4 show LevelName1 with number 2.
        string levelname = "LevelName" + (m_CurrentMapBlock - 1) / 2;
        m_LevelName.text = Localization.instance.Get(levelname);
        m_LevelNumber.text = ((m_CurrentMapBlock - 1) / 2 + 1).ToString();
        m_LevelTip.text = Localization.instance.Get("SelectLevel_LevelTip");
    }

    //是否跳过常规关卡
    public void ShowPassCommonStarTip()
    {
        // The prompt is shown once per player: the stored flag goes from 0 to 1 right after the
        // popup opens.
        int iSelectConfiged = GetPassCommonValue();
        if (iSelectConfiged == 0)
        { //还没有确认过
            Protocol.CSResEndGamePara resEndGamePara = ssGameData.m_SingleEndGameResult;

            if (null != resEndGamePara)
            {
                uint dwFlag = resEndGamePara.dwFlag;
                // The popup needs the last end-game result to carry the ENTER_NEXT flag, the
                // selected level to be station 0, and that station's rate record to count as
                // passed.
                bool canBreakCommonLevel = ssUtil.HasCertainInfo(dwFlag, Protocol.ENMENDGAMEFLAG.ENTER_NEXT);
                if (canBreakCommonLevel && m_LevelData.m_SelectedLevelID == 0 && m_LevelData.IsRateRecordPassed(0, 0))
                { //第一次可以跳过常规关卡且通关第一关
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("LevelSelect_PassTip"));
                    SetPassCommonValue();
                }
            }
        }
    }

    public void RefreshCountPoint()
    {
        // Dots are recreated only when the page count changed; otherwise only their colours and
        // the mask position are updated.
        if (m_CountPointList.Count != MAX_MAP_BLOCK)
        {
            foreach (GameObject go in m_CountPointList)
            {
                DestroyObject(go);
            }
            m_CountPointList.Clear();

            int pointWidth = 20;
            // Centres the row at 20-unit spacing using integer division: 5 pages put dots at −40,
            // −20, 0, 20 and 40, while 4 pages put them at −40 to 20.
            int startPointX = -(MAX_MAP_BLOCK / 2) * pointWidth;
            for (int i = 0; i < MAX_MAP_BLOCK; i++)
            {
                GameObject go = Instantiate(Resources.Load("UI/Normal/CountPoint")) as GameObject;
                go.transform.parent = m_CountPoint.transform;
                go.transform.localPosition = new Vector3(startPointX + pointWidth * (i), 0, 0);
                UISprite spr = go.GetComponent<UISprite>();
                go.transform.localScale = new Vector3(spr.GetAtlasSprite().outer.width, spr.GetAtlasSprite().outer.height, 1);
                m_CountPointList.Add(go);
            }
        }

        // Page index of the farthest passed station, capped at the last dot. Station 9 gives index
        // 2. When nothing is passed, −1 / 4 truncates to 0, so the first dot is still white.
        int farestPassedLevel = Mathf.Min(GetTheFarestPassedLevel() / POINTS_ONE_BLOCK, m_CountPointList.Count - 1);
        for (int i = 0; i <= farestPassedLevel; i++)
        {
            UISprite spr = m_CountPointList[i].GetComponent<UISprite>();
            spr.color = Color.white;
        }
        for (int i = farestPassedLevel + 1; i < m_CountPointList.Count; i++)
        {
            UISprite spr = m_CountPointList[i].GetComponent<UISprite>();
            spr.color = Color.grey;
        }

        // The mask follows the current page only while that page has a dot; page 0, which comes
        // from an empty configuration, leaves the mask where it was.
        if (m_CurrentMapBlock - 1 >= 0 && m_CurrentMapBlock - 1 < m_CountPointList.Count)
        {
            m_CountPointMask.transform.localPosition = m_CountPointList[m_CurrentMapBlock - 1].transform.localPosition;
        }
    }

    /// <summary>
    /// 获取玩家当前开放到的关卡,-1代表没有关卡开放
    /// </summary>
    private int GetTheFarestPassedLevel()
    {
        // Scans every station counted in the player record and keeps the highest passed index, so
        // unpassed stations before it do not matter.
        int iThePassedLevel = -1;
        for (uint i = 0; i < ssPlayerInfo.m_SelfPlayerBaseInfo.stStationInfo.wStationNum; i++)
        {
            if (m_LevelData.IsLevelPassed(i))
            {
                iThePassedLevel = (int)i;
            }
        }
        return iThePassedLevel;
    }
    /// <summary>
    /// 算出一共有多少屏幕
    /// </summary>
    private void CalMapBlock()
    {
        // Ceiling division: 10 stations give 10/4 + 1 = 3 pages, and 8 stations give 2.
        if (m_LevelData.m_LevelCfg.Count % POINTS_ONE_BLOCK > 0)
        {
            MAX_MAP_BLOCK = m_LevelData.m_LevelCfg.Count / POINTS_ONE_BLOCK + 1;
        }
        else
        {
            MAX_MAP_BLOCK = m_LevelData.m_LevelCfg.Count / POINTS_ONE_BLOCK;
        }

        // Page saved in PlayerPrefs, or 1 when nothing is saved.
        int savedMapBlock = GetMapBlockID();
        uint latestUnlockedStationID = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID;
        // Example with latest unlocked station 3 and 10 stations: 3 % 4 == 3, 3 > 1 and 3 < 9, so
        // while the flag is set the saved page 1 becomes 2.
        if (latestUnlockedStationID % POINTS_ONE_BLOCK == POINTS_ONE_BLOCK - 1//处于最后一关
            && m_FirstPassCommonLevel//让常规关卡自增一屏(完成第一关奖励，跳过常规关卡后的那一屏)
            && latestUnlockedStationID > 1//在boss关的情况下确定是刚做完常规关卡
            && latestUnlockedStationID < m_LevelData.m_LevelCfg.Count - 1//当boss关已通关则不需要动
            )
        {
            savedMapBlock += 1;
        }

        // A value below 1 keeps the current page, and larger values are capped at MAX_MAP_BLOCK.
        // With no stations MAX_MAP_BLOCK is 0, which makes the page 0.
        if (savedMapBlock >= 1)
        {
            m_CurrentMapBlock = Mathf.Min(savedMapBlock, MAX_MAP_BLOCK);
        }
        // Written back so the next rebuild starts on the same page.
        SetMapBlockID(m_CurrentMapBlock);

        m_FirstPassCommonLevel = false;
    }
    private void RebuildMapBlock()
    {
        // The current page's root goes to x 0 and the other root one page width to the right.
        if (m_CurrentMapBlock % 2 == 0)
        {
            m_MapRoot2.transform.localPosition = new Vector3(0, 0, 0);
            m_MapRoot1.transform.localPosition = new Vector3(BLOCK_WIDTH, 0, 0);
        }
        else
        {
            m_MapRoot1.transform.localPosition = new Vector3(0, 0, 0);
            m_MapRoot2.transform.localPosition = new Vector3(BLOCK_WIDTH, 0, 0);
        }

        GameObject currentRoot = m_CurrentMapBlock % 2 == 0 ? m_MapRoot2 : m_MapRoot1;
        AttachMapPoint(currentRoot);
        m_OldMapRoot = currentRoot;
    }

    private void AttachMapPoint(GameObject mapRoot)
    {
        // Fills slots Level1..Level4 of the root with stations (page−1)*4 to page*4−1, so page 2
        // maps stations 4–7 to slots 1–4. Slots with no configured station, such as the tail of a
        // partial last page, are deactivated.
        for (int stationIndex = (m_CurrentMapBlock - 1) * POINTS_ONE_BLOCK; stationIndex < m_CurrentMapBlock * POINTS_ONE_BLOCK; stationIndex++)
        {
            Transform transAttachPoint = mapRoot.transform.Find("Level");
            if (null != transAttachPoint)
            {
                string level = "Level" + (stationIndex % POINTS_ONE_BLOCK + 1);
                Transform transLevelElement = transAttachPoint.Find(level);
                if (null != transLevelElement)
                {
                    Protocol.SingleStationCfg stationCfg = m_LevelData.GetLevelCfg((uint)stationIndex);
                    if (null != stationCfg)
                    {
                        transLevelElement.localPosition = new Vector3(stationCfg.iPosX, stationCfg.iPosY, 0);
                        transLevelElement.gameObject.GetComponent<ItemLevelMap>().Init(stationCfg);
                    }
                    else
                    {
                        transLevelElement.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    private void RebuildLevelArrow()
    {
        // Moving to the next page: the old page's last arrow is the connector into the new page's
        // first station, so it is kept as the first entry and every other arrow goes to the old
        // list. The new page then adds its three inner arrows and a connector to the following
        // page.
        if (m_direction == MoveDirection.MOVE_LEFT)
        {
            GameObject oldest = this.GetTheRightArrow();
            foreach (GameObject go in m_NewArrowList)
            {
                if (go != oldest)
                {
                    m_OldArrowList.Add(go);
                }
            }
            m_NewArrowList.Clear();
            if (null != oldest)
            {
                m_NewArrowList.Add(oldest);//重复利用
            }

            GameObject current = m_CurrentMapBlock % 2 == 0 ? m_MapRoot2 : m_MapRoot1;
            Transform lineArrow = current.transform.Find("Line");
            //生成每个屏的箭头
            for (int index = (m_CurrentMapBlock - 1) * POINTS_ONE_BLOCK; index < m_CurrentMapBlock * POINTS_ONE_BLOCK - 1; index++)
            {
                Protocol.SingleStationCfg currentTestStationCfg = m_LevelData.GetLevelCfg((uint)index);
                Protocol.SingleStationCfg nextTestStationCfg = m_LevelData.GetLevelCfg((uint)index + 1);
                BuildOneLevelArrow(currentTestStationCfg, nextTestStationCfg, lineArrow);
            }
            //生成该屏最后一关的连接箭头
            int curLevelStationIndex = m_CurrentMapBlock * POINTS_ONE_BLOCK - 1;
            int nextLevelStationIndex = curLevelStationIndex + 1;
            BuildTheRightLevelArrow(curLevelStationIndex, nextLevelStationIndex, lineArrow);

        }
        else if (m_direction == MoveDirection.MOVE_RIGHT)
        {
            // Moving back a page: the old page's first arrow joined the new page's last station to
            // the old first station. It is kept and appended as the rightmost arrow, after the
            // left connector and the inner arrows are built.
            GameObject oldest = this.GetTheLeftArrow();
            foreach (GameObject go in m_NewArrowList)
            {
                if (go != oldest)
                {
                    m_OldArrowList.Add(go);
                }
            }
            m_NewArrowList.Clear();

            GameObject current = m_CurrentMapBlock % 2 == 0 ? m_MapRoot2 : m_MapRoot1;
            Transform lineArrow = current.transform.Find("Line");

            //生成该屏最后一关的连接箭头
            int curLevelStationIndex = (m_CurrentMapBlock - 1) * POINTS_ONE_BLOCK;
            int nextLevelStationIndex = curLevelStationIndex - 1;
            BuildTheLeftLevelArrow(curLevelStationIndex, nextLevelStationIndex, lineArrow);

            //生成每个屏的箭头
            for (int index = (m_CurrentMapBlock - 1) * POINTS_ONE_BLOCK; index < m_CurrentMapBlock * POINTS_ONE_BLOCK - 1; index++)
            {
                Protocol.SingleStationCfg currentTestStationCfg = m_LevelData.GetLevelCfg((uint)index);
                Protocol.SingleStationCfg nextTestStationCfg = m_LevelData.GetLevelCfg((uint)index + 1);
                BuildOneLevelArrow(currentTestStationCfg, nextTestStationCfg, lineArrow);

            }

            if (null != oldest)
            {
                m_NewArrowList.Add(oldest);//重复利用
            }
        }
    }

    /// <summary>
    /// Draws the arrow that enters this page: a copy of the previous station is moved one page
    /// width left, into this root's coordinates. Nothing is drawn when either station has no
    /// configuration, as before station 0.
    /// </summary>
    private void BuildTheLeftLevelArrow(int theLeftStationIndex, int theLeftLeftStationIndex, Transform transAttachPoint)
    {
        Protocol.SingleStationCfg leftStationCfg = m_LevelData.GetLevelCfg((uint)theLeftStationIndex);
        Protocol.SingleStationCfg leftleftStationCfg = m_LevelData.GetLevelCfg((uint)theLeftLeftStationIndex);
        if (null != leftleftStationCfg && null != leftStationCfg)
        {
            Protocol.SingleStationCfg leftLeftStationCfg = new Protocol.SingleStationCfg();
            leftLeftStationCfg.iPosX = leftleftStationCfg.iPosX - BLOCK_WIDTH;
            leftLeftStationCfg.iPosY = leftleftStationCfg.iPosY;
            BuildOneLevelArrow(leftLeftStationCfg, leftStationCfg, transAttachPoint);
        }
    }

    /// <summary>
    /// Draws the arrow that leaves this page: the next page's first station is copied one page
    /// width right, and its ID is set to page*4, that station's index, so BuildOneLevelArrow can
    /// colour it by unlock state. The last page gets no arrow because the station after it has no
    /// configuration.
    /// </summary>
    private void BuildTheRightLevelArrow(int theRightStationIndex, int theRightRightStationIndex, Transform transAttachPoint)
    {
        Protocol.SingleStationCfg rightStationCfg = m_LevelData.GetLevelCfg((uint)theRightStationIndex);
        Protocol.SingleStationCfg rightrightStationCfg = m_LevelData.GetLevelCfg((uint)theRightRightStationIndex);
        if (null != rightStationCfg && null != rightrightStationCfg)
        {
            Protocol.SingleStationCfg rightRightStationCfg = new Protocol.SingleStationCfg();
            rightRightStationCfg.iPosX = rightrightStationCfg.iPosX + BLOCK_WIDTH;
            rightRightStationCfg.iPosY = rightrightStationCfg.iPosY;
            rightRightStationCfg.dwStationID = (uint)(m_CurrentMapBlock*POINTS_ONE_BLOCK);
            BuildOneLevelArrow(rightStationCfg, rightRightStationCfg, transAttachPoint);
        }
    }

    /// <summary>
    /// First and last entries of m_NewArrowList, or null when it is empty; RebuildLevelArrow uses
    /// them as the connectors it keeps.
    /// </summary>
    private GameObject GetTheLeftArrow()
    {
        if (m_NewArrowList.Count > 0)
        {
            return m_NewArrowList[0];
        }
        return null;
    }
    private GameObject GetTheRightArrow()
    {
        if (m_NewArrowList.Count > 0)
        {
            return m_NewArrowList[m_NewArrowList.Count - 1];
        }
        return null;
    }

    /// <summary>
    /// Places an arrow prefab at the current station, 30 units higher and at z −1, then stretches
    /// its Arrow child to the distance between the two stations and turns it toward the next one.
    /// </summary>
    private void BuildOneLevelArrow(Protocol.SingleStationCfg currentStationCfg, Protocol.SingleStationCfg nextStationCfg, Transform attchPoint)
    {
        if (null != currentStationCfg && null != nextStationCfg)
        {
            int curStationDeltaY = currentStationCfg.iPosY + deltaY;
            int nextStationDeltaY = nextStationCfg.iPosY + deltaY;
            GameObject go = Instantiate(Resources.Load("UI/Level/Common/ItemLevelArrow")) as GameObject;
            go.transform.parent = attchPoint.transform;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = new Vector3(currentStationCfg.iPosX, curStationDeltaY, -1);

            // Example: from (100, 50) to (400, 450) the squared distance is 300² + 400², so the
            // distance is 500.
            float squreDist = Mathf.Pow((nextStationCfg.iPosX - currentStationCfg.iPosX), 2) + Mathf.Pow((nextStationDeltaY - curStationDeltaY), 2);
            float dist = Mathf.Sqrt(squreDist);

            Transform arrowTran = go.transform.Find("Arrow");
            // Arrows into stations up to the latest unlocked ID are tinted blue; the others keep
            // the prefab colour.
            if (nextStationCfg.dwStationID <= ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID)
            {
                UITiledSprite uiTileSpr = arrowTran.GetComponent<UITiledSprite>();
                uiTileSpr.color = new Color(78.0f / 255f, 196.0f / 255f, 255.0f / 255f, 1.0f);
            }
            arrowTran.localScale = new Vector3(dist, arrowTran.localScale.y, 1);
            // A zero distance skips the rotation and avoids dividing by zero.
            if (dist > 0)
            {
                // In the example, asin(400/500) is about 53.13 degrees. Asin only returns −90 to
                // 90 degrees, so the rotation treats the next station as lying to the right.
                float tranClock = Mathf.Asin((nextStationDeltaY - curStationDeltaY) / dist);//计算弧度
                float angle = tranClock * 180 / Mathf.PI;//把弧度转化为角度
                arrowTran.localRotation = Quaternion.Euler(0, 0, angle);
            }
            // Every created arrow joins the current page's list, which is how RebuildLevelArrow
            // and OnMapMoveFinished find it later.
            m_NewArrowList.Add(go);
        }
    }

    void OnSelectLevel(GameObject sender)
    {
        // Station ID and key requirement are read from the tapped item's ItemLevelMap.
        uint iSelectedStationID = sender.transform.GetComponent<ItemLevelMap>().dwStationID;
        bool bNeedKey = sender.transform.GetComponent<ItemLevelMap>().m_bNeedKey;
        // Taps on stations that are neither opened nor waiting for a key are ignored.
        if (!m_LevelData.IsLevelOpened(iSelectedStationID) && !bNeedKey)
        {
            return;
        }
        // The selection is stored before branching so OnUnlockLevel can read it once the popup is
        // confirmed.
        m_LevelData.m_SelectedLevelID = iSelectedStationID;
        Protocol.SingleStationCfg cfgOnePass = m_LevelData.GetLevelCfg(iSelectedStationID);

        if (bNeedKey)
        {//钥匙不足
            // For a key-locked station, confirming the popup calls OnUnlockLevel; the message
            // shows the configured key count.
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(OnUnlockLevel), null, string.Format(Localization.instance.Get("SelectLevel_ChargeKey"), cfgOnePass.wKeyNum));
        }
        else if (m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID) < 1 && cfgOnePass.wDialogID != 0)
        {
            //第一次选择关卡时显示谈话
            MenuTalks.Instance.onFinished = new MenuTalks.OnFinished(EnterLevel);
            // EnterLevel is registered as the talk's finish callback before the talk starts, so
            // the level opens after the dialogue.
            MenuTalks.Instance.ShowTalks(cfgOnePass.wDialogID);
        }
        else
        {
            EnterLevel();
        }
    }

    /// <summary>
    /// Same flow as OnSelectLevel, fixed to station 0 with no key requirement, so the key popup
    /// branch is never taken.
    /// </summary>
    public void OnSelectFirstLevel()
    {
        uint iSelectedStationID = 0;
        bool bNeedKey = false;
        if (!m_LevelData.IsLevelOpened(iSelectedStationID) && !bNeedKey)
        {
            return;
        }
        m_LevelData.m_SelectedLevelID = iSelectedStationID;
        Protocol.SingleStationCfg cfgOnePass = m_LevelData.GetLevelCfg(iSelectedStationID);

        if (bNeedKey)
        {//钥匙不足
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, new MenuPopUp.DelegateOKCancelCallBack(OnUnlockLevel), null, string.Format(Localization.instance.Get("SelectLevel_ChargeKey"), cfgOnePass.wKeyNum));
        }
        else if (m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID) < 1 && cfgOnePass.wDialogID != 0)
        {
            MenuTalks.Instance.onFinished = EnterLevel;
            MenuTalks.Instance.ShowTalks(cfgOnePass.wDialogID);
        }
        else
        {
            EnterLevel();
        }
    }

    void EnterLevel()
    {
        // Takes no station argument; the chosen station is carried in
        // m_LevelData.m_SelectedLevelID.
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.LEVEL_INFO);
    }

    void OnGotoRacer()
    {
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);
        RedPoint.Touch("RacerButton", false);
    }
    void OnGotoGarage()
    {
        // The current UI state is stored as the return state in both navigation menus before
        // switching.
        MenuQuickStart.Instance.m_bShowGarageToLevelInfo = true;
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        MenuQuickStart.m_StateFrom = ViewGarage.m_CurrentUIState;//保存状态
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    }
    public void OnGotoArsenal()
    {
        // The return-to-level-info flag is set only if the player owns the weapon selected in the
        // arsenal.
        if (ssWeaponInfo.m_WeaponList.ContainsKey(Arsenal.Instance.m_SelectedWeaponID))
        {//拥有的武器
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = true;
        }
        else
        {
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = false;
        }

        MenuArsenalTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        MenuQuickStart.m_StateFrom = ViewGarage.m_CurrentUIState;//保存状态
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.ARSENAL);
    }

    public void OnUnlockLevel()
    {
        Protocol.SingleStationCfg cfgOnePass = m_LevelData.GetLevelCfg(m_LevelData.m_SelectedLevelID);
        // The unlock request is sent only when the player can afford the station's key cost;
        // otherwise nothing happens.
        if (ssItemData.CanAffordKeyCost(cfgOnePass.wKeyNum))
        { //钥匙足够
            ReqUnlockStation(m_LevelData.m_SelectedLevelID);
        }
    }

    private void ReqUnlockStation(uint levelID)
    {
        // Builds the unlock message for the station; the loading overlay opened below is released
        // in ResUnlockStation.
        Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSGID_REQUNLOCKSTATION);
        Protocol.CSReqUnlockStation reqUnlockStation = msg.stMsgPara.stReqUnlockStation;
        reqUnlockStation.dwStationID = levelID;
        if (levelID > 0)
        {
            Network.Instance.SendCSMsg(ref msg, ResUnlockStation, null);
        }
        MenuLoading.Create("");
    }
    private void ResUnlockStation(CSMsgResult result, Protocol.CSMsg msg)
    {
        // The loading overlay is released first, whatever the outcome.
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            Protocol.CSResUnlockStation resUnlock = msg.stMsgPara.stResUnlockStation;
            if (ssUtil.IsSuccessfulResponse(resUnlock.stResultInfo))
            { //成功Result
                // On success, the server's latest unlocked station and key count replace the local
                // copies, then the top bar and this menu are refreshed so the map redraws.
                ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID = resUnlock.wLatestUnlockedStaionID;
                ssPlayerInfo.KeyNum = (int)resUnlock.dwStationKeyNum;
                if (MenuComponent<MenuLevelTopNav>.HasInstance)
                {
                    MenuComponent<MenuLevelTopNav>.Refresh();
                }
                MenuComponent<MenuSelectLevel>.Refresh();
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("UnlockStationOK"));
            }
            else
            { //失败Result
                MenuPopUp.Create(MenuPopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, ssUtil.GetTipsString(resUnlock.stResultInfo));
            }
        }
        else
        {//网络问题
            // Result codes other than the three listed leave the reason empty.
            string reason = string.Empty;
            switch (result)
            {
                case CSMsgResult.MsgTimeOut:
                    reason = Localization.instance.Get("MsgTimeOut");
                    break;
                case CSMsgResult.NetworkError:
                    reason = Localization.instance.Get("NetworkError");
                    break;
                case CSMsgResult.InternalError:
                    reason = Localization.instance.Get("InternalError");
                    break;
            }

            MenuPopUp.Create(MenuPopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, reason);
        }
    }

    void OnMapMoveLeft()
    {
        // Swipe left shows the next page (+1).
        m_direction = MoveDirection.MOVE_LEFT;
        OnMapMove(1);
    }

    void OnMapMoveRight()
    {
        // Swipe right shows the previous page (−1).
        m_direction = MoveDirection.MOVE_RIGHT;
        OnMapMove(-1);
    }

    void OnMapMove(int dir)
    {
        // The page changes before the bounds check; OnEnd only calls the move handlers when the
        // result stays within 1..MAX_MAP_BLOCK.
        m_CurrentMapBlock += dir;
        if (m_CurrentMapBlock < 1 || m_CurrentMapBlock > MAX_MAP_BLOCK)
        {//解决两头切屏bug
            return;
        }
        SetMapBlockID(m_CurrentMapBlock);
        RefreshCountPoint();

        GameObject curMapRoot = m_CurrentMapBlock % 2 == 0 ? m_MapRoot2 : m_MapRoot1;
        // The incoming root may have had its children hidden by HideUnshowedRoot, so it is
        // reactivated before its slots are filled.
        curMapRoot.SetActiveRecursively(true);
        AttachMapPoint(curMapRoot);
        RebuildLevelArrow();
        if (IsInFarestBlock())
        {
            ShowPlayingLevelEffect(true);
        }
        else
        {
            ShowPlayingLevelEffect(false);
        }
        ShowLevelInfo();
        HideBlockArrow();
        if (null != m_OldMapRoot)
        {

            // The old page slides out over 0.1 s toward the side opposite the new one, and its
            // arrows are destroyed only when that tween ends.
            if (m_direction == MoveDirection.MOVE_LEFT)
            {
                TweenPosition tp = TweenPosition.Begin(m_OldMapRoot, 0.1f, new Vector3(-BLOCK_WIDTH, 0, 0));//解决动画错误bug
                tp.method = UITweener.Method.EaseOut;
                tp.onFinished = OnMapMoveFinished;
            }
            else if (m_direction == MoveDirection.MOVE_RIGHT)
            {
                TweenPosition tp = TweenPosition.Begin(m_OldMapRoot, 0.1f, new Vector3(BLOCK_WIDTH, 0, 0));
                tp.method = UITweener.Method.EaseOut;
                tp.onFinished = OnMapMoveFinished;
            }
        }

        // The incoming page starts one page width off on the side it enters from and eases to x 0
        // over the same 0.1 s.
        if (m_direction == MoveDirection.MOVE_LEFT)
        {
            curMapRoot.transform.localPosition = new Vector3(BLOCK_WIDTH, 0, 0);
        }
        else if (m_direction == MoveDirection.MOVE_RIGHT)
        {
            curMapRoot.transform.localPosition = new Vector3(-BLOCK_WIDTH, 0, 0);
        }
        TweenPosition tween = TweenPosition.Begin(curMapRoot, 0.1f, Vector3.zero);
        tween.method = UITweener.Method.EaseOut;
        m_OldMapRoot = curMapRoot;
    }

    void OnMapMoveFinished(UITweener tween)
    {
        // Destroys the previous page's arrows, then hides the off-screen root's stations and
        // background. That root's Line child stays active, so a connector kept under it is still
        // drawn.
        foreach (GameObject go in m_OldArrowList)
        {
            DestroyObject(go);
        }
        m_OldArrowList.Clear();
        HideUnshowedRoot();
    }

    void OnStart()
    {
        m_StartPos = Input.mousePosition;
    }

    void OnEnd()
    {
        Vector3 endPos = Input.mousePosition;

        float deltaX = Mathf.Abs(endPos.x - m_StartPos.x);
        float deltaY = Mathf.Abs(endPos.y - m_StartPos.y);
        // A swipe counts only if it is mostly horizontal and longer than 3 pixels. Dragging right
        // goes to the previous page and dragging left to the next, each only when such a page
        // exists.
        if (deltaX > deltaY && deltaX > 3f)
        {
            if (endPos.x > m_StartPos.x && m_CurrentMapBlock > 1)
            {
                OnMapMoveRight();
            }
            else if (endPos.x < m_StartPos.x && m_CurrentMapBlock < MAX_MAP_BLOCK)
            {
                OnMapMoveLeft();
            }
        }
    }

    void OnSelectFriend(GameObject sender)
    {
        MenuFriendPlayLevel.Create(sender);
    }

    void HideUnshowedRoot()
    {
        // Picks the root the current page doesn't use: root 2 for odd pages, root 1 for even
        // pages.
        GameObject curMapRoot = m_CurrentMapBlock % 2 == 1 ? m_MapRoot2 : m_MapRoot1;
        curMapRoot.transform.Find("Level").gameObject.SetActiveRecursively(false);
        curMapRoot.transform.Find("MapBG").gameObject.SetActiveRecursively(false);
    }

    void ShowPlayingLevelEffect(bool bShow)
    {
        // The highlight goes on the latest unlocked station. Boss stations (dwBossID > 0) use the
        // boss effect and others the normal one, placed at the station position plus fixed
        // offsets; only the matching effect is toggled.
        Protocol.SingleStationCfg stationCfg = m_LevelData.GetLevelCfg(ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID);
        if (null != stationCfg)
        {
            if (stationCfg.dwBossID > 0)
            {
                m_CurBossDiffuseEffect.SetActiveRecursively(bShow);
                m_CurBossDiffuseEffect.transform.localPosition = new Vector3(stationCfg.iPosX + diffuseEffectDeltaX, stationCfg.iPosY + diffuseEffectDeltaY, diffuseEffectZ);
            }
            else
            {
                m_CurNormalDiffuseEffect.SetActiveRecursively(bShow);
                m_CurNormalDiffuseEffect.transform.localPosition = new Vector3(stationCfg.iPosX + diffuseEffectDeltaX, stationCfg.iPosY + diffuseEffectDeltaY, diffuseEffectZ);
            }
        }
    }

    private bool IsInFarestBlock()
    {
        // Page holding the latest unlocked station: station 5 gives 5/4 + 1 = 2.
        int currentBlockNum = (int)ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwLatestUnlockedStationID / POINTS_ONE_BLOCK + 1;
        return (currentBlockNum == m_CurrentMapBlock);
    }

    private void SetMapBlockID(int mapBlock)
    {
        // The page number is stored under a per-player key; players with nothing saved start on
        // page 1.
        string key = "CommonMapBlockID" + ssPlayerInfo.ID.ToString();
        PlayerPrefs.SetInt(key, mapBlock);
    }
    private int GetMapBlockID()
    {
        string key = "CommonMapBlockID" + ssPlayerInfo.ID.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return 1;
    }

    private void SetPassCommonValue()
    {
        // Per-player flag for the skip-common-levels prompt: 1 once shown, 0 when never stored.
        string key = "CommonPassCommon" + ssPlayerInfo.ID.ToString();
        PlayerPrefs.SetInt(key, 1);
    }
    private int GetPassCommonValue()
    {
        string key = "CommonPassCommon" + ssPlayerInfo.ID.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return 0;
    }

    private void HideBlockArrow()
    {
        // Both page arrows are turned on, then the left one is hidden on the first page, or else
        // the right one on the last page.
        m_RightMapBlock.SetActiveRecursively(true);
        m_LeftMapBlock.SetActiveRecursively(true);
        if (m_CurrentMapBlock == 1)
        {
            m_LeftMapBlock.SetActiveRecursively(false);
        }
        else if (MAX_MAP_BLOCK == m_CurrentMapBlock)
        {
            m_RightMapBlock.SetActiveRecursively(false);
        }
    }
}
