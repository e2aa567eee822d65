/*
 * Exercises the IMSDK feedback module from an on-screen menu. Start initializes the module and
 * sets English, and the buttons send fixed feedback text, ask for the new-message count or open
 * the help center.
 */
using System;

using UnityEngine;
using Tencent.iMSDK;


public class FeedbackSample : MonoBehaviour {
    string testInfo = string.Empty;
	
	// Use this for initialization
	void Start () {
        IMLog.setLevel(IMLog.Level.Log);
        IMSDKApi.Feedback.Initialize();
        IMSDKApi.Feedback.SetLanguage("English");
	}


    /// <summary>
    /// Called back by GetNewMessageCount. The formatted result is shown by the label at the bottom
    /// of OnGUI.
    /// </summary>
    void OnGetCount(IMFeedbackResult result)
    {
        testInfo = "result : " + result.RetCode + "\nmessage : " + result.ErrorMsg + "\ncount : " + result.Count;
    }

    void OnGUI()
    {
        int sw = UnityEngine.Screen.width;
        int sh = UnityEngine.Screen.height / 20;

        int offset_y = 10;
        int spacing = System.Convert.ToInt32(sh * 1.1);

        if (GUI.Button(new Rect(0, offset_y, sw, sh), "Main Menu"))
        {
            UnityEngine.Application.LoadLevel("GSDKTester");
        }
        offset_y += spacing;

        if (GUI.Button(new Rect(0, offset_y, sw, sh), "feedback"))
        {
            IMSDKApi.Feedback.Send("you game is great !");
        }
        offset_y += spacing;

        if (GUI.Button(new Rect(0, offset_y, sw, sh), "get new message count"))
        {
            IMSDKApi.Feedback.GetNewMessageCount(OnGetCount);
        }
        offset_y += spacing;

        if (GUI.Button(new Rect(0, offset_y, sw, sh), "show feedback center"))
        {
            IMSDKApi.Feedback.ShowHelpCenter("IMSDK");
        }
        offset_y += spacing;

        // The label is 1000 pixels tall so that multi-line results are not cut to one row.
        GUI.Label(new Rect(0, offset_y, sw, 1000), testInfo);
    }
}
