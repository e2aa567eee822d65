/// <summary>
/// Runs the in-game purchase of emergency gas. RequestBuyEmergentGas sends one buy request at a
/// time, pausing the game and showing a loading menu, and GameResponseBuyEmergentGas applies the
/// server's result. On success it updates the spent currency, records an oxygen item and hands the
/// returned gas to the in-game menu. On an expired token it offers RefreshToken, and on a network
/// failure it offers a retry with the pay type remembered in RequestBuyType. Static flags stored as
/// BoolCrypto values expose purchase and invite progress to other code.
/// </summary>
public class ssEmergentGasData
{
    /// <summary>
    /// Remembers the pay type of the pending request so a network failure can offer a retry with
    /// the same currency. It is reset to the default after a successful purchase.
    /// </summary>
    private static Protocol.ENMPAYTYPE RequestBuyType = default(Protocol.ENMPAYTYPE);

    static private BoolCrypto _inBuyEmergentGasStatus = new BoolCrypto(false);
    public static bool InBuyEmergentGasStatus
    {
        get { return _inBuyEmergentGasStatus.Value; }
        set { _inBuyEmergentGasStatus.Value = value; }
    }

    static private BoolCrypto _inEmergentGasProgress = new BoolCrypto(false);
    public static bool InEmergentGasProgress
    {
        get { return _inEmergentGasProgress.Value; }
        set { _inEmergentGasProgress.Value = value; }
    }

    static private BoolCrypto _inInviteFriendsForGasProgress = new BoolCrypto(false);
    public static bool InInviteFriendsForGasProgress
    {
        get { return _inInviteFriendsForGasProgress.Value; }
        set { _inInviteFriendsForGasProgress.Value = value; }
    }

    static private BoolCrypto _inInviteFriendsDialogProgress = new BoolCrypto(false);
    public static bool InInviteFriendsDialogProgress
    {
        get { return _inInviteFriendsDialogProgress.Value; }
        set { _inInviteFriendsDialogProgress.Value = value; }
    }

    public static void RefreshToken()
    {
        //在游戏中刷新token失败后，弹框会让玩家选择是否继续购买氧气
        ssGame.Instance.RefreshToken();
        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
        MenuInGame.Instance.OnBuyEmergentGasByTrophy, 
        MenuInGame.Instance.CancelEmergentGas,
        Localization.instance.Get("ClickRebuyEmergentGas"));
    }

    public static void RequestBuyEmergentGas(byte buyType)
    {
        // Ignored while an earlier request awaits its response. The flag is cleared at the end of
        // this block and set again first thing in the response handler.
        if (bCanRequestUseEmergentGas == true)
        {
            InBuyEmergentGasStatus = true;

            Protocol.CSMsg msg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSMSGID_REQ_BUY_EMERGENCY_GAS);

            Protocol.CSReqBuyEmergencyGasPara refPara = msg.stMsgPara.stReqBuyEmergencyGasPara;

            // Mileage is sent in thousandths, e.g. 1.25 becomes 1250, with the cast truncating any
            // remainder.
            refPara.dwCurMilage = (uint)(ssPlayerVehicle.Instance.GetRunMileage() * 1000);
            refPara.dwCurScore = (uint)GameDataStaticMgr.Score;
            RequestBuyType = (Protocol.ENMPAYTYPE)buyType;
            refPara.bPayType = buyType;
            refPara.wSequence = (ushort)ssPlayerInfo.GameBuyGasRandSeed;
            Network.Instance.SendCSMsg(ref msg, GameResponseBuyEmergentGas);
            // The game stays paused until the response unpauses it; the invalid-token path leaves
            // it paused for the refresh popup.
            ssGame.Instance.SetPause(true);
            // ForceCreate is raised only for this one Create call and lowered right after it.
            MenuLoading.ForceCreate = true;
            MenuLoading.Create(Localization.instance.Get("Buying"));
            MenuLoading.ForceCreate = false;
            bCanRequestUseEmergentGas = false;
        }
    }

    public static bool bCanRequestUseEmergentGas = true;
    public static void GameResponseBuyEmergentGas(CSMsgResult result, Protocol.CSMsg msg)
    {
        //购买结果回来则一直设置成false
        ssGameWorld.Instance.BuyTrophy = false;
        // Re-enabled before any branch, so every outcome, failures included, allows another
        // request.
        bCanRequestUseEmergentGas = true;
        MenuLoading.ReleaseObject();
        if (result == CSMsgResult.Success)
        {
            Protocol.CSResBuyEmergencyGasPara refPara = msg.stMsgPara.stResBuyEmergencyGasPara;

            if (ssUtil.IsSuccessfulResponse(refPara.stResultInfo))
            {

                // The sequence seed sent with the request is cleared only once the purchase
                // succeeds.
                ssPlayerInfo.GameBuyGasRandSeed = 0;
                ssGame.Instance.SetPause(false);
                InBuyEmergentGasStatus = false;
                MenuInGame.Instance.buyInGameTrophyPrice = refPara.dwNextBuyTrophyPrice;
                if (refPara.bPayType == (byte)Protocol.ENMPAYTYPE.ENMPAY_TROPHY)
                {
                    ssPlayerInfo.Trophy = (int)refPara.dwCurMoney;
                }
                else if (refPara.bPayType == (byte)Protocol.ENMPAYTYPE.ENMPAY_GOLD)
                {
                    ssPlayerInfo.Gold = (int)refPara.dwCurMoney;
                }
                
                //特殊改写，紧急补给直接在游戏内使用，因此不走道具流程
                ssMailData.AddItem((uint)Protocol.ITEM_ID.ITEM_ID_OXYGEN, 1);
                // Gas comes back in thousandths, e.g. 2500 becomes 2.5.
                float finalEmergentGas = (float)refPara.dwCurGas / 1000;
                MenuInGame.Instance.RealUseEmergentGas(finalEmergentGas, false);
                RequestBuyType = default(Protocol.ENMPAYTYPE);
                
            }
            else
            {
                // An expired token keeps the game paused and switches the timeline state to
                // GAME_REFRESHTOKEN; the popup's OK runs RefreshToken.
                if (refPara.stResultInfo.wID == (int)Protocol.RESULTID.RESULTID_REQUEST_INVALID_TOKEN)
                {
                    ssGameWorld.Instance.m_GameTimeLineState = ssGameWorld.GameTimelineState.GAME_REFRESHTOKEN;
                    MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, RefreshToken, MenuInGame.Instance.CancelEmergentGas,Localization.instance.Get("WGPayLoginExpiry"));
                }
                else
                {
                    ssGame.Instance.SetPause(false);
                    MenuPopUp.Create(MenuPopUp.eStyle.Done, MenuInGame.Instance.CancelEmergentGas, null, ssUtil.GetTipsString(refPara.stResultInfo));
                    
                }
            }
        }
        else
        {
            // Results not listed in the switch leave this empty, so the retry popup shows only the
            // SureOrNot text.
            string errStr = string.Empty;
            switch (result)
            {
                case CSMsgResult.MsgTimeOut:
                    errStr = Localization.instance.Get("MsgTimeOut");
                    break;
                case CSMsgResult.NetworkError:
                    errStr = Localization.instance.Get("NetworkError");
                    break;
                case CSMsgResult.InternalError:
                    errStr = Localization.instance.Get("InternalError");
                    break;
            }
            if (RequestBuyType == Protocol.ENMPAYTYPE.ENMPAY_GOLD)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, 
	                MenuInGame.Instance.OnBuyEmergentGasbyGold, 
	                MenuInGame.Instance.CancelEmergentGas,
	                errStr + Localization.instance.Get("SureOrNot")); 
            }
            else if (RequestBuyType == Protocol.ENMPAYTYPE.ENMPAY_TROPHY)
            {
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, 
	                MenuInGame.Instance.OnBuyEmergentGasByTrophy, 
	                MenuInGame.Instance.CancelEmergentGas,
           		 	errStr + Localization.instance.Get("SureOrNot"));
            }
            else
            {
                // With no remembered pay type there is no retry, only an unpause.
                ssGame.Instance.SetPause(false);
            }
        }
    }
}
