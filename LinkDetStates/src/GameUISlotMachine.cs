using UnityEngine;

/// <summary>
/// Rolling-digits number on the HUD (skill combo count).
/// </summary>
public class GameUISlotMachine : MonoBehaviour
{
    public void Hide()
    {
        NGUITools.SetActive(gameObject, false);
    }
}
