/*
 * Drives the push module from an IMGUI test screen. Start sets the log level, initializes push,
 * picks a channel and routes the notification receive, click and show events to one handler. Each
 * button registers its result callback right before it calls the matching push operation. Both
 * handlers overwrite the one shared testInfo string, which the label at the bottom shows.
 */
using UnityEngine;
using Tencent.iMSDK;

public class PushSample : MonoBehaviour {

	private string testInfo = string.Empty;

	// Use this for initialization
	void Start () {
		IMLog.setLevel (IMLog.Level.Log);
		IMSDKApi.Push.Initialize();
		IMSDKApi.Push.SetChannel ("XG");

		// All three notification events share OnNotify, so the label only shows whichever event
		// arrived last.
		IMSDKApi.Push.SetNotifyRecvCallback (OnNotify);
		IMSDKApi.Push.SetNotifyClickCallback (OnNotify);
		IMSDKApi.Push.SetNotifyShowCallback (OnNotify);
	}

	void OnGUI()
	{ 
		int width = Screen.width;
		int height = Screen.height / 20;

		int offsetY = 10;
		// Rows are spaced 10% taller than buttons. For example, a 1000-pixel-tall screen gives
		// height 50 and a step of 55.
		int stepHeight = System.Convert.ToInt32 (height * 1.1);

		if (GUI.Button (new Rect(0, offsetY, width, height), "Main Menu")) 
		{
			IMLog.Log ("Main Menu clicked");
			Application.LoadLevel ("GSDKTester");
		}
		offsetY += stepHeight;

		if (GUI.Button (new Rect(0, offsetY, width, height), "register")) 
		{
			IMLog.Log ("push register clicked");
			// The callback is set on every click, just before the call whose result it receives.
			IMSDKApi.Push.SetRegisterCallback (OnPush);
			IMSDKApi.Push.Register ("testuser");
		}
		offsetY += stepHeight;

		if (GUI.Button (new Rect(0, offsetY, width, height), "unregister")) 
		{
			IMLog.Log ("push unregister clicked");
			IMSDKApi.Push.SetUnregisterCallback (OnPush);
			IMSDKApi.Push.Unregister ();
		}
		offsetY += stepHeight;
		if (GUI.Button (new Rect(0, offsetY, width, height), "tag")) 
		{
			IMLog.Log ("push tag clicked");
			IMSDKApi.Push.SetTagCallback (OnPush);
			IMSDKApi.Push.SetTag ("testuser");
		}
		offsetY += stepHeight;

		if (GUI.Button (new Rect(0, offsetY, width, height), "del tag")) 
		{
			IMLog.Log ("push del tag clicked");
			IMSDKApi.Push.SetDelTagCallback (OnPush);
			IMSDKApi.Push.DelTag ("testuser");
		}
		offsetY += stepHeight;
		// The 1000-pixel label height leaves room for the two-line result text from OnPush.
		GUI.Label (new Rect(0, offsetY, width, 1000), testInfo);
	}

	void OnPush(IMResult result)
	{
		testInfo = " retrun : " + result.RetCode + 
			"\n error : " + result.ErrorMsg; 
	}

	void OnNotify(string result)
	{
		testInfo = "retrun : " + result;
	}


}
