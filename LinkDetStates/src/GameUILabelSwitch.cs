using System.Collections;
using UnityEngine;

/// <summary>
/// HUD label that shows the gem descriptions of a race one after another.
/// </summary>
public class GameUILabelSwitch : MonoBehaviour
{
    public UILabel Label;
    /// <summary>
    /// Seconds each description stays.
    /// </summary>
    public float SwitchTime = 1f;

    public IEnumerator StartShowGemInfo(int gemNum, string[] gemDesc)
    {
        int count = gemDesc != null ? Mathf.Min(gemNum, gemDesc.Length) : 0;
        for (int i = 0; i < count; ++i)
        {
            if (Label != null)
            {
                Label.text = gemDesc[i];
            }
            yield return new WaitForSeconds(SwitchTime);
        }
        gameObject.SetActiveRecursively(false);
    }
}
