using UnityEngine;

/// <summary>
/// The chat panel's emoticon picker.
/// </summary>
public class EmoticonPanel : MonoBehaviour
{
    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
