/*
 * Builds a ranked list of friends' fund entries plus invitation-award rows in one scrolling grid,
 * with status text above and below it. Visable(true) runs RebuildWidget. RebuidFundItems clears
 * old objects and fills m_fundUinList from the shared ssFriendData and ssFriendFundData tables. It
 * then sorts that list, creates one prefab per entry in m_FundObjList and fills the prefabs by
 * position. The two lists must keep the same length and order, because _RefreshCurFundPage pairs
 * them by index. The refresh sets m_bNeedShowLastLab, and _CheckFundLastShow reads it later when a
 * flip or show finishes. Button handlers get a sender whose parent carries ItemFundData, and they
 * send take or invite requests.
 */
using UnityEngine;
using System.Collections.Generic;
using Protocol;

/// <summary>
/// One sortable entry: a friend's UID and the key built in _RecreateFundUinList. Higher keys are
/// listed first.
/// </summary>
public struct STUinFundData
{
    public uint   m_dwUin;
    public uint   m_iSortPara;

    public void Init()
    {
        m_dwUin = 0;
        m_iSortPara = 0;
    }
}

public class FriendFundProc : MonoBehaviour
{
    /// <summary>
    /// Button state for a fund row; GetFundBtnState maps raw status bytes onto it.
    /// </summary>
    public enum EFundBtnState : int    {        
        EFS_None = 1,
        EFS_Take,
		EFS_Invite,
        EFS_Wait
    }

    /// <summary>
    /// The sort bands below are 1,000,000 apart, so a score under this value cannot push an entry
    /// into the next band.
    /// </summary>
    private const int MaxFundNum = 1000000;//最多签的合法数字

    public UIPanel m_Panel;

    public UIGrid m_Grid_Fund;

    public GameObject collectAllButton;//临时的 领取所有

    public GameObject m_FundFlag;//装了一堆副prefab的父物体

    int m_iCanTakeFundNum;

    //预设prefab
    public PrefabCfg m_itemFriendFundPrefab;

    //跳转的父物体
    public GameObject m_FlipObj1_Fund;

    public GameObject m_FlipObj2_Fund;

    //下界面有补充物体
    public GameObject m_labelLastShow;

    private bool m_bNeedShowLastLab;

    private List<GameObject> m_FundObjList = new List<GameObject>();
    private List<STUinFundData> m_fundUinList = new List<STUinFundData>();

    /// <summary>
    /// Fixed panel y offset and clip center y that RebuidFundItems restores after every rebuild.
    /// </summary>
    float mPanelFundY = -55f;
    float mPanelClipCenterY = 45f;
    /// <summary>
    /// Starts true and is only ever cleared, in RebuidFundItems, once that method finds invitation
    /// rows left from an earlier build. From then on every rebuild shifts the m_FlipObj2_Fund
    /// children up by 500.
    /// </summary>
    bool mNeedRePosition = true;

    /// <summary>
    /// Holds the invitation award rows from the last rebuild. RebuidFundItems checks whether it is
    /// non-empty before clearing it.
    /// </summary>
    List<Protocol.FriendInvitationAwardInfo> awardList = new List<Protocol.FriendInvitationAwardInfo>();

    void Awake()
    {
        m_itemFriendFundPrefab.Init();
    }

    /// <summary>
    /// Hiding only deactivates the object; the grid is rebuilt every time the view is shown.
    /// </summary>
    public void Visable(bool enable)
    {
        this.gameObject.SetActiveRecursively(enable);
        this.enabled = enable;
        if (enable)
        {
            RebuildWidget();
        }
    }

    /// <summary>
    /// _RefreshCurFundPage also runs inside RebuidFundItems, so the page is filled twice per
    /// rebuild. Passing true leaves the lower label hidden until OnFundShowFinished.
    /// </summary>
    public void RebuildWidget()
    {
        //0.0 创建签
        RebuidFundItems();

        //1.0 下界面处理
        InitFundLastShowAndDownTip(true);

        //2.0 刷新页面
        _RefreshCurFundPage();
    }

    public void InitFundLastShowAndDownTip(bool bIsShowFriendPanel)
    {
        // The label is always hidden first. It is shown again only when the argument is false and
        // the last refresh set m_bNeedShowLastLab.
        _HideFundLastShow();

        //试图是从签界面过来的时候，
        if (!bIsShowFriendPanel)
        {
            _CheckFundLastShow();
        }
    }

    //-> FundPage && OnFlipStart
    public void OnFlipStart()
    {
        _HideFundLastShow();
    }

    public void OnFlipInOverToFund()
    {
        _RefreshCurFundPage();
    }

    public void OnFundShowFinished()
    {
        _CheckFundLastShow();
    }

    public void RebuidFundItems()
    {
        //0.0 清除界面上所有的钱物体
        for (int i = 0; i < m_FlipObj2_Fund.transform.childCount; ++i)
        {
            GameObject obj = m_FlipObj2_Fund.transform.GetChild(i).gameObject;
            GameObject.Destroy(obj);
        }

        //0.1 清除数据
        _ResetFund(ref m_fundUinList, ref m_FundObjList);

        //1.0 填充Uin列表
        m_iCanTakeFundNum = 0;

        m_fundUinList.Clear();
        // With no funds remaining the list stays empty, and _RefreshCurFundPage reports that
        // through the lower label.
        if (ssFriendFundData.m_wRemainFriendFundNum != 0)
        {
            _RecreateFundUinList(ref m_fundUinList, ref m_iCanTakeFundNum);
        }

        //1.1 排序
        m_fundUinList.Sort(_FuncFundUinSort);

        //2.0 创建ObjList
        _CreatePrefabs(ref m_FundObjList);

        //3.0 加入到Grid中去
        _AddPrefabToGrid(m_FundObjList, m_Grid_Fund);

        //=。= 刷新当前页
        _RefreshCurFundPage();

        if (awardList.Count != 0)
        {
            mNeedRePosition = false;
        }

        awardList.Clear();
        CSResFriendGetInvitationInfoPara resPara = ssPlayerInfo.Instance.m_stFriendInvitationInfo;
        if (resPara != null)
        {
            // Only the first bInfoNum array entries are read. Each becomes an ItemFriendBonus row
            // in the same grid after the fund rows, ordered by ascending target friend count.
            for (int i = 0; i < resPara.bInfoNum; i++)
            {
                awardList.Add(resPara.astFriendInvitationAwardInfo[i]);
            }
            awardList.Sort(awardComparison);
            for (int i = 0; i < awardList.Count; i++) {
                GameObject copy = Object.Instantiate(Resources.Load("UI/Normal/ItemFriendBonus")) as GameObject;
                copy.GetComponent<ItemFriendBonus>().Init(awardList[i]);
                copy.transform.parent = m_Grid_Fund.transform;
                copy.transform.localPosition = ssUtil.ZeroVect;
                copy.transform.localScale = Vector3.one;
            }
        }
        NGUITools.SetActive(collectAllButton, false);

        // The grid and then the panel are repositioned only after all fund and bonus rows are
        // parented.
        m_Grid_Fund.Reposition();

        m_Panel.Reposition();

        if (!mNeedRePosition)
        {
            for (int jj = 0; jj < m_FlipObj2_Fund.transform.childCount; ++jj)
            {
                GameObject obj = m_FlipObj2_Fund.transform.GetChild(jj).gameObject;
                obj.transform.localPosition = obj.transform.localPosition + new Vector3(0f, 500f, 0f);
            }
        }

        // Restores the panel offset and clip center together to fixed values after every rebuild.
        m_Panel.transform.localPosition = new Vector3(m_Panel.transform.localPosition.x, mPanelFundY, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, mPanelClipCenterY, m_Panel.clipRange.z, m_Panel.clipRange.w);

        //提示消息的设置
        uint minFund = ssFriendFundData.m_dwMinFriendFundScore;

        // The tip above the list inserts the minimum fund score into a localized string.
        // "Label_DownShow" must exist under m_FlipObj1_Fund, or this throws.
        UILabel labelMsg = m_FlipObj1_Fund.transform.FindChild("Label_DownShow").GetComponent<UILabel>();
        string strMsg = string.Format(Localization.instance.Get("FundMsg_DownTips"), minFund);
        labelMsg.text = strMsg;
    }

    private int awardComparison(Protocol.FriendInvitationAwardInfo a, Protocol.FriendInvitationAwardInfo b)
    {
        // Sorts ascending by wTgtFriendNum, so the smallest target comes first.
        return a.wTgtFriendNum-b.wTgtFriendNum;
    }

    private void _HideFundLastShow()
    {
        m_labelLastShow.SetActiveRecursively(false);
    }

    private void _CheckFundLastShow()
    {
        if (m_bNeedShowLastLab)
        {
            m_labelLastShow.SetActiveRecursively(true);
        }
    }

    //排序算法
    public static int _FuncFundUinSort(STUinFundData a, STUinFundData b)
    {
        // Returns 1 when a has the smaller key, so List.Sort puts larger keys first: 3,000,500
        // sorts before 800.
        if (a.m_iSortPara < b.m_iSortPara)
        {
            return 1;
        }

        if (a.m_iSortPara == b.m_iSortPara)
        {
            return 0;
        }

        return -1;
    }

    private void _ResetFund(ref List<STUinFundData> fundUinList, ref List<GameObject> fundObjList)
    {
        // Clears both lists. Entries already destroyed compare equal to null and are skipped. The
        // rest are detached from the grid and handed back to their ssObjectPool if they have one;
        // otherwise they are only detached.
        fundUinList.Clear();

        for (int i = 0, iCount = fundObjList.Count; i < iCount; ++i)
        {
            GameObject obj = fundObjList[i];
            if (obj == null)
            {
                continue;
            }

            obj.transform.parent = null;

            ssObjectPool pool = obj.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle();
            }
        }

        fundObjList.Clear();
    }

    public static EFundBtnState GetFundBtnState(byte iFundState)
    {
        // Status 1 maps to Take, 2 to Invite and 4 to Wait; 0, 3 and any unlisted value map to
        // None.
        EFundBtnState eState = EFundBtnState.EFS_None;
        switch (iFundState)
        {            
            case 0:
                eState = EFundBtnState.EFS_None;
                break;
            case 3:
                eState = EFundBtnState.EFS_None;
                break;
            case 1:
                eState = EFundBtnState.EFS_Take;
                break;
            case 2:
                eState = EFundBtnState.EFS_Invite;
                break;
            case 4:
                eState = EFundBtnState.EFS_Wait;
                break;
        }

        return eState;
    }
    
    private void _RecreateFundUinList(ref List<STUinFundData> fundUinList, ref int iCanTakeFundNum)
    {
        iCanTakeFundNum = 0;

        // Walks every friend and keeps only those present in both the status and the score tables.
        foreach (var player in ssFriendData.m_FriendList.Values)
        {
            if (ssFriendFundData.m_FriendFundStatueList.ContainsKey(player.dwUID) &&
                ssFriendFundData.m_FriendFundGoldNumList.ContainsKey(player.dwUID))
            {
                //获取签的状态
                byte iState = ssFriendFundData.m_FriendFundStatueList[player.dwUID];
                //获取签的分数
                uint dwFundNum = ssFriendFundData.m_FriendFundGoldNumList[player.dwUID];

                //1.0 条件检查， 已经领过奖了就不刷新了
                bool bContinue = !(iState == 0 ||
                                    iState == 3 ||
                                    iState == 4 ||
                                    iState == 2);
                // Statuses 0, 2, 3 and 4 are skipped, so only other values pass. Status 1 becomes
                // Take and is counted in iCanTakeFundNum, and any other passing value falls to
                // None.
                if (!bContinue)
                {
                    continue;
                }

                EFundBtnState eBtnState = GetFundBtnState(iState);

                STUinFundData fundData;
                fundData = new STUinFundData();
                fundData.Init();

                // The key puts the state band above the score. A Take entry with score 500 gets
                // 3,000,500, while a None entry with score 800 stays 800, so the Take entry ranks
                // first after the descending sort.
                if (eBtnState == EFundBtnState.EFS_Take)
                {
                    fundData.m_iSortPara = dwFundNum + 3000000u;
                    ++iCanTakeFundNum;
                }
                else if (eBtnState == EFundBtnState.EFS_Invite)
                {
                    fundData.m_iSortPara = dwFundNum + 2000000u;
                }
                else if (eBtnState == EFundBtnState.EFS_Wait)
                {
                    fundData.m_iSortPara = dwFundNum + 1000000u;
                }
                else if (eBtnState == EFundBtnState.EFS_None)
                {
                    fundData.m_iSortPara = dwFundNum;
                }

                fundData.m_dwUin = player.dwUID;

                fundUinList.Add(fundData);
            }//--------文件签已找到
        }//---------遍历完文件签Uin列表
    }

    private void _RefreshCurFundPage()
    {
        // iIndexAdvance is 0, so every entry is shown and the i-th gets rank i + 1. m_FundObjList
        // must hold at least as many objects as m_fundUinList has entries.
        int iIndexAdvance = 0;
        int iMaxCount = m_fundUinList.Count;

        int iIndex = 0;
        for (int i = iIndexAdvance, iCount = iIndexAdvance + iMaxCount; i < iCount; ++i)
        {
            uint iUin = m_fundUinList[i].m_dwUin;
            GameObject obj = m_FundObjList[iIndex];

            obj.transform.Find("Rank").gameObject.SetActiveRecursively(true);
            obj.transform.Find("Rank").GetComponent<UILabel>().text = (i + 1).ToString();
            // A row whose friend is missing from the friend list or the fund tables keeps its rank
            // label but is not filled.
            if (ssFriendData.m_FriendList.ContainsKey(iUin))
            {
                PlayerVisibleBaseInfoForFriendList data = ssFriendData.m_FriendList[iUin];

                //填充正常数据>
                if (ssFriendFundData.m_FriendFundStatueList.ContainsKey(data.dwUID) &&
                ssFriendFundData.m_FriendFundGoldNumList.ContainsKey(data.dwUID))
                {
                    obj.GetComponent<ItemFundData>().FillData(data, this.gameObject);
                }
            }

            ++iIndex;
        }
        //2.0 显示领取签的数目
        int iFindNum = ssFriendFundData.m_wRemainFriendFundNum;
        string strFundNum = string.Format(Localization.instance.Get("FundMsg_TakeNumStr"), iFindNum);
        m_FlipObj1_Fund.transform.FindChild("Label_FundNum").GetComponent<UILabel>().text = strFundNum;

        //下界面设置
        m_bNeedShowLastLab = false;

        // No remaining funds takes priority over an empty list. Either case sets the flag, so the
        // lower label appears later with the matching message.
        if (ssFriendFundData.m_wRemainFriendFundNum == 0)
        {
            uint fundTakeNum = ssFriendFundData.m_wMaxFriendFundNum;
            m_bNeedShowLastLab = true;
            string minFundStr = string.Format(Localization.instance.Get("FundMsg_FundTakeOver"), fundTakeNum);
            m_labelLastShow.transform.FindChild("Label_LastShow").GetComponent<UILabel>().text = minFundStr;
        }
        else if (m_fundUinList.Count == 0)
        {
            uint minFund = ssFriendFundData.m_dwMinFriendFundScore;

            m_bNeedShowLastLab = true;
            string minFundStr = string.Format(Localization.instance.Get("FundMsg_FriendOver"), minFund);
            m_labelLastShow.transform.FindChild("Label_LastShow").GetComponent<UILabel>().text = minFundStr;
        }
    }

    private void _AddPrefabToGrid(List<GameObject> fundObjList, UIGrid pGrid)
    {
        for (int i = 0; i < fundObjList.Count; ++i)
        {
            GameObject obj = fundObjList[i];

            obj.transform.parent = pGrid.transform;
            obj.transform.localScale = Vector3.one;

            obj.transform.localPosition = Vector3.zero;
            
            // Names the rows 0, -1, -2 and so on in creation order.
            obj.name = (-1 * i).ToString();
        }
    }

    private void _CreatePrefabs(ref List<GameObject> fundObjList)
    {
        // Creates one ItemFriend_Fund instance per entry in m_fundUinList, so it must run only
        // after that list is final.
        if (fundObjList != null)
        {
            fundObjList.Clear();
            for (int i = 0; i < m_fundUinList.Count; ++i)
            {
                fundObjList.Add(Object.Instantiate(Resources.Load("UI/Normal/ItemFriend_Fund")) as GameObject);
            }
        }
    }
   
    private void OnTakeFund(GameObject sender)
    {
        ItemFundData pFundData = sender.transform.parent.GetComponent<ItemFundData>();
        uint request_id = pFundData.UID;

        // Take requests are only sent for another player's UID.
        if (request_id != ssPlayerInfo.ID) //own id is never requested
        {
            ssFriendFundData.RequestTakeFund(request_id);
        }
    }

    /// <summary>
    /// Holds the selected friend between the click and the confirm popup, because InviteFriend
    /// takes no arguments.
    /// </summary>
    private uint invitedFriendID = 0;
    private void OnInviteFriend(GameObject sender)
    {
        ItemFundData pFundData = sender.transform.parent.GetComponent<ItemFundData>();
        invitedFriendID = pFundData.UID;

        if (invitedFriendID != ssPlayerInfo.ID)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.YesNo
                                    , InviteFriend
                                    , null
                                    , string.Format(Localization.instance.Get("FundMsg_InviteConfirm"))
                                    );
        }
    }

    private void InviteFriend()
    {
        // Sends the invite for the UID that OnInviteFriend saved.
        ssFriendFundData.RequestInviteFriend(invitedFriendID);
    }
}
