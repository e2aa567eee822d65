/*
 * Swaps the UISprite's name to spriteName_On or spriteName_Off on each OnToggle message, such as
 * those sent by UIToggleButton.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Extended/Toggle Element")]
[RequireComponent(typeof(UISprite))]
public class UIToggleSprite : MonoBehaviour {
	UISprite sprite = null;
	public string spriteName_On = null;
	public string spriteName_Off = null;

	// Use this for initialization
	void Awake () {
		sprite = GetComponent<UISprite>();
	}

	void Start () 
	{

	}

	void OnToggle(bool state)
	{
		// OnToggle can arrive while sprite is still null; if the lookup still finds no sprite, the
		// message is ignored.
		if (sprite == null) // force load sprite
		{
			sprite = GetComponent<UISprite>();
			
			if (sprite == null)
				return;
		}
		
		if (state)
		{
			sprite.spriteName = spriteName_On;
		}
		else
		{
			sprite.spriteName = spriteName_Off;
		}
	}
}
