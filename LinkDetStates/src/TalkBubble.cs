using UnityEngine;

/// <summary>
/// The driver's speech bubble of the race HUD ("GO go go!", "Great!"...): one bubble object per
/// ETalkBubbleType, shown for a moment.
/// </summary>
public class TalkBubble : MonoBehaviour
{
    /// <summary>
    /// Bubble by ETalkBubbleType.
    /// </summary>
    public GameObject[] Bubbles;
    public float ShowTime = 1.5f;

    public void ShowTalkBubble(ETalkBubbleType type)
    {
        Clear();
        int index = (int)type;
        if (Bubbles != null && index >= 0 && index < Bubbles.Length && Bubbles[index] != null)
        {
            Bubbles[index].SetActiveRecursively(true);
            Invoke("Clear", ShowTime);
        }
    }

    public void Clear()
    {
        CancelInvoke("Clear");
        if (Bubbles == null)
        {
            return;
        }
        for (int i = 0; i < Bubbles.Length; ++i)
        {
            if (Bubbles[i] != null)
            {
                Bubbles[i].SetActiveRecursively(false);
            }
        }
    }
}
