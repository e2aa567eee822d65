/*
 * Lets the user report a player. ShowPanel resets the form for a target ID, DoRequestReport checks
 * that a reason is ticked and sends the report request, and ResponseReport shows the outcome.
 * Awake fills the three reason labels with localized text.
 */
using UnityEngine;
using Protocol;

public class ReportPanel : MonoBehaviour
{
    private uint m_TargetId = 0;
    public UISimpleRudeCheckboxGroup m_CheckBoxGrp;
    public UILabel m_Reason1;
    public UILabel m_Reason2;
    public UILabel m_Reason3;
    public UIInput m_InputArea;

    void Awake()
    {
        if (m_Reason1 != null)
        {
            m_Reason1.text = Localization.instance.Get("Chat_Report_Reason_1");
        }
        if (m_Reason2 != null)
        {
            m_Reason2.text = Localization.instance.Get("Chat_Report_Reason_2");
        }
        if (m_Reason3 != null)
        {
            m_Reason3.text = Localization.instance.Get("Chat_Report_Reason_3");
        }
        m_TargetId = 0;
    }

    public void ShowPanel(uint targetId)
    {
        m_InputArea.text = string.Empty;
        m_CheckBoxGrp.SetAllUnSelected();
        // The ID is kept until the next ShowPanel and sent with every request made before then.
        m_TargetId = targetId;
        this.gameObject.SetActive(true);
    }

    public bool CanSend()
    {
        if (!m_CheckBoxGrp.HasValue())
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(@"Chat_Report_Err_No_Reason"));
            return false;
        }
        return true;
    }

    public void DoRequestReport()
    {
        if (!CanSend())
        {
            return;
        }
        CSMsg request = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CS_MSGID_REPORT_INFO);
        CSReqReportInfo reportInfo = request.stMsgPara.stCSReqReportInfo;
        reportInfo.dwUID = m_TargetId;
        // The chosen checkbox value is cast to a byte, so only values up to 255 arrive intact.
        reportInfo.bReportID = (byte)m_CheckBoxGrp.GetChooseValue();
        // The typed text is written into the request as UTF-8 bytes.
        StringUtility.StringToUTF8Bytes(m_InputArea.text, ref reportInfo.szReportMsg);
        Network.Instance.SendCSMsg(ref request, ResponseReport, null);
    }

    private void ResponseReport(CSMsgResult result, CSMsg msg)
    {
        // A message that arrives still carries its own result info, so the report's own success or
        // failure is checked separately.
        if (result == CSMsgResult.SUCCESS)
        {
            CSResReportInfo report = msg.stMsgPara.stCSResReportInfo;
            if (ssUtil.IsSuccessfulResponse(report.stResultInfo))
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("Chat_Report_Success"));
            }
            else
            {
                MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("Chat_Report_Fail"));
            }
            Hide();
        }
        else
        {
            // On a send failure the panel stays open, and the result's name is used as the
            // localization key.
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get(result.ToString()));
        }
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
