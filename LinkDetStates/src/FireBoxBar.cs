using UnityEngine;

/// <summary>
/// The fire box entry of the fire seed screen: shows whether a box is ready to open or which box
/// comes next.
/// </summary>
public class FireBoxBar : MonoBehaviour
{
    /// <summary>
    /// Shown while a box can be opened.
    /// </summary>
    public GameObject ReadyNode;
    /// <summary>
    /// Shown while no box is ready but a next one is set.
    /// </summary>
    public GameObject NextNode;

    public void Refresh()
    {
        Protocol.FireBoxComInfo info = ssFireSeedData.GetFireBoxComInfo();
        bool ready = info != null && info.chCurBoxID != -1;
        bool next = info != null && !ready && info.chNextBoxID != -1;
        if (ReadyNode != null)
        {
            NGUITools.SetActive(ReadyNode, ready);
        }
        if (NextNode != null)
        {
            NGUITools.SetActive(NextNode, next);
        }
    }
}
