using UnityEngine;

/// <summary>
/// The menu shown when a chat line's sender is clicked: player detail always, the other options
/// (private chat, add friend...) only when allowed; placed at the clicked line.
/// </summary>
public class PlayerClickOptionPanel : MonoBehaviour
{
    /// <summary>
    /// The options hidden when they do not apply to the clicked line.
    /// </summary>
    public GameObject[] OptionButtons;
    public Transform MenuBase;

    public void ShowOrHide(bool show, bool canOption)
    {
        gameObject.SetActive(show);
        if (OptionButtons == null)
        {
            return;
        }
        for (int i = 0; i < OptionButtons.Length; ++i)
        {
            if (OptionButtons[i] != null)
            {
                OptionButtons[i].SetActive(show && canOption);
            }
        }
    }

    /// <summary>
    /// Puts the menu at the world position of the clicked line (height only, the menu keeps its
    /// side).
    /// </summary>
    public void SetMenuBasePosition(Vector3 worldPos)
    {
        Transform t = MenuBase != null ? MenuBase : transform;
        Vector3 pos = t.position;
        pos.y = worldPos.y;
        t.position = pos;
    }
}
