/*
 * On a click, or a direct call, shows the effect sprite and fades its alpha from iniAlpha to
 * desAlpha over transTime.
 */
using UnityEngine;

/// <summary>
/// 按钮点击效果
/// </summary>
public class ClickAnim : MonoBehaviour
{
    public UISlicedSprite effectSprite;
    public float iniAlpha;
    public float desAlpha;
    public float transTime;

    void OnClick()
    {
        PlayEffect();
    }

    public void PlayEffect()
    {
        effectSprite.gameObject.SetActiveRecursively(true);
        // Resetting alpha first makes each repeated click restart the fade from iniAlpha.
        effectSprite.alpha = iniAlpha;
        TweenAlpha.Begin(effectSprite.gameObject, transTime, desAlpha);
    }
}
