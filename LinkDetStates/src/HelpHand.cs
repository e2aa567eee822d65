/*
 * Makes the hint hand pulse: each Update steps a factor by ScaleSpeed × 0.03, reverses direction
 * when it leaves the LowScale–HightScale band, and scales the size captured on enable.
 */
using UnityEngine;

// 小手提示动态缩放
// 挂在小手物体下
public class HelpHand : BaseBehaviour
{
    float                   CurScale                = 1.0f;                     //在大小间循环变化
    public float            LowScale                = 0.8f;
    public float            HightScale              = 1.2f;
    public float            ScaleSpeed              = 2.0f;
    Vector3                 ScrScale                = Vector3.one;              //初始大小

    protected override void OnEnable()
    {
        base.OnEnable();
        ScrScale = this.transform.localScale;
    }

    protected override void Update()
    {
        base.Update();
        CurScale += ScaleSpeed * 0.03f;
        // From 1.0 at speed 2 the factor runs 1.06, 1.12, 1.18, 1.24; the out-of-band step only
        // flips direction and leaves the scale unchanged that frame.
        if (CurScale > HightScale|| CurScale < LowScale)
            ScaleSpeed = -ScaleSpeed;
        else
            this.transform.localScale = ScrScale * CurScale;

    }
}
