/*
 * A popup that exists one at a time through static m_Current. Create destroys any previous popup,
 * instantiates the prefab under the UI camera, stores the friend ID, and picks the message and
 * icon from bWeixin. OnShare sends an open-platform tip to that friend and closes the popup, while
 * OnExit only closes it.
 */
using UnityEngine;

//---微信好友分享界面------
public class MenuShareWeiXin : FadeInOutComponent
{
	private static MenuShareWeiXin m_Current = null;
	private uint mFriendID = 0;

	public UILabel Msg;
	public UISprite Icon;

	public static MenuShareWeiXin Create(uint uid, bool bWeixin)
	{
		ReleaseObject();
		GameObject go = Instantiate(Resources.Load("UI/Normal/MenuShareWeiXin")) as GameObject;
		GameObject parentObj = ssGame.UICamera.gameObject;
		if( parentObj != null )
		{
			go.transform.parent = parentObj.transform;
			go.transform.localPosition = new Vector3( 0, 0, -10 );
			go.transform.localRotation = Quaternion.identity;
			go.transform.localScale = Vector3.one;
		}
		MenuShareWeiXin resultWnd = go.GetComponent<MenuShareWeiXin>();
		m_Current = resultWnd;
        resultWnd.mFriendID = uid;
		if (bWeixin)
		{
			resultWnd.Msg.text = Localization.instance.Get("TellHeByWX");
			resultWnd.Icon.spriteName = "WeiXinLogo";
			resultWnd.Icon.MakePixelPerfect();
		}
		else
		{
			resultWnd.Msg.text = Localization.instance.Get("TellHeByQQ");
			resultWnd.Icon.spriteName = "QQLogo";
			resultWnd.Icon.MakePixelPerfect();
		}
		return resultWnd;
	}
	
	/// <summary>
	/// Clears m_Current only when it still points here, so destroying an older popup never drops a
	/// newer one.
	/// </summary>
	void OnDestroy()
	{
		if (m_Current == this)
			m_Current = null;
	}
	
	/// <summary>
	/// The delay applies only to Destroy; m_Current is cleared at once, so a Create during the
	/// delay starts clean.
	/// </summary>
	public static void ReleaseObject(float delay = 0f)
	{
		if(m_Current != null)
		{
			GameObject.Destroy(m_Current.gameObject, delay);
			m_Current = null;
		}
	}

	void OnShare()
	{
		Protocol.PlayerVisibleBaseInfoForFriendList resultData = null;
		// If the friend is missing from the list, nothing is sent, but the popup still closes.
		if( ssFriendData.m_FriendList.TryGetValue( mFriendID, out resultData ) )
		{
			Share.RequestSendOpenPlatformTips(default(Protocol.ENMOPENPLATTIPSTYPE), 
			                                  mFriendID, resultData.szName,  resultData.bLanguage, false);
		}
		
		ReleaseObject();
	}
	
	void OnExit()
	{	
		ReleaseObject();
	}
}
