/*
 * Help prompt button. Its sprites and tips stay hidden until EnablePressTime has passed, after
 * which it shows them and pauses the game. Presses before that are ignored. A later press unpauses
 * the game and, after 0.1 seconds, asks the help manager to dismiss the prompt by this object's
 * name.
 */
using UnityEngine;

public class ChangeViewButton : UIButtonMessage {

	public UISlicedSprite[] sprte;
	public UILabel tips;

	private bool bEnablePress = false;
	public float EnablePressTime = 4f;

	// Use this for initialization
	void Awake () 
	{
		if (MenuInGame.HasInstance)
		target = MenuInGame.Instance.gameObject;
		tips.enabled = false;
		for (int i = 0; i < sprte.Length; i++)
		{
			sprte[i].enabled = false;
		}
		
		// Any inspector value for the delay is overwritten here: 10 seconds in DF boss mode, 4
		// otherwise.
		if (ssGameWorld.Instance.IsInDFBossMode)
		{
			EnablePressTime =  10f;
		}
		else
		{
			EnablePressTime = 4.0f;
		}
		
		this.Invoke("EnablePress", EnablePressTime);
	}

	void EnablePress () 
	{
		bEnablePress = true;

		for (int i = 0; i < sprte.Length; i++)
		{
			sprte[i].enabled = true;
		}

		tips.enabled = true;

		HelpRoot.InHelpAndPaused = true;
		ssGame.Instance.PauseImmediatelly(true);
	}

	protected  void OnPress(bool isPressed)
	{
		if (!bEnablePress)
		return;

		
		if (target == null && MenuInGame.HasInstance)
			target = MenuInGame.Instance.gameObject;
		HelpRoot.InHelpAndPaused = false;
		ssGame.Instance.PauseImmediatelly(false);
		// The 0.1-second delay lets the unpause take effect before the help manager dismisses the
		// prompt.
		this.Invoke("killSelf", 0.1f);
	}

	void killSelf() 
	{
		ssHelpManager.HelpRootCom.HelpNoPause(this.name);
	}
}
