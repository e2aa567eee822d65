/*
 * Swaps a UISprite between its on and off sprite names to show a toggle state.
 */
using UnityEngine;

/// <summary>
/// Attach this script to a UISprite to turn it into a switch.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(UISprite))]
public class UIToggleSwitch : MonoBehaviour
{
    UISprite sprite;
    public bool ToggleSwitchOn = true;
    public string spriteName_On;
    public string spriteName_Off;
    public GameObject target;
    public string functionName;

    /// <summary>
    /// With ExecuteInEditMode, Awake also runs in the editor, so the sprite shows the inspector's
    /// initial state outside play mode.
    /// </summary>
    void Awake()
    {
        sprite = gameObject.GetComponent(typeof(UISprite)) as UISprite;
        UpdateSprite();
    }

    public bool SwitchOn
    {
        get
        {
            return ToggleSwitchOn;
        }
        set
        {

            ToggleSwitchOn = value;
            UpdateSprite();
        }
    }

    /// <summary>
    /// A click flips the state and updates the sprite. While the component is enabled, it also
    /// sends functionName with the new state to target. SwitchOn and OnSwitch change the sprite
    /// without sending anything.
    /// </summary>
    public void OnClick()
    {
        ToggleSwitchOn = !ToggleSwitchOn;
        UpdateSprite();
        if (enabled && target != null) target.SendMessage(functionName, ToggleSwitchOn, SendMessageOptions.DontRequireReceiver);
    }

    public void OnToggle()
    {
        OnClick();
    }

    public void OnSwitch()
    {
        SwitchOn = !ToggleSwitchOn;
    }

    void UpdateSprite()
    {
        if (ToggleSwitchOn == true)
        {
            if (sprite != null)
            {
                sprite.spriteName = spriteName_On;
            }
        }
        else
        {
            if (sprite != null)
            {
                sprite.spriteName = spriteName_Off;
            }
        }
    }

}
