/*
 * Drives a feedback menu with three parts: free-text submission through the SDK's feedback API, a
 * toggleable group of issue-type buttons that each send an e-mail, and links to a localized fan
 * page and home page. RebuildWidget resets the input to a localized placeholder and collapses the
 * issue group. It also hides the contact buttons when ssUtil.CheckCloseTag reports the feedback
 * close tag.
 */
using UnityEngine;
using Tencent.iMSDK;

public class MenuFeedBack : MenuComponent<MenuFeedBack>
{
    public GameObject specificButtons;

	public GameObject reportIssueButton;
	public GameObject sendButton;
	public GameObject fanPage;
    public GameObject webSite;

    public UILabel InputMsgLabel;
	private string DefaultMsg;

	private void OnSubMsg()
	{
		// The placeholder text counts as no message, so untouched input is never sent.
		if (!string.IsNullOrEmpty(InputMsgLabel.text) && InputMsgLabel.text != Localization.instance.Get("FeedBack_Tips"))
		{
			OnSubmitMessage(InputMsgLabel.text);
		}
	}
	
	private void OnSubmitMessage(string inputString)
	{
		// The message is clipped at 500 characters: a 620-character text sends its first 500, and
		// shorter text is sent whole. The menu then closes and a confirmation popup appears.
		IMSDKApi.Feedback.Send(inputString.Substring(0, Mathf.Min(500, inputString.Length)));
		MenuGo_OnBack();
		string sendOKString = Localization.instance.Get("FeedBack_SendOKTips");
		MenuPopUp.Create(MenuPopUp.eStyle.Done, (GameObject)null, string.Empty, string.Empty, sendOKString);
				
	}
	
	public static void ShowFeedback()
    {
		// The language is set before the help center opens, so it matches the current
		// localization.
		IMSingleton<IMFeedback>.Instance.SetLanguage(Localization.instance.currentLanguage);
		IMSingleton<IMFeedback>.Instance.ShowHelpCenter("IMSDK");
    }

    public void OnApplicationPause(bool paused)
    {
        // Refreshes the feedback count only when the app resumes, not when it pauses.
        if (!paused)
            ssPlayerInfo.RefreshFeedbackCount();
    }

	public override void RebuildWidget()
	{
		DefaultMsg = Localization.instance.Get("FeedBack_Tips");
		InputMsgLabel.text = DefaultMsg;
		NGUITools.SetActive(specificButtons, false);
		ShowFeedBackButtons();
    }

    public void OnReport()
    {
        NGUITools.SetActive(specificButtons, !NGUITools.GetActive(specificButtons));
    }

    public void OnPurchaseIssue() { SendEmailTo("Purchase Issue"); }

    public void OnPerformanceIssue() { SendEmailTo("Performance Issue"); }

    public void OnOtherIssue() { SendEmailTo("Other Issue"); }

    /// <summary>
    /// Each issue button collapses the issue group after sending.
    /// </summary>
    public void SendEmailTo(string type)
    {
        ssUtil.SendEmail(type);
        NGUITools.SetActive(specificButtons, false);
    }

    public void OnFanPage()
    {
        Application.OpenURL(Localization.instance.Get("FeedBack_UrlFacebook"));
    }

    public void OnHomePage()
    {
        Application.OpenURL(Localization.instance.Get("FeedBack_UrlHome"));
    }

    public static float FontWidthToUnityWidth()
    {
        return 1.785f;
    }

    /// <summary>
    /// Returns the width in font units. A character without a glyph counts only the spacing; for
    /// example, advances 10 and 12 with spacing 1 give 24.
    /// </summary>
    public static int CalcVCFontWidth(UILabel uiLabel)
    {
        int width = 0;
        string text = uiLabel.text;
        UIFont labelFont = uiLabel.font;

        for (int i = 0; i < text.Length; ++i)
        {
            char character = text[i];
            // Every character counts as its glyph advance plus the font's horizontal spacing.
            BMGlyph glyph = labelFont.bmFont.GetGlyph(character);
            int charWidth = labelFont.horizontalSpacing + (glyph != null ? glyph.advance : 0);
        
            width += charWidth;
        }

        return width;
    }

    void ShowFeedBackButtons()
    {
        if (ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.CLIENT_TAG_CLOSE_FEEDBACK))
        {
            NGUITools.SetActive(sendButton, false);
            NGUITools.SetActive(fanPage, false);
            NGUITools.SetActive(webSite, false);
            NGUITools.SetActive(reportIssueButton, false);
        }
    }

	void Start()
	{
		DefaultMsg = Localization.instance.Get("Feedback_Default_Message");
	}

}
