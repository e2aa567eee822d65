/*
 * Sends drift sweep requests and sweep ticket purchases to the server, then applies the replies to
 * the player's state and UI. Each request builds a CSMsg, registers a response callback with
 * Network.Instance.SendCSMsg, and shows a loading screen. Each response removes the loading screen
 * first, before checking anything else. A transport failure goes to the network's default handler.
 * A server-side failure goes to ErrorHandler, which can offer to re-request the drift world
 * config. The static ticket price is read when a purchase is requested.
 */
using UnityEngine;
using Protocol;

public class dwDriftSweepData
{
    /// <summary>
    /// 扫荡券价格
    /// </summary>
    public static uint dwSweepTicketPrice = 0;
    /// <summary>
    /// 购买扫荡券增加数量
    /// </summary>
    public static uint dwSweepTicketAddNum = 0;
    /// <summary>
    /// 请求扫荡
    /// </summary>
    public static void ReqDriftSweep(ENMDRIFTROUNDTYPE roundType, byte roundSubType, ushort stationID, byte sweepCount)
    {
		// Nothing is sent, and nothing is shown, unless CheckItemFull passes and the drift world
		// config has been loaded.
		if (dwStationCfg.CheckItemFull() && dwStationCfg.m_DWCfg != null)
		{
			ssLogger.Log("ReqDriftSweep");
			CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_CS_REQ_DRIFT_SWEEP);
			CSReqDriftSweep reqSweep = csMsg.stMsgPara.stCSReqDriftSweep;
			// The client's config version goes with the request; a server reply of
			// CEC_DRIFT_CFG_LOST is handled in ErrorHandler.
			reqSweep.dwCfgVersion = dwStationCfg.m_DWCfg.dwVersion;
			reqSweep.bRoundType = (byte)roundType;
			reqSweep.bRoundSubType = roundSubType;
			reqSweep.bSweepCount = sweepCount;
			reqSweep.wRoundID = stationID;
			// The loading screen is created after sending and is released at the start of
			// ResDriftSweep.
			Network.Instance.SendCSMsg(ref csMsg, new CSMsgDelegate(ResDriftSweep));
			// Loading界面
			MenuLoading.Create(string.Empty);
		}
    }

    /// <summary>
    /// 响应请求扫荡
    /// </summary>
    public static void ResDriftSweep(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResDriftSweep");
        // Released before the result checks, so the loading screen closes on every outcome.
        MenuLoading.ReleaseObject();
        if (CSMsgResult.Result_Success == result)
        {
            CSResDriftSweep resSweep = msg.stMsgPara.stCSResDriftSweep;
            if (ssUtil.IsSuccessfulResponse(resSweep.stResultInfo))
            {
				// The server's physical point value is applied only when NeedUpdatePhysicalPoint
				// agrees; otherwise the player sees the upper-limit notice and the local value
				// stays.
				if (dwPhysicalPointDate.NeedUpdatePhysicalPoint(ssPlayerInfo.dwPhysicalPoint, (int)resSweep.dwCurPhysicalPoint))
                {
                    ssPlayerInfo.dwPhysicalPoint = (int)resSweep.dwCurPhysicalPoint;
                }
				else
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("dwPhysicalPointUpLimit"));
				}

                // 更新扫荡券
                ssPlayerInfo.dwDriftSweepTicket = (int)resSweep.dwCurSweepTicket;
                // 挑战赛信息赋值
                dwStationCfg.SetInfoChallNum(resSweep.dwCurChallNum);
                // 通关奖励
                for (int i = 0; i < resSweep.bSweepCount; i++)
                {
                    ssMailData.AddAwardsToMe(resSweep.astSweepAwards[i].bAwardNum, resSweep.astSweepAwards[i].astAwards);
                }
                // 加成奖励
                ssMailData.AddAwardsToMe(resSweep.bExtraNum, resSweep.astExtraAwards);
                // 银币
                ssPlayerInfo.dwSilverCoin = (int)resSweep.dwCurSilver;
                // 经验
                ssPlayerInfo.dwExp += (resSweep.dwDriftExpPerRound * resSweep.bSweepCount);
                // 显示扫荡界面
                ViewGarage.Instance.SetUIState(ViewGarage.UIState.DRIFTWORLD_SWEEP);
				// The sweep menu is filled only if it already exists after the UI state change.
				if (MenuComponent<dwMenuDriftSweep>.HasInstance)
				{
					MenuComponent<dwMenuDriftSweep>.Instance.FillData(resSweep);
				}
                MenuComponent<MenuLvDetail>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
            }
            else
            {
                ErrorHandler(resSweep.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    /// <summary>
    /// 请求购买扫荡券
    /// </summary>
    public static void ReqBuyDriftSweepTicket()
    {
        int needMoney = (int)dwSweepTicketPrice;
        int redMoneyNum = 0;
        int trophyNum = 0;
        // Splits the ticket price between red trophies and trophies through the out values;
        // AllShort means the player cannot cover it.
        ssItemData.RedTrophyPay way = ssItemData.dwNumRedTrophyAndTrophy(needMoney, out redMoneyNum, out trophyNum);
        if (way != ssItemData.RedTrophyPay.AllShort)
        {
            ssLogger.Log("ReqBuyDriftSweepTicket");
            CSMsg csMsg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.MSG_CS_REQ_BUY_DRIFT_SWEEP_TICKET);
            CSReqBuyDriftSweepTicket reqBuy = csMsg.stMsgPara.stCSReqBuyDriftSweepTicket;
            // The request carries the computed split so the server charges both currencies.
            reqBuy.dwNeedTrophy = (uint)trophyNum;
            reqBuy.dwNeedRedTrophy = (uint)redMoneyNum;
            Network.Instance.SendCSMsg(ref csMsg, new CSMsgDelegate(ResBuyDriftSweepTicket));
            // Loading界面
            MenuLoading.Create(string.Empty);
        }
        else
        {
            // No request is sent when funds are short; only the notice is shown.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Localization.instance.Get("irTrophyLess"));
        }
    }

    public static void ResBuyDriftSweepTicket(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResBuyDriftSweepTicket");
        // Released before any checks, so the loading screen closes on every outcome.
        MenuLoading.ReleaseObject();
        if (CSMsgResult.Result_Success == result)
        {
            CSResBuyDriftSweepTicket resBuy = msg.stMsgPara.stCSResBuyDriftSweepTicket;
            if (ssUtil.IsSuccessfulResponse(resBuy.stResultInfo))
            {
                // The ticket count is replaced with the server's value, and the money totals come
                // from the server's usage info.
                ssPlayerInfo.dwDriftSweepTicket = (int)resBuy.dwCurSweepTicket;
                ssPlayerInfo.Instance.UpdateMoneyInfo(resBuy.stMoneyUseInfoArray);
                MenuComponent<MenuLvDetail>.Refresh();
                MenuComponent<dwMenuTopNav>.Refresh();
            }
            else
            {
                ErrorHandler(resBuy.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
    }

    private static void ErrorHandler(PromptInfo errorInfo)
    {
        // A null result info shows nothing.
        if (null != errorInfo)
        {
            string tipString = ssUtil.GetTipsString(errorInfo);
            ENMCLIENTERRORCODE error = (ENMCLIENTERRORCODE)errorInfo.wID;
            switch (error)
            {
                case ENMCLIENTERRORCODE.CEC_DRIFT_CFG_LOST:
                    // A lost config offers an OK/Cancel popup whose confirm action is
                    // ReqDriftWorldCfg, to fetch the config again.
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, dwStationCfg.ReqDriftWorldCfg, null, Localization.instance.Get("ReqDriftWorldCfgFail"));
                    break;

                default:
                    // Any other error shows the server-provided tip text.
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, tipString);
                    break;
            }
        }
    }

	private static void BackToHome()
	{
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
	}
}
