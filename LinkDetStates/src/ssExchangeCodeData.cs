using System.Collections.Generic;
using Protocol;

/// <summary>
/// Redeem codes: whether the exchange is open, the special keywords the server accepts as codes
/// (each standing for a key batch), and the exchange request. The award arrives by mail.
/// </summary>
public class ssExchangeCodeData
{
    public static bool IsOpen = false;

    /// <summary>Special keyword (lower case) to its key batch.</summary>
    static Dictionary<string, uint> m_SpecialKeyBatch = new Dictionary<string, uint>();

    public static void RequestCodeConfig()
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQGETCDKEYCFG);
        Network.Instance.SendCSMsg(ref msg, ResponseCodeConfig);
    }

    static void ResponseCodeConfig(CSMsgResult result, CSMsg msg)
    {
        if (result != 0)
        {
            return;
        }
        CSResGetCDKeyCfg res = msg.stMsgPara.stCSResGetCDKeyCfg;
        if (!ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            return;
        }
        IsOpen = res.bIsOpen != 0;
        m_SpecialKeyBatch.Clear();
        for (int i = 0; i < res.bSpecialKeyNum; ++i)
        {
            string key = StringUtility.UTF8BytesToString(ref res.astSpecialKey[i].szKey).ToLower();
            m_SpecialKeyBatch[key] = res.astSpecialKey[i].wBatchID;
        }
        if (MenuComponent<MenuLobby>.HasInstance)
        {
            MenuComponent<MenuLobby>.Refresh();
        }
    }

    /// <summary>True when the text is one of the special keywords; batchId is set to its batch.</summary>
    public static bool GetSpecialKeyBatchNum(string code, ref uint batchId)
    {
        if (string.IsNullOrEmpty(code))
        {
            return false;
        }
        uint batch;
        if (m_SpecialKeyBatch.TryGetValue(code.Trim().ToLower(), out batch))
        {
            batchId = batch;
            return true;
        }
        return false;
    }

    public static void RequestExchangeCode(string code)
    {
        RequestExchangeCode(code, string.Empty);
    }

    /// <summary>
    /// Sends the code; for a special keyword the code is the one generated for its batch and the
    /// keyword goes along.
    /// </summary>
    public static void RequestExchangeCode(string code, string specialKey)
    {
        CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSMSGID_REQEXCHANGECDKEY);
        CSReqExchangeCDkeyPara para = msg.stMsgPara.stCSReqExchangeCDkeyPara;
        StringUtility.StringToUTF8Bytes(code.ToLower(), ref para.szCDKey);
        StringUtility.StringToUTF8Bytes(specialKey, ref para.szSpecialKey);
        Network.Instance.SendCSMsg(ref msg, ResponseExchangeCode);
        MenuLoading.Create(string.Empty);
    }

    static void ResponseExchangeCode(CSMsgResult result, CSMsg msg)
    {
        MenuLoading.ReleaseObject();
        if (result != 0)
        {
            Network.Instance.DefaultErrorHandler(true);
            return;
        }
        CSResExchangeCDkeyPara res = msg.stMsgPara.stCSResExchangeCDkeyPara;
        MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(res.stResultInfo));
        if (ssUtil.IsSuccessfulResponse(res.stResultInfo))
        {
            if (FlexibleMenu<MenuInputCode>.IsShow)
            {
                FlexibleMenu<MenuInputCode>.ReleaseObject();
            }
            ssMailData.RequestGetMail();
        }
    }
}
