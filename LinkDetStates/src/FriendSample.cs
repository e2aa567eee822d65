/*
 * Exercises the IMSDK friend features from an on-screen menu. Start fills one shared
 * IMFriendContent and sets the channel. OnGUI lets the user cycle the friend channel, fetch the
 * friend list, invite, or send text, link or image messages. Every request reports to OnFriend,
 * which formats the result into testInfo for the bottom label.
 */
using System;

using UnityEngine;
using Tencent.iMSDK;

public class FriendSample : MonoBehaviour
{
	string channel = "Facebook";
	string user = string.Empty;
	string testInfo = string.Empty;
	
	/// <summary>
	/// 分享内容
	/// </summary>
	IMFriendContent content = new IMFriendContent();
	
	// Use this for initialization
	void Start () {
		
		IMLog.setLevel(IMLog.Level.Log);
		
		// Link is the starting type, so an invite sent before any message button uses a link
		// dialog.
		content.Type = IMFriendContent.MessageType.LINK_DIALOG;
		content.Title = "this is title";
		content.Content = "this is content";
		content.Link = "http://www.qq.com";
		content.ImagePath = "https://www.baidu.com/img/bdlogo.png";
		content.ThumbImage = "https://www.baidu.com/img/bdlogo.png";
		
		
		IMSingleton<IMFriend>.Instance.SetChannel("Facebook");
	}
	
	void OnFriend(IMFriendResult result)
	{
		testInfo = " login ok:\n RetCode : " + result.RetCode +
			"\n ErrorMsg : " +  result.ErrorMsg + 
				"\n OpenId : " + result.OpenId +
				"\n Guid : " + result.Guid +
				"\n GuidToken : " + result.GuidToken +
				"\n ChannelId : " + result.ChannelId +
				"\n GameId : " + result.GameId +
				"\n GuidTokenExpire : " + result.GuidTokenExpire +
				"\n GuidUserNick : " + result.GuidUserNick +
				"\n GuidUserBirthday : " + result.GuidUserBirthday +
				"\n GuidUserSex : " + result.GuidUserSex +
				"\n GuidUserPortrait : " + result.GuidUserPortrait +
				"\n Count : " + result.Count	;
		
		// Friend names are appended only when RetCode is 1. Any other code shows just the header
		// fields.
		if(result.RetCode == 1)
		{
			foreach(IMFriendInfo info in result.FriendInfoList )
			{
				testInfo += "\n Friend : " + info.GuidUserName;
			}
		}
	}
	
	
	void OnGUI()
	{
		int sw = UnityEngine.Screen.width;
		int sh = UnityEngine.Screen.height / 20;
		
		int offset_y = 10;
		// 默认行距为控件高度的1.1倍
		int spacing = System.Convert.ToInt32(sh * 1.1);
		
		if(GUI.Button(new Rect(0, offset_y, sw, sh), "Main Menu"))
		{
			UnityEngine.Application.LoadLevel("GSDKTester");
		}
		offset_y += spacing;

		GUI.Label(new Rect(0, offset_y, sw, sh), "friend channel : " + channel);
		offset_y += spacing;

		if(GUI.Button(new Rect(0, offset_y, sw, sh), "switch channel"))
		{
			// Cycles the shared NSNChannels list. From the initial index of -1, the first press
			// returns Facebook, the same as the default, and the second press returns Google. This
			// holds only if no other Channels list has already advanced the counter.
			channel = NSNChannels.Instance.SwitchChannel();
			IMSDKApi.Friend.SetChannel(channel);
		}
		offset_y += spacing;
		
		//show text field
		user = GUI.TextField( new Rect(0, offset_y, sw, sh), user );
		offset_y += spacing;
		
		if(GUI.Button(new Rect(0, offset_y, sw,sh), "friend list"))
		{
			IMSDKApi.Friend.GetFriends(1, 100, OnFriend);
		}
		offset_y += spacing;
		
		if(GUI.Button(new Rect(0, offset_y, sw,sh), "inivte"))
		{
			IMSDKApi.Friend.Invite(content, OnFriend);
		}
		offset_y += spacing;
		
		if(GUI.Button(new Rect(0, offset_y, sw,sh), "send text message"))
		{
			// Type is changed on the shared content and stays set, so any later invite also goes
			// out as a text dialog.
			content.Type = IMFriendContent.MessageType.TEXT_DIALOG;
			IMSDKApi.Friend.SendMessage(content, OnFriend);
		}
		offset_y += spacing;
		
		if(GUI.Button(new Rect(0, offset_y, sw,sh), "send link message"))
		{
			content.Type = IMFriendContent.MessageType.LINK_DIALOG;
			IMSDKApi.Friend.SendMessage(content, OnFriend);
		}
		offset_y += spacing;
		
		if(GUI.Button(new Rect(0, offset_y, sw,sh), "send image message"))
		{
			content.Type = IMFriendContent.MessageType.IMAGE_DIALOG;
			IMSDKApi.Friend.SendMessage(content, OnFriend);
		}
		offset_y += spacing;
		
        GUI.Label(new Rect(0, offset_y, sw, 1000), testInfo);
		
	}
}
