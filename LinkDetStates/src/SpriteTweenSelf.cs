/*
 * SpriteTweenSelf:sprite自运动
 * 用法：挂到Sprite根节点
 */

using UnityEngine;

public class SpriteTweenSelf : MonoBehaviour
{
    public GameObject   desObj;
    public float        desAlpha;
    public float        tweenTime = 1.0f;

    /// <summary>
    /// Fades desObj to desAlpha over tweenTime seconds through NGUI's TweenAlpha; an unset desObj
    /// does nothing.
    /// </summary>
    public void tweenAlpha()
    {
        if(desObj != null)
        {
            TweenAlpha.Begin(desObj, tweenTime, desAlpha);
        }
    }
}
