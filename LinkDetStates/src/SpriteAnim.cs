/*
 * UISprite: sprite播放动画
 * 用法：挂在prefab根节点上
 */

using UnityEngine;

/// <summary>
/// Plays curve_Alpha once over animTime after each ResetStat call.
/// </summary>
public class SpriteAnim : MonoBehaviour
{
    public float animTime = 1.0f;

    public AnimationCurve curve_Alpha;

    protected UISprite thisSprite;

    /// <summary>
    /// The large negative start keeps the animation from playing before the first reset.
    /// </summary>
    protected float lastTime = -1000.0f;

    // Use this for initialization
    void Start()
    {
        thisSprite  = gameObject.GetComponent<UISprite>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time < animTime + lastTime)
        {
            float time = Time.time - lastTime;
            thisSprite.alpha    = curve_Alpha.Evaluate(time);
        }
    }

    public void ResetStat()
    {
        lastTime    = Time.time;
    }
}
