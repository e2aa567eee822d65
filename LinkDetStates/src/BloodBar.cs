using UnityEngine;

/// <summary>
/// Health bar over an enemy mecha.
/// </summary>
public class BloodBar : MonoBehaviour
{
    public UIFilledSprite Bar;

    /// <summary>
    /// Shows the share of health left (0..1).
    /// </summary>
    public void SetPrograss(float ratio)
    {
        if (Bar != null)
        {
            Bar.fillAmount = Mathf.Clamp01(ratio);
        }
    }
}
