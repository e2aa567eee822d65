/*
 * Drives the elite-stage map. Stages are grouped four per block, and one block is shown at a time
 * on two map roots that slide in and out when the player swipes. Awake switches the shared level
 * data to elite stations and requests config and station info. The info reply refreshes the menu,
 * and RebuildWidget scales stage positions once, restores the saved block, and places that block's
 * points, the page dots, the arrows and the shortcut icons. Tapping a stage first checks the stage
 * cooldown, then opens stage info.
 */
using UnityEngine;
using Protocol;

public class MenuSelectEliteLevel : MenuComponent<MenuSelectEliteLevel>
{
    public enum MoveDirection
    {
        MOVE_RIGHT,
        MOVE_LEFT,
    }

    private const int POINTS_ONE_BLOCK = 4;                        // 一个block中有多少关卡点
    private const int BLOCK_WIDTH = 1136;                        // block的宽
    private const int BASE_SCREEN_WIDTH = 1020;             // 地图计算的基准屏宽
    private const int BASE_SCREEN_HEIGHT = 640;            // 地图计算的基准屏高

    public GameObject m_MapRoot1;
    public GameObject m_MapRoot2;
    public GameObject m_ButtonRacer;
    public GameObject m_ButtonArsenal;
    public GameObject m_ButtonGarage;
    public UILabel m_LevelTip; 
  
    public GameObject m_LeftMapBlock;
    public GameObject m_RightMapBlock;

    public GameObject m_CDTime;

    public GameObject m_ResetCD;

    private ssBaseLevelData m_LevelData;
    /// <summary>
    /// This value is 1-based. Odd blocks use m_MapRoot1 and even blocks use m_MapRoot2, so
    /// neighbouring blocks always sit on different roots.
    /// </summary>
    private int m_CurrentMapBlock = 1;                                 // 当前所选的关卡block
    /// <summary>
    /// CalMapBlock recomputes this value on every rebuild.
    /// </summary>
    private int MAX_MAP_BLOCK = 0;                  // 一共有block
    /// <summary>
    /// This is the root currently on screen. It is set by RebuildMapBlock and OnMapMove, and
    /// OnMapMove tweens it out on the next move.
    /// </summary>
    private GameObject m_OldMapRoot = null;                  // 切换前的地图根对象
    private MoveDirection m_direction = MoveDirection.MOVE_LEFT;    // block移动方向

    public GameObject m_CountPoint = null;
    /// <summary>
    /// Created once in Awake, then moved by RefreshCountPoint onto the dot of the current block.
    /// </summary>
    private GameObject m_CountPointMask = null;
    private System.Collections.Generic.List<GameObject> m_CountPointList = new System.Collections.Generic.List<GameObject>();
    
    // map滑动的起点和结束点
    Vector3 m_StartPos = Vector3.zero;
  
    private void Awake()
    {
        LevelDataFactory.Instance().ChangeLevelDataState();
        m_LevelData = LevelDataFactory.Instance().GetLevelDataObj();
        m_LevelData.m_stationType = (uint)(Protocol.E_STATION_TYPE.STATION_TYPE_ELITE);
        m_LevelData.ReqGetStationCfg();
        this.m_CountPointMask = Instantiate(Resources.Load("UI/Normal/CountPointMask")) as GameObject;
        this.m_CountPointMask.transform.parent = this.m_CountPoint.transform;
        UISprite sprite = this.m_CountPointMask.GetComponent<UISprite>();
        // The mask is sized through localScale from the atlas sprite's outer rect, the same way as
        // the dots at RefreshCountPoint.
        this.m_CountPointMask.transform.localScale = new Vector3(sprite.GetAtlasSprite().outer.width, sprite.GetAtlasSprite().outer.height, 1);
        // The reply to this request calls Refresh, which leads to a rebuild with the received
        // station info.
        ReqGetStationInfo();
    }

    public override void RebuildWidget()
    {
        LevelDataFactory.Instance().ChangeLevelDataState();
        // When the level data is not ready for refresh, the menu hides itself and asks for the
        // config again, skipping the rest of the rebuild.
        if (!m_LevelData.m_EnableRefresh)
        {
            this.gameObject.SetActiveRecursively(false);
            m_LevelData.ReqGetStationCfg();
            return;
        }
        this.m_direction = MoveDirection.MOVE_LEFT;
        

        // Stage X positions are authored for aspect 1020/640 = 1.59375 and are scaled by the
        // current aspect over that. For example, 1136×640 gives about 1.114, so iPosX 400 becomes
        // 445. m_bScaled ensures this runs once, because the config is changed in place and
        // repeating it would compound the scale.
        if (false == m_LevelData.m_bScaled)
        {
            float wh = (float)Screen.width / (float)Screen.height;
            float scale = wh / 1.59375f;
            for (int i = 0; i < m_LevelData.m_LevelCfg.Count; i++)
            {
                Protocol.SingleStationCfg levelCfg = m_LevelData.GetLevelCfg((uint)i);
                if (null != levelCfg)
                {
                    levelCfg.iPosX = (int)((float)levelCfg.iPosX*scale);
                }
            }
            m_LevelData.m_bScaled = true;
        }

        RebuildMapBlock();
        RefreshCountPoint();
        HideUnshowedRoot();
        ShowLevelTip();
        HideBlockArrow();
  
        UISprite spRacer = m_ButtonRacer.transform.Find("Racer").GetComponent<UISprite>();
        spRacer.spriteName = "QuickRacer" + ssPlayerInfo.CurRacerID.ToString();
        spRacer.MakePixelPerfect();

        UISprite spArsenal = m_ButtonArsenal.transform.Find("Weapon").GetComponent<UISprite>();
        spArsenal.spriteName = ssPlayerInfo.CurWeaponID.ToString();
        spArsenal.MakePixelPerfect();

        UISprite spCar = m_ButtonGarage.transform.Find("Car").GetComponent<UISprite>();
        uint carID = Garage.Instance.GetValidCarID();
        spCar.spriteName = carID.ToString();
        spCar.MakePixelPerfect();

        RefreshCDTimes();
    }

    // 重建地图block
    private void RebuildMapBlock()
    {
        // 计算block总数
        CalMapBlock();
        // The current block's root goes to 0, and the other root is parked one block width to the
        // right.
        int blockID = this.m_CurrentMapBlock;

        // 根据block数量初始化地图root位置
        if (blockID % 2 == 0)
        {
            m_MapRoot2.transform.localPosition = new Vector3(0, 0, 0);
            m_MapRoot1.transform.localPosition = new Vector3(BLOCK_WIDTH, 0, 0);
        }
        else
        {
            m_MapRoot1.transform.localPosition = new Vector3(0, 0, 0);
            m_MapRoot2.transform.localPosition = new Vector3(BLOCK_WIDTH, 0, 0);
        }

        // 加载block下的点
        GameObject root = blockID % 2 == 0 ? m_MapRoot2 : m_MapRoot1;
        AttachMapPoint(root);

        m_OldMapRoot = root;
    }

    // 计算有多少block
    private void CalMapBlock()
    {
        // Ceiling division by four: 10 stages give 3 blocks, and 8 stages give 2.
        if (m_LevelData.m_LevelCfg.Count % POINTS_ONE_BLOCK > 0)
        {
            MAX_MAP_BLOCK = (m_LevelData.m_LevelCfg.Count / POINTS_ONE_BLOCK) + 1;
        }
        else
        {
            MAX_MAP_BLOCK = (m_LevelData.m_LevelCfg.Count / POINTS_ONE_BLOCK);
        }

        // A saved block is clamped to MAX_MAP_BLOCK. A value below 1 keeps the current block.
        int id = GetMapBlockID();
        if (id >= 1)
        {
            m_CurrentMapBlock = Mathf.Min(id, MAX_MAP_BLOCK);
        }
    }

    // 挂载block的内容
    private void AttachMapPoint(GameObject mapRoot)
    {
        // Visits the stage indices of the current block; block 2 covers 4..7. Each index maps to
        // child "Level1".."Level4" by i % 4 + 1. An index with no config hides its point, which is
        // the case in a partly filled last block.
        for (int i = (this.m_CurrentMapBlock - 1) * POINTS_ONE_BLOCK; i < this.m_CurrentMapBlock * POINTS_ONE_BLOCK; i++)
        {
            Transform levelList = mapRoot.transform.Find("Level");
            if (null != levelList)
            {
                string childName = "Level" + ((i % POINTS_ONE_BLOCK) + 1);
                Transform level = levelList.Find(childName);
                if (null != level)
                {
                    Protocol.SingleStationCfg levelCfg = m_LevelData.GetLevelCfg((uint)i);
                    if (null != levelCfg)
                    {
                        level.localScale = Vector3.one;
                        level.localPosition = new Vector3(levelCfg.iPosX, levelCfg.iPosY, 0);
                        level.gameObject.GetComponent<ItemEliteLevelMap>().Init(levelCfg);
                    }
                    else
                    {
                        level.gameObject.SetActiveRecursively(false);
                    }
                }
            }
        }
    }

    // 刷新地图下的计数点
    private void RefreshCountPoint()
    {
        // The dots are only recreated when the block count changes; otherwise they are just
        // recolored below.
        if (m_CountPointList.Count != MAX_MAP_BLOCK)
        {
            foreach (GameObject go in m_CountPointList)
            {
                GameObject.Destroy(go);
            }
            m_CountPointList.Clear();

            int space = 20;
            // Centers the row of dots. With 3 blocks, beginX is −20 and the dots sit at −20, 0 and
            // 20.
            int beginX = -((MAX_MAP_BLOCK / 2) * space);

            for (int i = 0; i < MAX_MAP_BLOCK; i++)
            {
                GameObject item = Instantiate(Resources.Load("UI/Normal/CountPoint")) as GameObject;
                item.transform.parent = this.m_CountPoint.transform;
                item.transform.localPosition = new Vector3(beginX + (space * i), 0, 0);
                UISprite sprite = item.GetComponent<UISprite>();
                item.transform.localScale = new Vector3(sprite.GetAtlasSprite().outer.width, sprite.GetAtlasSprite().outer.height,1);
                m_CountPointList.Add(item);
            }
        }
         
        for (int i = 0; i < m_CountPointList.Count; i++)
        {
            UISprite sprite = m_CountPointList[i].GetComponent<UISprite>();
            // The block index here is zero-based. A dot is white if any stage in its block is
            // opened, and grey otherwise.
            if (IsBlockOpened((uint)i))
            {
                sprite.color = Color.white;
            } 
            else 
            {
                sprite.color = Color.grey;
            }
        }

        if (m_CurrentMapBlock - 1 >= 0 && m_CurrentMapBlock - 1 < m_CountPointList.Count)
        {
            m_CountPointMask.transform.localPosition = m_CountPointList[this.m_CurrentMapBlock - 1].transform.localPosition;
        }

        // With a single block, the whole dot bar is hidden, including the mask.
        if (MAX_MAP_BLOCK == 1)
        {
            m_CountPoint.SetActiveRecursively(false);
        }
    }

    // block是否被打开,有一个关卡开启就算开启
    private bool IsBlockOpened(uint blockID)
    {
        for (uint i = blockID * POINTS_ONE_BLOCK; i < (blockID + 1) * POINTS_ONE_BLOCK; i++)
        {
            if (m_LevelData.IsLevelOpened(i))
            {
                return true;
            }
        }

        return false;
    }

    // 隐藏未显示出来的地图根
    private void HideUnshowedRoot()
    {
        // Picks the root that the current block does not use; an odd block hides m_MapRoot2.
        GameObject root = m_CurrentMapBlock % 2 == 1 ? m_MapRoot2 : m_MapRoot1;

        root.transform.Find("Level").gameObject.SetActiveRecursively(false);
        root.transform.Find("MapBG").gameObject.SetActiveRecursively(false);
    }

    // 显示关卡提示
    private void ShowLevelTip()
    {
        m_LevelTip.text = Localization.instance.Get("SelectLevel_LevelTip");
    }

    // 隐藏block切换箭头标记
    private void HideBlockArrow()
    {
        // Both arrows are enabled first, so a previous rebuild's hiding is undone. Then the left
        // arrow is dropped on block 1, the right arrow on the last block, and both when only one
        // block exists.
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

        if (MAX_MAP_BLOCK == 1)
        {
            m_RightMapBlock.SetActiveRecursively(false);
            m_LeftMapBlock.SetActiveRecursively(false);
        }
    }

    private void OnStart()
    {
        // Records the pointer position at press; OnEnd compares it with the release position.
        m_StartPos = Input.mousePosition;
    }

    private void OnEnd()
    {
        Vector3 endPos = Input.mousePosition;

        float dx = Mathf.Abs(endPos.x - m_StartPos.x);
        float dy = Mathf.Abs(endPos.y - m_StartPos.y);

        // Acts only on a mostly horizontal drag longer than 3 pixels. Dragging right goes to the
        // previous block and dragging left goes to the next one, each limited to the valid range.
        if (dx > dy)
        {
            if (dx > 3.0f)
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
    }

    // 向地图右方移动
    private void OnMapMoveRight()
    {
        this.m_direction = MoveDirection.MOVE_RIGHT;  // 移动方向
        OnMapMove(-1);
    }

    // 向地图左方移动
    private void OnMapMoveLeft()
    {
        this.m_direction = MoveDirection.MOVE_LEFT;  // 移动方向   
        OnMapMove(1);
    }

    // 移动地图block
    private void OnMapMove(int dir)
    {
        // The callers already check the bounds, so this return only guards against direct calls.
        m_CurrentMapBlock += dir;

        if (m_CurrentMapBlock < 1 || m_CurrentMapBlock > MAX_MAP_BLOCK)
        {
            return;
        }

        // Saved under the player ID so the next open restores this block.
        SetMapBlockID(m_CurrentMapBlock);
        RefreshCountPoint();

        GameObject root = m_CurrentMapBlock % 2 == 0 ? m_MapRoot2 : m_MapRoot1;
        // Reactivates the root, whose Level and MapBG children HideUnshowedRoot may have switched
        // off.
        root.SetActiveRecursively(true);
        AttachMapPoint(root);
        ShowLevelTip();
        HideBlockArrow();

        if (null != this.m_OldMapRoot)
        {
            // The old root slides off to −BLOCK_WIDTH when advancing and to +BLOCK_WIDTH when
            // going back. When it finishes, HideUnshowedRoot hides the root the new block does not
            // use.
            if (m_direction == MoveDirection.MOVE_LEFT)
            {
                TweenPosition tween = TweenPosition.Begin(m_OldMapRoot, 0.1f, new Vector3(-BLOCK_WIDTH, 0, 0));
                tween.method = UITweener.Method.EaseOut;
                tween.onFinished = OnMapMoveFinished;
            }
            else if (m_direction == MoveDirection.MOVE_RIGHT)
            {
                TweenPosition tween = TweenPosition.Begin(m_OldMapRoot, 0.1f, new Vector3(BLOCK_WIDTH, 0, 0));
                tween.method = UITweener.Method.EaseOut;
                tween.onFinished = OnMapMoveFinished;
            }
        }

        // The new root starts on the opposite side and then slides to 0 over 0.1 seconds.
        if (m_direction == MoveDirection.MOVE_LEFT)
        {
            root.transform.localPosition = new Vector3(BLOCK_WIDTH, 0, 0);
        }
        else if (m_direction == MoveDirection.MOVE_RIGHT)
        {
            root.transform.localPosition = new Vector3(-BLOCK_WIDTH, 0, 0);
        }

        TweenPosition tween1 = TweenPosition.Begin(root, 0.1f, Vector3.zero);
        tween1.method = UITweener.Method.EaseOut;

        m_OldMapRoot = root;
    }

    private void OnMapMoveFinished(UITweener tween)
    {
        HideUnshowedRoot();
    }

    // 选择关卡
    private void OnSelectLevel(GameObject sender)
    {
        uint stationID = sender.transform.GetComponent<ItemEliteLevelMap>().dwStationID;

        //clear the cooldown time
        float fLevelCD = ssLevelCD.GetLevelCD();
        // While a cooldown remains, only a popup is shown and nothing is selected. If the noble
        // level has refreshes left (its limit is above the used count), the popup offers to clear
        // the cooldown. Otherwise, if some VIP level grants extra refreshes and that tag is not
        // closed, it offers to buy VIP. Otherwise it only shows the remaining time.
        if (fLevelCD > 0.0f)
        {
            int iNum = 0;
            uint noblevipid = ssVipData.GetVipID_StationEliteRefreshCDNumAdded(ref iNum);
            if (ssVipData.m_NobleCfg != null &&
                ssVipData.m_NobleVipLevel > 0 &&
                ssVipData.m_NobleVipLevel <= ssVipData.m_NobleCfg.bLevelNum &&
                ssVipData.m_NobleCfg.astNobleInfo[ssVipData.m_NobleVipLevel - 1].bStationEliteRefreshCDNum > ssVipData.m_NobleRefreshCDNum)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                                    ClearCDTime,
                                    null,
                                    Localization.instance.Get("EliteLevel_ClearCDTime"));
            }
            else if (noblevipid > 0 && !ssUtil.CheckCloseTag(ENMCLIENTTAGCLOSETTYPE.ENMCLIENTTAGCLOSETYPE_REFRESHCD))
            {
                string content = string.Format(Localization.instance.Get("EliteLevel_CDTimeNobleVIP"), ssUtil.GetTimeString(fLevelCD), noblevipid, iNum);
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                                        BuyVIP,
                                        null,
                                        content);
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done,
                                        null,
                                        null,
                                        string.Format(Localization.instance.Get("EliteLevel_CDTime"),
                                            ssUtil.GetTimeString(fLevelCD)));
            }

            return;
        }
        
        m_LevelData.m_SelectedLevelID = stationID;
        Protocol.SingleStationCfg cfg = m_LevelData.GetLevelCfg(stationID);
        // When the rate record is below 1 and the stage has a dialog, the dialog plays first and
        // EnterLevel runs as its finish callback.
        if (m_LevelData.GetRateRecord(m_LevelData.m_SelectedLevelID) < 1 && cfg.wDialogID != 0)
        {
            MenuTalks.Instance.onFinished = this.EnterLevel;
            MenuTalks.Instance.ShowTalks(cfg.wDialogID);
        }
        else
        {
            EnterLevel();
        }
    }

    private void ClearCDTime()
    {
        ssVipData.ReqNobleRefreshStationCD();
    }

    private void BuyVIP()
    {
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.BUYVIP);
        int iNum = 0;
        uint noblevipid = ssVipData.GetVipID_StationEliteRefreshCDNumAdded(ref iNum);
    }

    // 进入关卡
    private void EnterLevel()
    {
        // An opened stage goes to the unlocked info state and any other stage to the locked one.
        if (m_LevelData.IsLevelOpened(m_LevelData.m_SelectedLevelID))
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.ELITE_UNLOCK_LEVEL_INFO);
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.ELITE_LOCK_LEVEL_INFO);
        }
    }

    // 跳转到赛车手界面
    private void OnGotoRacer()
    {
        // The current state is saved as the return point for the target menus before the state is
        // switched.
        irMenuIR.m_StateFrom = ViewGarage.m_CurrentUIState;
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);
        RedPoint.Touch("RacerButton", false);
    }

    // 跳转到车库界面
    private void OnGotoGarage()
    {
        MenuQuickStart.Instance.m_bShowGarageToLevelInfo = true;
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        MenuQuickStart.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    }

    // 跳转到军火库界面
    private void OnGotoArsenal()
    {
        // The flag is set only when the selected weapon is in the player's weapon list.
        if (ssWeaponInfo.m_WeaponList.ContainsKey(Arsenal.Instance.m_SelectedWeaponID))
        {
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = true;
        }
        else
        {
            MenuQuickStart.Instance.m_bShowFighterToLevelInfo = false;
        }
        MenuArsenalTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        MenuQuickStart.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.ARSENAL);
    }

    // 设置block ID
    private void SetMapBlockID(int mapBlock)
    {
        // The key includes the player ID, so different accounts on one device keep separate
        // blocks.
        string key = "EliteMapBlockID" + ssPlayerInfo.ID.ToString();
        PlayerPrefs.SetInt(key, mapBlock);
    }

    // 获取block ID
    private int GetMapBlockID()
    {
        string key = "EliteMapBlockID" + ssPlayerInfo.ID.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }

        // With nothing saved, the map opens on block 1.
        return 1;
    }

    /// <summary>
    ///  获取关卡信息
    /// </summary>
    public void ReqGetStationInfo()
    {
        CSMsg cs = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQ_GETSTATIONINFO);
        CSReqGetStationInfo req = cs.stMsgPara.stReqGetStationInfo;
        //filter the level type ,exclude the level type is competition
        req.bStationType = (byte)E_STATION_TYPE.STATION_TYPE_ELITE;
        // A loading overlay covers the menu until ResGetStationInfo releases it.
        Network.Instance.SendCSMsg(ref cs, ResGetStationInfo);
        MenuLoading.Create(string.Empty);
    }

    void ResGetStationInfo(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        // On success, the station info is stored and the menu refreshed; a failed result shows its
        // tip text. For transport failures, only three result codes get a localized message, and
        // any other code shows an empty popup.
        if (result == 0)  // 发送成功
        {
            CSResGetStationInfo res = msg.stMsgPara.stResGetStationInfo;

            if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
            {
                ssPlayerInfo.m_SelfPlayerBaseInfo.stEStationInfo = res.stStationInfo;
                MenuComponent<MenuSelectEliteLevel>.Refresh();
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
            }
        }
        else
        {
            string content = string.Empty;
            switch (result)
            {
                case CSMsgResult.MsgTimeOut:
                    content = Localization.instance.Get("MsgTimeOut");
                    break;

                case CSMsgResult.NetworkError:
                    content = Localization.instance.Get("NetworkError");
                    break;

                case CSMsgResult.InternalError:
                    content = Localization.instance.Get("InternalError");
                    break;
            }
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, content);
        }
    }

    void Update()
    {
        // Runs every frame to keep the cooldown label current. The reset-count widget is hidden
        // when the player is not noble, when the noble config is missing, or when the noble level
        // grants zero refreshes.
        float fCD = ssLevelCD.GetLevelCD();
        if (fCD > 0f)
        {
            m_CDTime.SetActiveRecursively(true);
            m_CDTime.transform.Find("CDValue").GetComponent<UILabel>().text = ssUtil.GetTimeString(fCD);           
            if (ssVipData.m_NobleVipLevel == 0 || //非贵族下 不显示刷新次数
                ssVipData.m_NobleCfg == null || //未加载贵族配置文件时
                (ssVipData.m_NobleVipLevel > 0 && ssVipData.m_NobleCfg != null &&
                    ssVipData.m_NobleVipLevel <= ssVipData.m_NobleCfg.bLevelNum &&
                ssVipData.m_NobleCfg.astNobleInfo[ssVipData.m_NobleVipLevel - 1].bStationEliteRefreshCDNum == 0))
            {
                m_ResetCD.SetActiveRecursively(false);
            }
        }
        else
        {
            m_CDTime.SetActiveRecursively(false);
        }
    }

    public void RefreshCDTimes()
    {
        // Shows the remaining refreshes as the level's limit minus the used count; a limit of 3
        // with 1 used shows 2. The config index is the level − 1 because noble levels start at 1.
        if (ssVipData.m_NobleVipLevel > 0 && ssVipData.m_NobleCfg != null &&
            ssVipData.m_NobleVipLevel <= ssVipData.m_NobleCfg.bLevelNum)
        {
            m_ResetCD.transform.Find("ResetCDTimes").GetComponent<UILabel>().text =
                string.Format(Localization.instance.Get("EliteLevel_ResetCDTimes"),
                ssVipData.m_NobleCfg.astNobleInfo[ssVipData.m_NobleVipLevel - 1].bStationEliteRefreshCDNum - ssVipData.m_NobleRefreshCDNum);
        }
    }
}
