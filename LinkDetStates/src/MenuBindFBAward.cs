/*
 * Shows a post-login prompt offering a reward for binding Facebook, with a banner sprite picked
 * from the current language, and keeps one live copy in the static instance field. Other code
 * reaches that copy through IsShowing and CloseView. CloseTip destroys the prompt and any
 * "BindFBView(Clone)" object, then finishes the player's current task. BindFB reports an event,
 * sets the login channel to "Guest", destroys the prompt, sets ssGame.isBindAwardTip and starts
 * the Facebook bind with MenuSetting.ConnectSucc as callback.
 */
using UnityEngine;
using System;

/// <summary>
/// 登录后提示绑定Facebook领取奖励
/// </summary>
public class MenuBindFBAward : MonoBehaviour
{
	/// <summary>
	/// Unity's equality treats a destroyed object as null, so once the prompt is destroyed this
	/// reads as null and a new copy can register.
	/// </summary>
	public static MenuBindFBAward instance = null;

    public static bool IsShowing
    {
        get
        {
            // True only while a copy exists and its GameObject is active.
            return (null != instance && NGUITools.GetActive(instance.gameObject));
        }
    }

    public static void CloseView()
    {
        if (null != instance)
        {
            instance.CloseTip();
        }
    }

	// Use this for initialization
	void Start () 
	{
		// A second copy destroys itself, so only one prompt is shown at a time.
		if (instance == null) {
			Transform m_LanguageCanvas = gameObject.transform.Find("Offset").Find("bgLanguage");
			GameObject m_Language = m_LanguageCanvas.gameObject;
			// Language names must match exactly; any language not listed, English included, falls
			// back to the "Award_En" sprite.
			if ("German".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Ge";
			} else if ("Spanish".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Sp";
			} else if ("Russian".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Ru";
			} else if ("Portuguese".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Po";
			} else if ("Turkish".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Tu";
			} else if ("French".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Fr";
			} else if ("ChineseTW".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Tw";
			} else if ("Dutch".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_Du";
			} else if ("Italian".Equals(Localization.instance.currentLanguage)) {
				m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_It";
            } else if ("Vietnamese".Equals(Localization.instance.currentLanguage)) {
                m_Language.GetComponent<UIFilledSprite>().spriteName = "Award_Vi";
            } else {
                m_Language.GetComponent<UIFilledSprite> ().spriteName = "Award_En";
			}
			
			instance = this;
		} else {
			Destroy (this.gameObject);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
		
    private void CloseTip()
    {
		Destroy (this.gameObject);
        GameObject ent = GameObject.Find("BindFBView(Clone)");
        if(ent != null)
        {
            Destroy(ent);
        }
        // Destroy is deferred to the end of the frame, so this call still runs after the prompt is
        // marked for destruction.
        ssPlayerInfo.Instance.FinishCurrentTask();
    }
	
	private void BindFB()
	{
		TransScr.ReportEvent("LoginFBBindTip", true);
		Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMLogin>.Instance.SetChannel("Guest");
        Destroy(this.gameObject);
        ssGame.isBindAwardTip = true;
        Tencent.iMSDK.IMSingleton<Tencent.iMSDK.IMLogin>.Instance.Bind("Facebook", MenuSetting.ConnectSucc);
	}
}
