/*
 * Drives one refit-property row for an engineering vehicle: the lock overlay, the icon, the name,
 * the formatted value and a progress slider, plus two effects that can be replayed. Refresh writes
 * the labels and stores a target fraction. Update then eases the slider toward that fraction every
 * frame, so the bar animates unless Refresh snaps it directly.
 */
using UnityEngine;

// 工程车改装项
public class ItemMenuTCarRefit : MonoBehaviour {
    public UILabel PropertyName;            // 属性名称
    public UILabel ValueLabel;              // 数值
    public UISlider ProgressSlider;         // 数值进度
    public Transform LockRoot;              // 锁定根节点
    public UISprite RefitIcon;              // 属性图标
    public Transform UpgadeEffect;          // 升级特效
    public Transform UnlockEffect;          // 解锁特效
    public float LerpFactor = 1.0f;

    /// <summary>
    /// The slider value that Update eases toward; only Refresh writes it, already clamped to 0..1.
    /// </summary>
    private float TargetSliderValue = 0.0f;

    void OnEnable () {
        ssUtil.SetObjActive(UpgadeEffect, false);
        ssUtil.SetObjActive(UnlockEffect, false);
    }

    public void PlayUpGradeEffect()
    {
        // Switching the effect off before on makes it go through activation again, even when it is
        // still showing from an earlier play.
        ssUtil.SetObjActive(UpgadeEffect, false);
        ssUtil.SetObjActive(UpgadeEffect, true);
    }

    public void PlayUnlockEffect()
    {
        ssUtil.SetObjActive(UnlockEffect, false);
        ssUtil.SetObjActive(UnlockEffect, true);
    }

    public void Refresh(ssTCarInfo.ENUM_TCAR_REFIT_TYPE type, bool bEnable, string propertyName, int valuePrecise, float propertyValue, string strPrefix, string strUnit, float Ratio, bool bLerpSlider, bool bPreView)
    {
        Ratio = Mathf.Clamp01(Ratio);
        // Preview mode forces an empty bar whatever ratio was passed in.
        if (bPreView)
        {
            Ratio = 0.0f;
        }

        // 是否锁定
        ssUtil.SetObjActive(LockRoot, !bEnable);

        // 设置ICON
        if (RefitIcon != null)
        {
           int nIndex = (int)type;
           RefitIcon.spriteName = "ID_IconRefitProperty_"+nIndex;
           RefitIcon.MakePixelPerfect();
        }

        // 属性名称
        if (PropertyName != null)
        {
            PropertyName.text = propertyName;
        }

        // 数值
        if (ValueLabel != null)
        {
            ssUtil.SetObjActive(ValueLabel.gameObject, bEnable);
            // The format string is built at run time: valuePrecise 2 gives {1:F2}, so prefix "+",
            // value 3.14159 and unit "%" print as "+3.14%".
            ValueLabel.text = string.Format("{0}{1:F"+valuePrecise+"}{2}", strPrefix, propertyValue, strUnit);
        }

        // 百分比
        TargetSliderValue = Ratio;
        // Without lerping, the slider jumps to the target now, and the lerp in Update then has no
        // gap left to close.
        if (!bLerpSlider && ProgressSlider != null)
        {
            ProgressSlider.sliderValue = TargetSliderValue;
        }
    }

    void Update()
    {
        if (ProgressSlider != null)
        {
            // Each frame moves the slider LerpFactor*deltaTime of the remaining gap; factor 1.0 at
            // 0.02 s closes 2%. Mathf.Lerp clamps t, so a factor above 1/deltaTime snaps to the
            // target.
            ProgressSlider.sliderValue = Mathf.Lerp(ProgressSlider.sliderValue, TargetSliderValue, LerpFactor * Time.deltaTime);
        }
    }
}
