/*
 * Shows the detail panel for the round currently selected in the static dwStationCfg state, and
 * lets the player start that round or sweep it. RebuildWidget fills the star rating, the sweep
 * controls, the fuel and challenge counts, one icon per NPC car and one icon per award group.
 * Clicking sweep first checks the drift VIP level and then Check_Ticket_Chall_Fuel, which looks at
 * sweep tickets, then remaining challenges, then fuel, and opens a purchase prompt for the first
 * one that falls short. A sweep request is sent, or the lineup state entered, only when every
 * check passes. Car and award icons both come from the m_CarIcon prefab, and each icon's name
 * holds the NPC index or item ID that OnClickItem and OnClickAward parse back.
 */
using UnityEngine;
using System;
using Protocol;
using SSRes;

using Object = UnityEngine.Object;
/***
 * 
 * 关卡详细信息界面
 * 
 * ***/

/// <summary>
/// 漂移关卡详情菜单
/// </summary>
public class MenuLvDetail : MenuComponent<MenuLvDetail>
{
    #region 挂点
    /*最上面车子的模型*/
    public GameObject m_CarIcon;
    /*车子的显示列表*/
    public GameObject m_CarsRoot;
    /*关卡奖励物*/
    public GameObject m_AwardRoot;

    /*评级星星*/
    public GameObject[] m_Stars;
    /*标题名称*/
    public UILabel m_Title;
    public UILabel m_Desc;
    /*燃料*/
    public UILabel m_Gas;
    /*挑战次数*/
    public UILabel m_FightNum;

    /*评5星后出现的 扫荡 控件*/
    public GameObject m_SweepRoot;

    /*Pass数*/
    public UILabel m_RaidPass;
    public UILabel m_RaidName;

    /// <summary>
    /// 模型宽度
    /// </summary>
    public UInt32 m_itemWidth = 130;

    //扫荡倍数
    public GameObject m_SweepMulti;
    public UILabel m_SweepMultiLabel;//最大次数选择器

    //扫荡提示文本
    public UILabel m_SaoDangTip;
    public UILabel m_SaodangTipContent;
    #endregion

    #region UNITY回调
    private void Awake()
    {
    }

    #endregion

    #region 扫荡次数相关

    /// <summary>
    /// 根据剩余挑战次数和vip等级，获取扫荡次数
    /// </summary>
    private int GetSweepMultiCount()
    {
        // The remaining challenge count is raised to at least 1 and then capped by the VIP
        // multi-sweep limit. With 7 challenges left and a cap of 5 the result is 5. With 0 left
        // and a cap of 10 it is 1, so the challenge check in Check_Ticket_Chall_Fuel fails and
        // offers a purchase.
        int vipSweepTimes = dwStationCfg.GetSweepMultiCount();
        return Mathf.Min(Mathf.Max(1, (int)dwStationCfg.GetInfoChallNum()), vipSweepTimes);
    }

    /// <summary>
    /// 刷新最大次数选择器标签
    /// </summary>
    public void RefreshSweepMultiLabel()
    {
        int vipSweepTimes = GetSweepMultiCount();
        if (m_SweepMultiLabel != null)
        {
            // The label shows the clamped count from GetSweepMultiCount, not the raw VIP cap, so
            // it matches the number OnRaidMulti will request.
            m_SweepMultiLabel.text = string.Format(Localization.instance.Get("dwSweepMulti"), vipSweepTimes);
        }
    }
    #endregion

    #region 点击事件处理
    /// <summary>
    /// 点击倍数扫荡
    /// </summary>
    private void OnRaidMulti()
    {
        // The VIP gate comes before any resource check; when the level is too low the player sees
        // only this popup, with the required level in it.
        int vipsweepMulti = dwStationCfg.GetSweepVipLevel(true);
        //VIP等级不足则不能扫荡
        if (ssVipData.m_DriftNobleVipLevel < vipsweepMulti)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, string.Format(Localization.instance.Get("dwMultiSweepVip"), vipsweepMulti));
            return;
        }

        // Uses the same count the label shows, so both the resource checks and the request cover
        // exactly that many sweeps.
        int times = GetSweepMultiCount();

        if (Check_Ticket_Chall_Fuel(times, true))
        {
            // The count is sent as a byte, so it relies on the VIP cap from GetSweepMultiCount
            // staying within byte range.
            dwDriftSweepData.ReqDriftSweep(dwStationCfg.m_RoundType, dwStationCfg.GetSubType(), dwStationCfg.GetRoundID(), (byte)times);
        }
    }

    /// <summary>
    /// 点击单次扫荡
    /// </summary>
    private void OnRaid1()
    {
        // A single sweep has its own VIP threshold, read from GetSweepVipLevel(false).
        int vipSweepSingleCondition = dwStationCfg.GetSweepVipLevel(false);
        //VIP等级不足则不能扫荡
        if ((UInt32)ssVipData.m_DriftNobleVipLevel < vipSweepSingleCondition)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, string.Format(Localization.instance.Get("dwSingleSweepVip"), vipSweepSingleCondition));
            return;
        }

        if (Check_Ticket_Chall_Fuel(1, true))
        {
            dwDriftSweepData.ReqDriftSweep(dwStationCfg.m_RoundType, dwStationCfg.GetSubType(), dwStationCfg.GetRoundID(), 1);
        }
    }

    //检查扫荡券，挑战次数和燃料是否足够。
    //返回false说明至少有一项条件不足，不能继续扫荡
    private bool Check_Ticket_Chall_Fuel(int times, bool bIsSweep)
    {
        // Tickets are checked only for sweeps; OnStart passes false, so entering a round normally
        // skips this check. Only the first shortage found in the order tickets, challenges, fuel
        // produces a prompt.
        if (bIsSweep && ssPlayerInfo.dwDriftSweepTicket < times)
        {
            ssItemData.dwCreateBuyTip(new MenuPopUp.DelegateOKCancelCallBack(dwDriftSweepData.ReqBuyDriftSweepTicket), (int)dwDriftSweepData.dwSweepTicketPrice, "dwBuyNameSweepTicket", (int)dwDriftSweepData.dwSweepTicketAddNum, -1, true);
            return false;
        }
        if (dwStationCfg.GetInfoChallNum() < times)
        {
            // The number of challenge purchases still allowed is the maximum minus the number
            // already bought; it is passed to the buy prompt as its limit.
            int nCanBuyNum = dwStationCfg.GetMaxChallBuyNum() - dwStationCfg.GetChallBuyNum();
            ssItemData.dwCreateBuyTip(new MenuPopUp.DelegateOKCancelCallBack(BuyChall), dwStationCfg.GetChallBuyNeedRedDiamond(), "dwBuyNameChall", dwStationCfg.GetChallNumPerBuy(), nCanBuyNum, true);
            return false;
        }
        // Fuel needed scales with the sweep count; for example, 6 fuel per run times 5 sweeps
        // means 30 must not exceed the player's physical points.
        if (dwStationCfg.GetNeedFuel() * times > ssPlayerInfo.dwPhysicalPoint)
        {
            ssItemData.TryBuyFuel(true);
            return false;
        }

        return true;
    }

    /// <summary>
    /// 进入关卡
    /// </summary>
    private void OnStart()
    {
        // Because of the && operator, CheckItemFull runs only after the challenge and fuel checks
        // pass.
        if (Check_Ticket_Chall_Fuel(1, false) && dwStationCfg.CheckItemFull())
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_LINEUP);
        }
    }

    /// <summary>
    /// 购买挑战次数
    /// </summary>
    private void BuyChall()
    {
        int nDimNum = 0; //购买消耗的泰坦币
        int nRedNum = 0; //购买消耗的泰坦宝石
        // dwNumRedTrophyAndTrophy splits the price between two currencies through its out
        // parameters. The purchase is requested with that split unless the result is AllShort.
        ssItemData.RedTrophyPay redTrophyEnough = ssItemData.dwNumRedTrophyAndTrophy(dwStationCfg.GetChallBuyNeedRedDiamond(), out nRedNum, out nDimNum);
        if (redTrophyEnough != ssItemData.RedTrophyPay.AllShort)
        {
            dwStationCfg.ReqBuyDriftChallNum(dwStationCfg.m_RoundType, dwStationCfg.GetSubType(), dwStationCfg.GetRoundID(), (UInt32)nRedNum, (UInt32)nDimNum);
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("irTrophyLess"));
        }
    }
    #endregion

    #region 界面刷新

    public override void RebuildWidget()
    {
        RefreshSweepMultiLabel();
        //评级更新
        for (int i = 0; i < 3; ++i)
        {
            if (i < dwStationCfg.GetRateRecord())
            {
                m_Stars[i].SetActiveRecursively(true);
            }
            else
            {
                m_Stars[i].SetActiveRecursively(false);
            }
        }

        //扫荡名称更改为扫荡券符号
        if (m_RaidName)
            m_RaidName.text = Localization.instance.Get("dwRaidName");
        //扫荡次数更新
        if (m_RaidPass != null)
        {
		    // The ticket count shown is capped at 999.
		    m_RaidPass.text = Mathf.Min(999, ssPlayerInfo.dwDriftSweepTicket).ToString();
        }
        Protocol.RoundCfg roundcfg = dwStationCfg.GetRoundCfg();
        //无扫荡时 显示提示 
        if(m_SaoDangTip != null && m_SaodangTipContent != null)
        {
			m_SaoDangTip.text = Localization.instance.Get("dwSaoDangTip");
			// The tip text key is built by appending the round's NPC count to a fixed prefix.
			m_SaodangTipContent.text = Localization.instance.Get("dwSaoDangDescribeByNPCNum" + roundcfg.bNPCNum);
        
            // The sweep root appears only at a 3-star record, and the multi-sweep button only for
            // chapter rounds. Below 3 stars, the tip shows only for chapter rounds. These toggles
            // sit inside the tip-label null check, so the sweep root keeps its previous state when
            // either tip label is unassigned.
            if (dwStationCfg.GetRateRecord() >= 3)
            {
                m_SweepRoot.SetActiveRecursively(true);
                if (m_SweepMulti != null)
                {
                    if (dwStationCfg.m_RoundType == ENMDRIFTROUNDTYPE.ENM_ROUNDTYPE_CHAP)
                    {
                        ssUtil.SetObjActive(m_SweepMulti, true);
                    }
                    else
                    {
                        ssUtil.SetObjActive(m_SweepMulti, false);
                    }
                }
                ssUtil.SetObjActive(m_SaoDangTip.gameObject, false);
                ssUtil.SetObjActive(m_SaodangTipContent.gameObject, false);
            }
            else
            {
                m_SweepRoot.SetActiveRecursively(false);
                if (dwStationCfg.m_RoundType == ENMDRIFTROUNDTYPE.ENM_ROUNDTYPE_CHAP)
                {
                    ssUtil.SetObjActive(m_SaoDangTip.gameObject, true);
                    ssUtil.SetObjActive(m_SaodangTipContent.gameObject, true);
                }
                else
                {
                    ssUtil.SetObjActive(m_SaoDangTip.gameObject, false);
                    ssUtil.SetObjActive(m_SaodangTipContent.gameObject, false);
                }
            }         
        }
        m_Title.text = dwStationCfg.GetTitle();
        m_Desc.text = dwStationCfg.GetDesc();

        m_Gas.text = dwStationCfg.GetNeedFuel().ToString();
        // A configured challenge count above 250 is shown as unlimited; otherwise the label reads
        // remaining/total, for example "3/5".
        if (dwStationCfg.GetCfgChallNum() > 250)
        {
            m_FightNum.text = Localization.instance.Get("Unlimited");
        }
        else
        {
            m_FightNum.text = dwStationCfg.GetInfoChallNum().ToString() + "/" + dwStationCfg.GetCfgChallNum().ToString();
        }
        //显示车子列表
        while (m_CarsRoot.transform.childCount > 0)
        {
            Transform t = m_CarsRoot.transform.GetChild(0);
            t.parent = null;
            GameObject.DestroyImmediate(t.gameObject);
        }
        
        for (int i = 0; i < roundcfg.bNPCNum; ++i)
        {
            // The instance name is the NPC index that OnClickItem parses. The buttons target this
            // panel and keep the function name set on the prefab.
            GameObject inst = Object.Instantiate(m_CarIcon) as GameObject;
            inst.name = i.ToString();
            inst.transform.parent = m_CarsRoot.transform;
            inst.transform.localScale = Vector3.one;
            inst.transform.localPosition = new Vector3(i * m_itemWidth, 0, 0);
            var but = inst.GetComponentsInChildren<UIButtonMessage>();
            foreach (var item in but)
            {
                item.target = gameObject;
            }
            inst.GetComponent<dwItem>().InitItem(roundcfg.astNPCCfg[i].dwID, THINGTYPE.THINGTYPE_DRIFT_CAR, 0, 0, false, roundcfg.astNPCCfg[i].bRate);
        }

        while (m_AwardRoot.transform.childCount > 0)
        {
            Transform t = m_AwardRoot.transform.GetChild(0);
            t.parent = null;
            GameObject.DestroyImmediate(t.gameObject);
        }
        Protocol.DRoundAwards roundAwards = dwStationCfg.GetRoundAwards();
        for (int i = 0; i < roundAwards.bGroupNum; ++i)
        {
            // Only the first item of each award group gets an icon.
            uint nItemID = roundAwards.astDAwardGroup[i].astAwardItem[0].dwItemID;
            byte nItemType = roundAwards.astDAwardGroup[i].astAwardItem[0].bType;
			// An item missing from the thing data is skipped with a warning. Position still uses
			// i, so the skipped slot leaves a gap in the row.
			if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(nItemID))
			{
				GameObject inst = Object.Instantiate(m_CarIcon) as GameObject;
				inst.name = nItemID.ToString();
				inst.transform.parent = m_AwardRoot.transform;
				inst.transform.localScale = Vector3.one;
				inst.transform.localPosition = new Vector3(i * m_itemWidth, 0, 0);
				var but = inst.GetComponentsInChildren<UIButtonMessage>();
				foreach (var item in but)
				{
					// Award icons reuse the car prefab, so the button is pointed at OnClickAward,
					// and the name carries the item ID instead of an index.
					item.functionName = "OnClickAward";
					item.target = gameObject;
				}
				inst.GetComponent<dwItem>().InitItem(nItemID, (THINGTYPE)ssPlayerProfile.Instance.m_ThingData[nItemID].chType);
			}
			else
			{
				ssLogger.LogWarning("can not find thing " + nItemID);
			}
        }
    }
    #endregion
    #region 车子tips
    /// <summary>
    /// 点击车子 显示车子tips
    /// </summary>
    /// <param name="sender"></param>
    private void OnClickItem(GameObject sender)
    {
        // A new tips popup is created on every click, parented to this panel at z = -40. It is
        // created even when the lookup below fails.
        GameObject inst = Object.Instantiate(Resources.Load("UI/DriftWorld/dwCarTips")) as GameObject;
        inst.transform.parent = this.transform;
        inst.transform.localScale = Vector3.one;
        inst.transform.localPosition = new Vector3(0, 0, -40);
        // The sender's name is the NPC index assigned in RebuildWidget; it is checked against
        // bNPCNum before the array is read.
        uint seq = UInt32.Parse(sender.name);
        Protocol.RoundCfg roundcfg = dwStationCfg.GetRoundCfg();
        if (roundcfg != null && seq < roundcfg.bNPCNum)
        {
            var card = roundcfg.astNPCCfg[seq];
            if (card != null)
            {
                inst.GetComponent<dwCarTips>().Init(card.dwID, THINGTYPE.THINGTYPE_DRIFT_CAR, card.bLevel, card.bRate);
            }
        }
    }

    /// <summary>
    /// 点击奖励车子
    /// </summary>
    /// <param name="sender"></param>
    private void OnClickAward(GameObject sender)
    {
        GameObject inst = Object.Instantiate(Resources.Load("UI/DriftWorld/dwCarTips")) as GameObject;
        inst.transform.parent = this.transform;
        inst.transform.localScale = Vector3.one;
        inst.transform.localPosition = new Vector3(0, 0, -40);
        // The sender's name is the item ID assigned in RebuildWidget, so the type is looked up
        // again in the thing data.
        uint thingID = UInt32.Parse(sender.name);
        if (ssPlayerProfile.Instance.m_ThingData.ContainsKey(thingID))
        {
            sbyte thingType = ssPlayerProfile.Instance.m_ThingData[thingID].chType;
            inst.GetComponent<dwCarTips>().Init(thingID, (SSRes.THINGTYPE)thingType);
        }
    }
    #endregion

    public void OnBack()
    {
        // Chapter rounds return to level selection; every other round type returns to the copy
        // difficulty state.
        if (dwStationCfg.m_RoundType == Protocol.ENMDRIFTROUNDTYPE.ENM_ROUNDTYPE_CHAP)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_LV_SELECT);
        }
        else
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_COPY_DIFFCULT);
        }
    }
}
