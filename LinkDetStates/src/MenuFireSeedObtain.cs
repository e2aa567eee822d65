/*
 * Drives the fire-seed debris search screen. It builds a 3D debris scene, lays one UI item over
 * each robot place, and shows the search cost, explore points and fire box bar from
 * ssFireSeedData. A single search hides the action buttons, shows a searching tip and sends a
 * request. The response coroutine waits out MinSearchingTime and shows a result popup, whose
 * callback picks the robot move from the old and new place IDs. OnRobotMoveEnd then refreshes the
 * cost label and Reset restores the idle state. Buying points and opening fire boxes use the same
 * request/response pattern, and disabling the menu destroys the scene and shows the garage car
 * again.
 */
using System.Collections;
using Protocol;
using UnityEngine;

public class MenuFireSeedObtain : MenuComponent<MenuFireSeedObtain>
{
    /// <summary>
    /// How the robot moves between places after a single search, as chosen by GetMoveType. MAX is
    /// the count of the three real values and is never returned there.
    /// </summary>
    public enum PLACE_MOVE_TYPE : int
    {
        PLACE_MOVE_TYPE_STAY = 0,
        PLACE_MOVE_TYPE_FOWARD = 1,
        PLACE_MOVE_TYPE_RESET = 2,

        PLACE_MOVE_TYPE_MAX = 3,
    }

    /// <summary>
    /// Back target for this menu. MenuFireSeedProperty sets it to the property menu before opening
    /// this one.
    /// </summary>
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.MENU_FIRE_SEED_PROPERTY;

    /// <summary>
    /// One UI item per place, in place order: index 0 is place 1. Each is laid over the matching
    /// robot position in the debris scene.
    /// </summary>
    public ItemFireSeedDebris[] ItemDebris = new ItemFireSeedDebris[0];

    public FireSeedDebrisScene DebrisScenePerfab;
    /// <summary>
    /// Created lazily in RebuildWidget and destroyed in ReleaseResouce, so each opening of the menu
    /// builds a fresh scene.
    /// </summary>
    private FireSeedDebrisScene DebrisSceneInst;

    public Transform SearchButtonRoot;

    public UILabel SearchButton1_CostLabel;
    public UILabel SearchButtonMulti_NumberLabel;
    public UILabel SearchButtonMulti_CostLabel;

    public UILabel SearchPointLabel;

    public Transform GetSearchPointButton;
    public Transform GetSearchPointFreeRoot;
    public UILabel GetSearchPointFreeLabel;
    public Transform GetSearchPointCostRoot;
    public UILabel GetSearchPointCostLabel;

    public SearchPointResult SearchPointResultPerfab;

    public Transform Layer1;
    public Transform Layer2;

    public GameObject SearchingPerfab;
    private GameObject SearchingInst;

    /// <summary>
    /// Shortest time, in seconds, that the searching tip stays up for a single search, even when
    /// the response arrives sooner.
    /// </summary>
    public float MinSearchingTime = 2f;
    /// <summary>
    /// Time.time when a single search was sent. The response coroutine reads it to work out how
    /// long it still has to wait.
    /// </summary>
    private float SearchingBeginTime;

    public SearchDebrisCombo SearchDebrisComboPerfab;
    public SearchDebrisMoveTip SearchDebrisMoveTipPerfab;
    public SearchDebrisResult SearchDebrisResultPerfab;
    public SearchDebrisPredict SearchDebrisPredictPerfab;

    public float SearchResultShowTimeAfterCombo = 2f;

    public FireBoxBar FireBoxBar;
    public OpenFireBoxPredict OpenFireBoxPredictPerfab;
    public OpenFireBoxResult OpenFireBoxResultPerfab;

    public Transform RuleRoot;
    public UILabel RuleLabel_1;
    public UILabel RuleLabel_2;
    public UILabel RuleLabel_3;

    /// <summary>
    /// World-space offset added to each item after its robot position has been mapped to the UI
    /// camera.
    /// </summary>
    public Vector3 UIMappingOffset;

    /// <summary>
    /// Set to true on every RebuildWidget, so buying points with trophies asks for confirmation
    /// once per opening of the menu.
    /// </summary>
    private bool FirstTimeCostTrophy;

    private bool m_bSearching = false;
    /// <summary>
    /// Not serialized, so the inspector never stores it. Only _OnReqSearchDebrisPlace and Reset
    /// change it.
    /// </summary>
    [System.NonSerialized]
    public bool SearchingDebris = false;   // 当机器人乱弹的时候阻止继续寻宝
    private SearchDebrisPredict PredictInst;
    private SearchDebrisMoveTip MoveTipInst;
    private SearchDebrisResult SearchDebrisResultInst;
    private SearchDebrisCombo ComboInst;
    private SearchPointResult SearchPointResultInst;

    /// <summary>
    /// Last trophy cost shown on the buy-points button. Reset uses it to redraw the button without
    /// a fresh value.
    /// </summary>
    public uint CurrentSearchPointNeedTrophyNum = 0;

    /// <summary>
    /// Set on each request and true when more than one search is asked for. A multi search skips
    /// the searching tip, the minimum wait and the robot move animation.
    /// </summary>
    private bool m_bMultiSearchMode = false;
    /// <summary>
    /// Move type of the last single search. The response coroutine sets it and ShowRobotMoveTip
    /// reads it.
    /// </summary>
    private PLACE_MOVE_TYPE currentMoveType = PLACE_MOVE_TYPE.PLACE_MOVE_TYPE_STAY;

    /// <summary>
    /// Does nothing when ssFireSeedData has no FireComInfo. The scene must exist before
    /// InitDebrisItems, because item positions are mapped from its place transforms. Reset runs
    /// before RefreshSearchPointButton, so the fresh cost from info overwrites the stored one that
    /// Reset redraws with.
    /// </summary>
    public override void RebuildWidget()
    {
        OnCloseRule();

        FirstTimeCostTrophy = true;

        FireComInfo info = ssFireSeedData.GetFireComInfo();
        if (info != null)
        {
            if (DebrisScenePerfab != null && DebrisSceneInst == null)
            {
                DebrisSceneInst = UnityEngine.Object.Instantiate(DebrisScenePerfab) as FireSeedDebrisScene;
            }
            if (DebrisSceneInst != null)
            {
                DebrisSceneInst.Init();
            }

            Reset();

            InitDebrisItems(info);

            RefreshSearchButton();

            RefreshSearchPointButton(info.dwNextGetTrophyCost);
            RefreshSearchPoint();

            RefreshFireBoxBar();
        }
    }

    /// <summary>
    /// Returns the menu to its idle state. It destroys every search, combo and point-result popup
    /// still held, hides the searching tip, shows both action buttons and clears the searching
    /// flags. It runs on rebuild and after each robot move.
    /// </summary>
    public void Reset()
    {
        // 删除信息
        if (PredictInst != null)
        {
            Destroy(PredictInst.gameObject);
        }
        if (MoveTipInst != null)
        {
            Destroy(MoveTipInst.gameObject);
        }
        if (SearchDebrisResultInst != null)
        {
            Destroy(SearchDebrisResultInst.gameObject);
        }
        if (ComboInst != null)
        {
            Destroy(ComboInst.gameObject);
        }
        if (SearchPointResultInst != null)
        {
            Destroy(SearchPointResultInst.gameObject);
        }

        HideSearchingTip();

        ssUtil.SetObjActive(SearchButtonRoot, true);
        ssUtil.SetObjActive(GetSearchPointButton, true);
        RefreshSearchPointButton(CurrentSearchPointNeedTrophyNum);

        SearchingDebris = false;
        m_bSearching = false;
    }

    /// <summary>
    /// Removes any earlier tip first, so at most one searching tip is held at a time.
    /// </summary>
    public void ShowSearchingTip()
    {
        HideSearchingTip();
        if (SearchingPerfab != null)
        {
            SearchingInst = Instantiate(SearchingPerfab) as GameObject;
            if (SearchingInst != null)
            {
                ssUtil.Attach2Parent(SearchingInst.transform, Layer2);
            }
        }
    }
    public void HideSearchingTip()
    {
        if (SearchingInst != null)
        {
            Destroy(SearchingInst);
        }
    }

    /// <summary>
    /// Places are numbered from 1 while the array starts at 0, so item i gets place i + 1.
    /// Positions are synced for null items too, but SyncItemPos does nothing for them.
    /// </summary>
    private void InitDebrisItems(FireComInfo comInfo)
    {
        for (uint i = 0; i < ItemDebris.Length; ++i)
        {
            ItemFireSeedDebris item = ItemDebris[i];
            if (item != null)
            {
                item.Init(i + 1, comInfo);   // place 从1开始 , index从0开始
            }

            SyncItemPos(i);
        }
    }

    /// <summary>
    /// Skips silently when the scene, its camera, the garage view or a place entry is missing, or
    /// when index is past either array. Otherwise it projects the robot's world position through
    /// the scene camera onto the UI camera and moves the item there.
    /// </summary>
    private void SyncItemPos(uint index)
    {
        if (DebrisSceneInst != null && DebrisSceneInst.PlaceInfos != null
                && DebrisSceneInst.RenderCamera != null
                && ViewGarage.Instance != null
                && index >= 0 && index < ItemDebris.Length && index < DebrisSceneInst.PlaceInfos.Length)
        {
            FireSeedDebrisScene.PlaceInfo info = DebrisSceneInst.PlaceInfos[index];

            if (info != null && info.RobotPos != null)
            {
                Vector3 pos = info.RobotPos.position;
                ItemFireSeedDebris item = ItemDebris[index];
                if (item != null)
                {
                    ssUtil.MapScreenPos(pos, DebrisSceneInst.RenderCamera, ViewGarage.Instance.m_UICamera, item.gameObject);

                    item.gameObject.transform.position += UIMappingOffset;
                }
            }
        }
    }

    // 获取某一个 place 的debris 
    private ItemFireSeedDebris GetDebrisItem(uint placeID)
    {
        // Linear scan that returns the first item whose PlaceID matches, or null when none does.
        for (uint i = 0; i < ItemDebris.Length; ++i)
        {
            ItemFireSeedDebris item = ItemDebris[i];
            if (item != null && item.PlaceID == placeID)
            {
                return item;
            }
        }
        return null;
    }

    /// <summary>
    /// The single-search cost comes from the first of the first bPlaceNum config entries whose
    /// place ID equals the current place. With no match, the label keeps its previous text. The
    /// multi-search button shows the batch price and batch count from the same config.
    /// </summary>
    private void RefreshSearchButton()
    {
        FireComInfo comInfo = ssFireSeedData.GetFireComInfo();
        FireComCfg comCfg = ssFireSeedData.GetFireComCfg();
        if (comInfo != null && comCfg != null)
        {
            if (SearchButton1_CostLabel != null)
            {
                for (int i = 0; i < comCfg.bPlaceNum; ++i)
                {
                    FirePlaceCostOutEntry it = comCfg.astPlaceCostOutArray[i];
                    if (it != null && it.bPlaceID == comInfo.bCurPlaceID)
                    {
                        SearchButton1_CostLabel.text = it.dwPointCost.ToString();
                        break;
                    }
                }
            }

            if (SearchButtonMulti_CostLabel != null && SearchButtonMulti_NumberLabel != null)
            {
                SearchButtonMulti_CostLabel.text = comCfg.dwBatchExplorePrice.ToString();
                SearchButtonMulti_NumberLabel.text = string.Format(Localization.instance.Get("SearchDebrisNumber"), comCfg.wBatchExploreCnt);
            }
        }
    }

    /// <summary>
    /// Sends the buy-points request directly while free points remain, or when FireComInfo is
    /// missing. With no free points, a trophy shortfall opens the charge prompt instead. The first
    /// paid purchase since the last rebuild opens a confirmation whose OK sends the request. Later
    /// paid purchases are sent directly.
    /// </summary>
    public void OnReqGetSearchPoint()
    {
        FireComInfo info = ssFireSeedData.GetFireComInfo();
        if (info != null)
        {
            if (info.dwLeftFreeExplorePointCnt <= 0)
            {
                if (info.dwNextGetTrophyCost > ssPlayerInfo.Trophy)
                {
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null,
                    Localization.instance.Get("NotEnoughTrophy"));
                    return;
                }

                if (FirstTimeCostTrophy)
                {
                    FirstTimeCostTrophy = false;
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssFireSeedData.ReqGetFireExplorePoint, null,
                    string.Format(Localization.instance.Get("ConfirmCostTrophyBuySearchPoint"), info.dwNextGetTrophyCost));

                    return;
                }
            }
        }

        ssFireSeedData.ReqGetFireExplorePoint();
    }

    /// <summary>
    /// Stores the cost before anything else, so it is kept even when info or config is missing.
    /// While free points remain it shows the free root and free count; otherwise it shows the cost
    /// root with NeedTrophyNum.
    /// </summary>
    private void RefreshSearchPointButton(uint NeedTrophyNum)
    {
        CurrentSearchPointNeedTrophyNum = NeedTrophyNum;

        // 客户端随便一个显示机制:只要返回结果就更新 探索点信息
        FireComInfo info = ssFireSeedData.GetFireComInfo();
        FireComCfg fireComCfg = ssFireSeedData.GetFireComCfg();
        if (info != null && fireComCfg != null)
        {
            bool IsFree = info.dwLeftFreeExplorePointCnt > 0;
            if (GetSearchPointFreeRoot)
            {
                ssUtil.SetObjActive(GetSearchPointFreeRoot, IsFree);
            }
            if (GetSearchPointCostRoot)
            {
                ssUtil.SetObjActive(GetSearchPointCostRoot, !IsFree);
            }

            if (IsFree)
            {
                if (GetSearchPointFreeLabel)
                {
                    GetSearchPointFreeLabel.text = string.Format(Localization.instance.Get("GetSearchPointFree"), info.dwLeftFreeExplorePointCnt);
                }
            }
            else
            {
                if (GetSearchPointCostLabel)
                {
                    GetSearchPointCostLabel.text = NeedTrophyNum.ToString();
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the top navigation and the buy button with the next cost from the response. It
    /// then shows a point-result popup on Layer1 and updates the point total.
    /// </summary>
    public void OnResGetSearchPoint(CSResGetFireExplorePointPara para)
    {
        MenuComponent<MenuTopNav>.Refresh();

        RefreshSearchPointButton(para.dwNextGetTrophyCost);

        if (SearchPointResultPerfab != null)
        {
            SearchPointResultInst = Instantiate(SearchPointResultPerfab) as SearchPointResult;
            if (SearchPointResultInst)
            {
                ssUtil.Attach2Parent(SearchPointResultInst.transform, Layer1);

                // Maps the response crit flag to the popup's code: double gives 1, triple gives 2
                // and any other value gives 0.
                ENMFIRECRITFLAG flag = (ENMFIRECRITFLAG)para.bCritType;
                byte critType = 0;
                if (flag == ENMFIRECRITFLAG.ENM_FIRE_CRIT_FLAG_DOUBLE)
                {
                    critType = 1;
                }
                else if (flag == ENMFIRECRITFLAG.ENM_FIRE_CRIT_FLAG_TRIPLE)
                {
                    critType = 2;
                }
                SearchPointResultInst.Init(critType, para.dwGetBaseNum, para.bGetRatio);
            }
        }

        RefreshSearchPoint();
    }

    public void RefreshSearchPoint()
    {
        FireComInfo info = ssFireSeedData.GetFireComInfo();
        if (info != null && SearchPointLabel != null)
        {
            // The display is clamped to 0..99999, so 123456 shows as 99999 and a negative count
            // shows as 0.
            int pointCnt = Mathf.Clamp(ssPlayerInfo.FireSeedExplorePoint, 0, 99999);
            SearchPointLabel.text = pointCnt.ToString();
        }
    }

    /// <summary>
    /// Releasing here pairs with the lazy creation of the scene in RebuildWidget.
    /// </summary>
    private void OnDisable()
    {
        ReleaseResouce();
    }

    private void ReleaseResouce()
    {
        if (DebrisSceneInst)
        {
            Destroy(DebrisSceneInst.gameObject);
            DebrisSceneInst = null;
        }
        // enable garage
        if (Garage.Instance != null)
        {
            Garage.Instance.ShowCar();
        }
    }

    public void OnReqSearchDebrisPlace_1()
    {
        _OnReqSearchDebrisPlace(1);
    }

    public void OnReqSearchDebrisPlace_Multi()
    {
        FireComCfg fireComCfg = ssFireSeedData.GetFireComCfg();
        if (fireComCfg != null)
        {
            _OnReqSearchDebrisPlace(fireComCfg.wBatchExploreCnt);
        }
    }

    /// <summary>
    /// SearchingDebris is set before the info check, so it stays true even when no request is sent.
    /// The buttons stay hidden until Reset runs after the robot move. Only a single search shows
    /// the tip and starts the minimum-time clock.
    /// </summary>
    private void _OnReqSearchDebrisPlace(int SearchNum)
    {
        SearchingDebris = true;
        m_bMultiSearchMode = SearchNum > 1;

        FireComInfo info = ssFireSeedData.GetFireComInfo();
        if (info != null)
        {
            ssUtil.SetObjActive(SearchButtonRoot, false);
            ssUtil.SetObjActive(GetSearchPointButton, false);

            if (!m_bMultiSearchMode)
            {
                ShowSearchingTip();
                SearchingBeginTime = Time.time;
            }

            ssFireSeedData.ReqExploreFireFrag(SearchNum);
        }
    }

    /// <summary>
    /// Any higher new ID counts as forward, and falling back to place 1 from a later place is a
    /// reset. Everything else is a stay. For example, 2→3 is forward, 4→1 is reset, and 1→1 and 4→2
    /// are stay.
    /// </summary>
    private PLACE_MOVE_TYPE GetMoveType(byte oldPlaceID, byte newPlaceID)
    {
        if (newPlaceID > oldPlaceID)
        {
            return PLACE_MOVE_TYPE.PLACE_MOVE_TYPE_FOWARD;
        }
        else if (newPlaceID == 1 && oldPlaceID > 1)
        {
            return PLACE_MOVE_TYPE.PLACE_MOVE_TYPE_RESET;
        }
        else
        {
            return PLACE_MOVE_TYPE.PLACE_MOVE_TYPE_STAY;
        }
    }

    /// <summary>
    /// Explore points are refreshed at once. The rest runs in the coroutine so the searching tip
    /// can run its minimum time.
    /// </summary>
    public void OnResSearchDebrisPlace(byte oldPlaceID, CSResExploreFireFragPara para)
    {
        RefreshSearchPoint();
        StartCoroutine(_OnResSearchDebrisPlace(oldPlaceID, para));
    }

    private IEnumerator _OnResSearchDebrisPlace(byte oldPlaceID, CSResExploreFireFragPara para)
    {
        if (!m_bMultiSearchMode)
        {
            currentMoveType = GetMoveType(oldPlaceID, para.bCurPlaceID);
            // Waits only for the time that is left. If searching began at 10.0 with a minimum of 2
            // and the response comes at 10.5, it waits 1.5 seconds; a response after 12.0 goes on
            // at once.
            if (SearchingBeginTime + MinSearchingTime > Time.time)
            {
                yield return new WaitForSeconds(SearchingBeginTime + MinSearchingTime - Time.time);
            }
            HideSearchingTip();
            m_bSearching = false;
        }
        
        if (SearchDebrisResultPerfab != null)
        {
            SearchDebrisResultInst = Instantiate(SearchDebrisResultPerfab) as SearchDebrisResult;
            if (SearchDebrisResultInst != null)
            {
                // ShowRobotMoveTip is handed to the result popup as its callback, so the robot
                // move starts from the popup rather than here.
                SearchDebrisResultInst.Init(m_bMultiSearchMode , para, ShowRobotMoveTip);
                ssUtil.Attach2Parent(SearchDebrisResultInst.transform, Layer2);
            }
        }

        RefreshFireBoxBar();
    }

    public void OnRobotMoveEnd()
    {
        RefreshSearchButton();
        Reset();
    }

    /// <summary>
    /// A reset move shows the move tip, whose Init coroutine runs on this component. A forward move
    /// triggers the scene's robot animation. Neither path calls OnRobotMoveEnd here. A stay move,
    /// and every multi search, snaps the robot into place and finishes at once through
    /// OnRobotMoveEnd. Nothing happens when the scene is missing.
    /// </summary>
    private void ShowRobotMoveTip()
    {
        if (DebrisSceneInst != null)
        {
            if (!m_bMultiSearchMode)
            {
                if (currentMoveType == PLACE_MOVE_TYPE.PLACE_MOVE_TYPE_RESET)
                {
                    if (SearchDebrisMoveTipPerfab != null)
                    {
                        MoveTipInst = Instantiate(SearchDebrisMoveTipPerfab) as SearchDebrisMoveTip;
                        if (MoveTipInst)
                        {
                            StartCoroutine(MoveTipInst.Init(DebrisSceneInst));
                            ssUtil.Attach2Parent(MoveTipInst.transform, Layer1);
                        }
                    }
                }
                else if (currentMoveType == PLACE_MOVE_TYPE.PLACE_MOVE_TYPE_FOWARD)
                {
                    DebrisSceneInst.TriggerRobotMove();
                }
                else
                {
                    DebrisSceneInst.ForcmSyncRobotPos();
                    OnRobotMoveEnd();
                }
            }
            else
            {
                DebrisSceneInst.ForcmSyncRobotPos();
                OnRobotMoveEnd();
            }
        }
    }

    /// <summary>
    /// Blocks taps while the scene's robot is moving or a search is flagged as running.
    /// </summary>
    public bool CanInteract()
    {
        if (DebrisSceneInst.RobotMoving) { return false; }
        if (m_bSearching) { return false; }
        return true;
    }

    /// <summary>
    /// Reads the prefab from the registered menu instance rather than from this component. The
    /// predict popup goes on Layer2.
    /// </summary>
    public void OnPredictPlace(byte PlaceID)
    {
        if (MenuComponent<MenuFireSeedObtain>.Instance && DebrisSceneInst != null && CanInteract())
        {
            SearchDebrisPredict prefab = MenuComponent<MenuFireSeedObtain>.Instance.SearchDebrisPredictPerfab;
            if (prefab != null)
            {
                PredictInst = Instantiate(prefab) as SearchDebrisPredict;
                if (PredictInst != null)
                {
                    PredictInst.Init(PlaceID);
                    ssUtil.Attach2Parent(PredictInst.transform, Layer2);
                }
            }
        }
    }

    public void RefreshFireBoxBar()
    {
        if (FireBoxBar != null)
        {
            FireBoxBar.Refresh();
        }
    }

    /// <summary>
    /// A box ID of -1 means no box. A current box is opened through a request; otherwise a next box
    /// shows its reward preview. With neither, the tap does nothing.
    /// </summary>
    public void OnFireBoxBarClick()
    {
        if (CanInteract())
        {
            FireBoxComInfo fireBoxComInfo = ssFireSeedData.GetFireBoxComInfo();
            if (fireBoxComInfo != null)
            {
                if (fireBoxComInfo.chCurBoxID != -1)
                {
                    ssFireSeedData.ReqOpenFireBox();
                }
                else if (fireBoxComInfo.chNextBoxID != -1)
                {
                    OnPredictFireBox();
                }
            }
        }
    }

    /// <summary>
    /// The result popup is not kept in a field, so Reset does not remove it.
    /// </summary>
    public void OnResOpenFireBox(CSResOpenFireBoxPara para)
    {
        if (OpenFireBoxResultPerfab != null)
        {
            OpenFireBoxResult result = Instantiate(OpenFireBoxResultPerfab) as OpenFireBoxResult;
            if (result != null)
            {
                result.Init(para);
                ssUtil.Attach2Parent(result.transform, Layer2);
            }
        }

        RefreshFireBoxBar();
    }

    /// <summary>
    /// The preview uses the next box ID from the box info held inside FireComInfo.
    /// </summary>
    public void OnPredictFireBox()
    {
        if (OpenFireBoxPredictPerfab != null)
        {
            OpenFireBoxPredict result = Instantiate(OpenFireBoxPredictPerfab) as OpenFireBoxPredict;
            if (result != null)
            {
                FireComInfo fireComInfo = ssFireSeedData.GetFireComInfo();
                if (fireComInfo != null)
                {
                    FireBoxComInfo fireBoxComInfo = fireComInfo.stFireBoxComInfo;
                    if (fireBoxComInfo != null)
                    {
                        result.Init(fireBoxComInfo.chNextBoxID);
                        ssUtil.Attach2Parent(result.transform, Layer2);
                    }
                }
            }
        }
    }

    ///  Rule

    private void OnOpenRule()
    {
        // Shows the rule panel and fills its three labels from fixed localization keys.
        ssUtil.SetObjActive(RuleRoot, true);
        if (RuleLabel_1 != null)
        {
            RuleLabel_1.text = Localization.instance.Get("FireDebrisRule_1");
        }
        if (RuleLabel_2 != null)
        {
            RuleLabel_2.text = Localization.instance.Get("FireDebrisRule_2");
        }
        if (RuleLabel_3 != null)
        {
            RuleLabel_3.text = Localization.instance.Get("FireDebrisRule_3");
        }
    }
    /// <summary>
    /// Called first in RebuildWidget, so the rule panel starts hidden each time the menu opens.
    /// </summary>
    private void OnCloseRule()
    {
        ssUtil.SetObjActive(RuleRoot, false);
    }
}
