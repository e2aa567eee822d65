using UnityEngine;

/// <summary>
/// The chat panel's channel chooser, shown and hidden by ChatPanel.
/// </summary>
public class ChooseChannelPanel : MonoBehaviour
{
}
