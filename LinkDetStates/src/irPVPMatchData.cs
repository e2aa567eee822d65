/*
 * Runs the client side of PVP matchmaking, keeping its state in static fields. ReqMulMatching asks
 * the server to match, and a success stores the request version. Later server notifications are
 * acted on only when their version matches that stored version and the garage is still on the PVP
 * match screen. A ready notification leads to ReqGetMatchRivalInfo; a verified result is stored in
 * MatchingResult, the rivals are shown, and InvokeMulLogin runs two seconds later to connect to
 * the race servers. Timeouts, failures and cancellation send the UI back to the friend menu, a
 * retry, an update prompt or the car select screen.
 */
using System;
using Protocol;
using UnityEngine;

public class irPVPMatchData
{
    /// <summary>
    /// Identifies the current matching request. Ready, timeout and cancel replies whose major and
    /// minor parts differ from it are ignored as stale.
    /// </summary>
    static public DataVersion m_RequestVersion = new DataVersion();

    /// <summary>
    /// Stays null until a verified rival list arrives; InvokeMulLogin and GetPlayerHeadUrl depend
    /// on it.
    /// </summary>
    static public CSResGetMulMatchingResultPara MatchingResult = null;

    /// <summary>
    /// The total number of players, including this one; the request asks for one fewer rival.
    /// </summary>
    static public UInt32 m_PlayerNum = 0;

    public static void ReqMulMatching()
    {
        ssLogger.Log("ReqMulMatching");
        CSMsg pkgCS = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_REQ_MUL_MATCHING);
        CSReqMulMatchingPara pkgCSBody = pkgCS.stMsgPara.stCSReqMulMatchingPara;
        pkgCSBody.dwUID = ssPlayerInfo.ID;
        pkgCSBody.dwVehicleID = ssPlayerInfo.CurVehicleID;
        pkgCSBody.dwRacerID = ssPlayerInfo.CurRacerID;
        // The subtraction is unsigned, so m_PlayerNum must be at least 1 before this call.
        pkgCSBody.dwRivalNum = m_PlayerNum - 1;
        // Only LAN reachability is reported as LAN; every other state, including not reachable, is
        // sent as carrier data.
        if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            pkgCSBody.bClientNetworkType = (byte)(NetworkReachability.ReachableViaLocalAreaNetwork);
        }
        else
        {
            pkgCSBody.bClientNetworkType = (byte)(NetworkReachability.ReachableViaCarrierDataNetwork);
        }
        Network.Instance.SendCSMsg(ref pkgCS, ResMulMatching);
        MenuLoading.Create(string.Empty);
    }

    static void ResMulMatching(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResMulMatching");
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.MsgSuccess)
        {
            // On a transport failure, dismissing the popup calls CancelMatch, which cancels the
            // match menu.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, CancelMatch, null, Localization.instance.Get("NetworkError"));
            return;
        }
        CSResMulMatchingPara pkgCSBody = msg.stMsgPara.stCSResMulMatchingPara;
        if (ssUtil.IsSuccessfulResponse(pkgCSBody.stResultInfo))
        {
            // Stored so that later notifications and requests can be tied to this request.
            m_RequestVersion = pkgCSBody.stReqVersion;
            ssLogger.Log("ResMulMatchingSuc");
        }
        else
        {
            // On a server-side refusal the menu stays open and only offers a retry.
            if (MenuComponent<irMenuPVPMatch>.HasInstance)
            {
                MenuComponent<irMenuPVPMatch>.Instance.EnableRetry();
            }
            ssLogger.Log("ResMulMatchingNoErrorFail");
        }
    }

    static void CancelMatch()
    {
        if (MenuComponent<irMenuPVPMatch>.HasInstance)
        {
            MenuComponent<irMenuPVPMatch>.Instance.OnCancel();
        }
    }

    public static void HandleNtyMulMatchingReady(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("HandleNtyMulMatchingReady");
        CSNtyMulMatchingReadyPara pkgCSBody = msg.stMsgPara.stCSNtyMulMatchingReadyPara;
        // The version check drops notifications from an earlier request, and the UI-state check
        // drops them once the player has left the match screen.
        if (result == CSMsgResult.MsgSuccess
            && m_RequestVersion.dwMajor == pkgCSBody.stReqVersion.dwMajor
            && m_RequestVersion.dwMinor == pkgCSBody.stReqVersion.dwMinor
            && ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_PVP_MATCH_IR)
        {
            ReqGetMatchRivalInfo();
        }
    }

    public static void ReqGetMatchRivalInfo()
    {
        ssLogger.Log("ReqGetMatchRivalInfo");
        CSMsg pkgCS = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_REQ_MUL_MATCHING_RESULT);
        CSReqGetMulMatchingResultPara pkgCSBody = pkgCS.stMsgPara.stCSReqGetMulMatchingResultPara;
        // Echoes the stored request version so the server returns the result for this match.
        pkgCSBody.stReqVersion.dwMajor = m_RequestVersion.dwMajor;
        pkgCSBody.stReqVersion.dwMinor = m_RequestVersion.dwMinor;
        Network.Instance.SendCSMsg(ref pkgCS, ResGetMatchRivalInfo);
        MenuLoading.Create(string.Empty);
    }

    /// <summary>
    /// Rejects the result if any of the first dwRivalNum rivals has UID 0. A rival count of 0
    /// passes.
    /// </summary>
    static bool VerifyMatchResult(CSResGetMulMatchingResultPara para)
    {
        for (int i = 0; i < para.dwRivalNum; ++i)
        {
            STPVPPlayerGameData pBaseData = para.astSTPVPPlayerGameData[i];
            if (pBaseData.dwPlayerUID == 0)
            {
                return false;
            }
        }
        return true;
    }

    static void ResGetMatchRivalInfo(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("ResGetMatchRivalInfo");
        MenuLoading.ReleaseObject();
        if (result != CSMsgResult.MsgSuccess)
        {
            // Every failure path shows the same popup, whose callback moves to the friend menu,
            // and stops the match timeout.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, HandleGetMatchRivalInfoFail, null, Localization.instance.Get("irGetMatchRivalInfoFail"));
            if (MenuComponent<irMenuPVPMatch>.HasInstance)
            {
                MenuComponent<irMenuPVPMatch>.Instance.CancelMatchTimeOut();
            }
            ssLogger.Log("ResGetMatchRivalInfoErrorFail");
            return;
        }
        CSResGetMulMatchingResultPara pkgCSBody = msg.stMsgPara.stCSResGetMulMatchingResultPara;
        if (ssUtil.IsSuccessfulResponse(pkgCSBody.stResultInfo))
        {
            if (VerifyMatchResult(pkgCSBody))
            {
                // MatchingResult is stored before the menu refresh, which reads the rivals from
                // it.
                MatchingResult = pkgCSBody;
                MenuComponent<irMenuPVPMatch>.Instance.RefreshRivalInfo();
                MenuComponent<irMenuPVPMatch>.Instance.ShowVSEffect();
                // Names InvokeMulLogin as a string, so the string has to stay in step with the
                // method name. The two-second delay leaves time for the VS effect.
                CoroutineManager.Invoke(typeof(irPVPMatchData), "InvokeMulLogin", 2.0f);
                ssLogger.Log("ResGetMatchRivalInfoSuc");
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, HandleGetMatchRivalInfoFail, null, Localization.instance.Get("irGetMatchRivalInfoFail"));
                if (MenuComponent<irMenuPVPMatch>.HasInstance)
                {
                    MenuComponent<irMenuPVPMatch>.Instance.CancelMatchTimeOut();
                }
                ssLogger.Log("ResGetMatchRivalInfoNoErrorFail");
            }
        }
        else
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, HandleGetMatchRivalInfoFail, null, Localization.instance.Get("irGetMatchRivalInfoFail"));
            if (MenuComponent<irMenuPVPMatch>.HasInstance)
            {
                MenuComponent<irMenuPVPMatch>.Instance.CancelMatchTimeOut();
            }
            ssLogger.Log("ResGetMatchRivalInfoNoErrorFail");
        }
    }

    static void HandleGetMatchRivalInfoFail()
    {
        if (ViewGarage.Instance)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_FRIEND_IR);
        }
    }

    public static void InvokeMulLogin()
    {
        // Does nothing if no verified match result has been stored.
        if (MatchingResult == null)
        {
            return;
        }
        // The network manager is reset and the race notifications are registered before the new
        // connection is opened. If InitServerConnection fails, only a warning is logged and no
        // login is sent.
        irNetworkManager.Instance.Reset();
        ssGame.Instance.RegisterItemRaceNotifies();
        bool beginSuccess = irNetworkManager.Instance.InitServerConnection();
        if (!beginSuccess)
        {
            ssLogger.LogWarning("InitServerConnection Failed");
            return;
        }
        // Encryption is turned off on both UDP and TCP before the login request.
        irNetworkManager.Instance.EnableCryptUDP(false, 0, 0, string.Empty);
        irNetworkManager.Instance.EnableCryptTCP(false, 0, 0, string.Empty);
        irItemRaceInfo.RequestMulLogin();
    }

    public static void HandleNtyMulMatchingTimeout(CSMsgResult result, CSMsg msg)
    {
        ssLogger.Log("HandleNtyMulMatchingTimeout");

        // The failure event is reported for every timeout notification, before the stale-version
        // and UI checks.
        TransScr.ReportEvent("pvp_match_fail", true);

        CSNtyMulMatchingTimeoutPara pkg = msg.stMsgPara.stCSNtyMulMatchingTimeoutPara;
        if (result == CSMsgResult.MsgSuccess
            && m_RequestVersion.dwMajor == pkg.stReqVersion.dwMajor
            && m_RequestVersion.dwMinor == pkg.stReqVersion.dwMinor
            && ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_PVP_MATCH_IR)
        {
            // When the flag is 1, the popup's Yes calls UpdateGameVersion on the game object. The
            // button keys are overridden for this popup only and reset to null straight after, so
            // later popups use the default labels.
            if (pkg.bIsNewVersion == 1)
            {
                MenuPopUp.OverrideBtnKey("irPVPMatchVersionLowOK", "irPVPMatchVersionLowCancel");
                MenuPopUp.Create(MenuPopUp.eStyle.YesNo, ssGame.Instance.gameObject, "UpdateGameVersion", null, string.Format(Localization.instance.Get("irPVPMatchVersionLow"), LoginInfo.Instance.m_LatestVer));
                MenuPopUp.OverrideBtnKey(null, null);
            }
            else
            {
                if (MenuComponent<irMenuPVPMatch>.HasInstance)
                {
                    MenuComponent<irMenuPVPMatch>.Instance.EnableRetry();
                }
            }
        }
    }

    public static void ReqCancelMulMatching()
    {
        CSMsg pkgCS = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_REQ_MUL_CANCLE_MATCHING);
        var pkgCSBody = pkgCS.stMsgPara.stCSReqMulCancleMatchingPara;
        pkgCSBody.stReqVersion.dwMajor = m_RequestVersion.dwMajor;
        pkgCSBody.stReqVersion.dwMinor = m_RequestVersion.dwMinor;
        Network.Instance.SendCSMsg(ref pkgCS, ResCancelMulMatching);
        // The overlay shows a localized cancel message, and the response releases it.
        MenuLoading.Create(Localization.instance.Get("irCancelPVPMatch"));
    }

    static void ResCancelMulMatching(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        // A transport failure or a server refusal still leaves the match screen.
        if (result != CSMsgResult.MsgSuccess)
        {
            HandleCancelMulMatching();
            return;
        }
        CSResMulCancleMatchingPara pkgCSBody = msg.stMsgPara.stCSResMulCancleMatchingPara;
        if (ssUtil.IsSuccessfulResponse(pkgCSBody.stResultInfo))
        {
            // A successful reply for a different request version is ignored, and the screen stays
            // as it is.
            if (m_RequestVersion.dwMajor == pkgCSBody.stReqVersion.dwMajor
                && m_RequestVersion.dwMinor == pkgCSBody.stReqVersion.dwMinor)
            {
                HandleCancelMulMatching();
            }
        }
        else
        {
            HandleCancelMulMatching();
        }
    }

    static void HandleCancelMulMatching()
    {
        if (MenuComponent<irMenuPVPMatch>.HasInstance)
        {
            MenuComponent<irMenuPVPMatch>.Instance.CancelMatchTimeOut();
        }
        // Called unconditionally, so the garage view is expected to exist here.
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
    }
    /// <summary>
    /// Scans the rivals in the stored match result and returns the decoded portrait URL of the last
    /// entry with that UID and a non-null URL, or null when there is none.
    /// </summary>
    public static string GetPlayerHeadUrl(UInt32 UID)
    {
        string _url = null;
        if (MatchingResult != null)
        {
            for (UInt32 i = 0; i < MatchingResult.dwRivalNum; i++)
            {
                STPVPPlayerGameData _data = MatchingResult.astSTPVPPlayerGameData[i];
                if (_data != null && _data.dwPlayerUID == UID && _data.szPlayerPotraitURL != null)
                {
                    _url = StringUtility.UTF8BytesToString(ref _data.szPlayerPotraitURL);
                }
            }
        }
        return _url;
    }
}
