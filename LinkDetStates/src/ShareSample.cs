/*
 * Drives the share module from an IMGUI test screen whose buttons are laid out in a three-column
 * grid. Start initializes share and login, logs a login failure without stopping, and caches the
 * current channel for display. Each button fills a fresh IMShareContent and passes it to the share
 * call with OnShare as the callback, which writes the result into testInfo for the bottom label.
 * The preset sample buttons switch the channel themselves. The screenshot samples run a coroutine
 * that saves the rendered screen as a PNG and then shares it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;
using Tencent.iMSDK;

public class ShareSample : MonoBehaviour {
	/// <summary>
	/// Grid cursor for NextRect: the pixel position of the next cell. OnGUI resets it at the start
	/// of each pass.
	/// </summary>
	private int nextX;
	private int nextY;

	// Use this for initialization
	void Start () {
		IMLog.setLevel(IMLog.Level.Log);
		IMSDKApi.Share.Initialize ();
		try {
			IMSDKApi.Login.Initialize ();
		} catch (Exception e) {
			IMLog.LogError ("login get error : " + e.Message);
		}
		// Only the "switch channel" button updates this cached value afterwards. The sample
		// buttons change the module's channel but not this field.
		channel = IMSDKApi.Share.GetChannel ();
	}

	/// <summary>
	/// This text is shown until the first share callback overwrites it.
	/// </summary>
	string testInfo = "result : ";
	string channel = string.Empty;
	string link = "http://ieg.tencent.com/";
	string image = "http://ossweb-img.qq.com/images/game/ieg/web201404/roles/lol.png";
	string thumb = "http://ossweb-img.qq.com/images/game/ieg/web201404/logo.png";

	void OnShare(IMResult result)
	{
		testInfo = " share ok:\n retrun : " + result.RetCode + 
			"\n message : " + result.ErrorMsg; 
	}

	/// <summary>
	/// Returns the current cell and advances the cursor. It wraps to a new row only at the start of
	/// a call. For example, with Screen.width 900, each column is 300 wide and calls give x = 5,
	/// 305 and 605. The fourth call sees nextX 900 &gt;= 900, resets it to 0 and moves down by
	/// height + 5. Negative arguments leave the cursor unchanged, so NextRect(-1, -1) behaves like
	/// NextRect().
	/// </summary>
	private Rect NextRect(int x = -1, int y = -1)
	{
		if (x >= 0) {
			nextX = x;
		}
		if (y >= 0) {
			nextY = y;
		}
		int columnCount = 3;
		int width = Screen.width/ columnCount;
		int height = Screen.height / 20;
		if (nextX >= width * columnCount) {
			nextX = 0;
			nextY += height + 5;
		}

		Rect rect = new Rect (nextX + 5, nextY, width - 10, height);
		nextX += width;
		return rect;
	}

	/// <summary>
	/// Waits until the frame has finished rendering so that ReadPixels copies the completed screen
	/// rather than a partly drawn buffer.
	/// </summary>
	private IEnumerator ShareScreenShot(IMShareContent param)
	{
		yield return new WaitForEndOfFrame ();
		Texture2D tex = new Texture2D (Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels (new Rect (0, 0, Screen.width, Screen.height), 0, 0);
		tex.Apply ();
		// The file name is fixed, so each screenshot overwrites the previous one.
		string path = Path.Combine (Application.persistentDataPath, "imsdk.png");
		File.WriteAllBytes (path, tex.EncodeToPNG ());
		// The pixels are already written to disk. Destroying the texture frees it here instead of
		// keeping a full-screen texture alive for each share.
		Destroy (tex);
		param.ImagePath = path;
		IMSDKApi.Share.Share (param, OnShare);
	}

	void OnGUI()
	{ 
		int width = Screen.width;
		int height = Screen.height / 20;

		int offsetY = 10;
		int stepHeight = System.Convert.ToInt32 (height * 1.1);

		if (GUI.Button (new Rect(0, offsetY, width, height), "Main Menu")) 
		{
			Application.LoadLevel ("GSDKTester");
		}
		offsetY += stepHeight;
		GUI.Label (new Rect (0, offsetY, width, height), " current channel : " + channel);
		offsetY += stepHeight;
		if (GUI.Button (new Rect(0, offsetY, width, height), "switch channel")) 
		{
			// The returned name is both shown in the label and applied to the share module.
			channel = NSNChannels.Instance.SwitchChannel ();
			IMSDKApi.Share.SetChannel(channel);

		}

		// The cursor must restart on every OnGUI pass. Otherwise it would keep advancing across
		// the repeated layout and repaint calls, and the buttons would drift down the screen.
		nextX = 0;
		nextY = offsetY + stepHeight;

			offsetY += stepHeight;
		offsetY += stepHeight;
		if (GUI.Button (NextRect(), "share text"))
		{
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.TEXT;
			param.Title = "iMSDK share header";
			param.Content = "iMSDK share content goes here\nhaha !";
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(), "share text dialog"))
		{
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.TEXT_DIALOG;
			param.Title = "iMSDK share header";
			param.Content = "iMSDK share content goes here\nhaha !";
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(), "share link"))
		{
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.LINK;
			param.Title = "iMSDK share header";
			param.Content = "iMSDK share content goes here\nhaha !";
			param.Link = link;
			param.ThumbImage = thumb;
			param.ImagePath = image;
			IMSDKApi.Share.Share (param, OnShare);

		}


		if (GUI.Button (NextRect(), "share link dialog"))
		{
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.LINK_DIALOG;
			param.Title = "iMSDK share header";
			param.Content = "iMSDK share content goes here\nhaha !";
			param.Link = link;
			param.ThumbImage = thumb;
			param.ImagePath = image;
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(), "share image"))
		{
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE;
			param.Title = "iMSDK share header";
			param.Content = "iMSDK share content goes here\nhaha !";
			param.Link = link;
			param.ThumbImage = thumb;
			param.ImagePath = image;
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(), "share image dialog"))
		{
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE_DIALOG;
			param.Title = "iMSDK share header";
			param.Content = "iMSDK share content goes here\nhaha !";
			param.Link = link;
			param.ThumbImage = thumb;
			// This share passes thumb rather than image as its ImagePath.
			param.ImagePath = thumb;
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(-1, -1), "facebook share link sample"))
		{
			// This channel stays set on the module for later shares, while the channel label still
			// shows the previously cached name.
			IMSDKApi.Share.SetChannel ("Facebook");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.LINK_DIALOG;
			param.Title = "iMSDK share header";
			param.Content = "iMSDK share content goes here\nhaha !";
			param.Link = link;
			param.ImagePath = image;
			// ExtraJson is passed as a raw, hand-escaped JSON string holding a userList array.
			param.ExtraJson = "{\"userList\":[\"1000000000000001\", \"1000000000000002\"]}";
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(-1, -1), "wechat share link sample"))
		{
			IMSDKApi.Share.SetChannel ("WeChat");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.LINK_DIALOG;
			param.Link = link;
			param.ThumbImage = thumb;
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(-1, -1), "google plus share link sample"))
		{
			IMSDKApi.Share.SetChannel ("Google");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.LINK_DIALOG;
			param.Content = "iMSDK share content goes here\nhaha !";
			param.Link = link;
			IMSDKApi.Share.Share (param, OnShare);

		}
		if (GUI.Button (NextRect(-1, -1), "facebook share image link sample"))
		{
			IMSDKApi.Share.SetChannel ("Facebook");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE_DIALOG;
			param.Title = "iMSDK";
			param.Content = "share via iMSDK";
			param.Link = link;
			param.ImagePath = image;
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(-1, -1), "wechat share image linnk sample"))
		{
			IMSDKApi.Share.SetChannel ("WeChat");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE_DIALOG;
			param.Title = "iMSDK";
			param.Content = "share via iMSDK";
			param.Link = link;
			param.ImagePath = image;
			IMSDKApi.Share.Share (param, OnShare);

		}

		if (GUI.Button (NextRect(-1, -1), "google share image link sample"))
		{
			IMSDKApi.Share.SetChannel ("Google");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE_DIALOG;
			param.Title = "iMSDK";
			param.Content = "share via iMSDK";
			param.Link = link;
			param.ImagePath = image;
			IMSDKApi.Share.Share (param, OnShare);

		}
		if (GUI.Button (NextRect(-1, -1), "facebook share image screenshot sample"))
		{
			IMSDKApi.Share.SetChannel ("Facebook");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE_DIALOG;
			param.Title = "iMSDK";
			param.Content = "share via iMSDK";
			param.Link = link;
			// The screenshot is written at the end of this frame, and the share is sent after it.
			param.ExtraJson = "{\"userList\":[\"1000000000000001\", \"1000000000000002\"]}";
			// The share itself is sent later from the coroutine, once ImagePath points at the
			// saved screenshot. It is not sent during this OnGUI pass.
			StartCoroutine (ShareScreenShot (param));

		}

		if (GUI.Button (NextRect(-1, -1), "wechat share image screenshot sample"))
		{
			IMSDKApi.Share.SetChannel ("WeChat");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE_DIALOG;
			param.Title = "iMSDK";
			param.Content = "share via iMSDK";
			param.Link = link;
			StartCoroutine (ShareScreenShot (param));

		}

		if (GUI.Button (NextRect(-1, -1), "google share image screenshot sample"))
		{
			IMSDKApi.Share.SetChannel ("Google");
			IMShareContent param = new IMShareContent ();
			param.Type = IMShareContent.ShareType.IMAGE_DIALOG;
			param.Title = "iMSDK";
			param.Content = "share via iMSDK";
			param.Link = link;
			StartCoroutine (ShareScreenShot (param));

		}
		// nextY holds the top of the last grid row, so this places the result label one step below
		// that row.
		offsetY = nextY + stepHeight;
		GUI.Label (new Rect(0, offsetY, width, 1000), testInfo);
	}
}
