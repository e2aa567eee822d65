using UnityEngine;

/// <summary>
/// The chat panel's list for choosing a private chat partner; fills from the partners known.
/// </summary>
public class ChoosePrivatePanel : MonoBehaviour
{
    public UIGrid Grid;
    public GameObject ItemPrefab;

    public void Show()
    {
        // The panel is activated before the checks, so it shows even when the list below is not
        // rebuilt and old items remain.
        gameObject.SetActive(true);
        if (Grid == null || ItemPrefab == null || ssChatData.Instance == null)
        {
            return;
        }
        // Items from the previous Show are removed; the list is rebuilt each time it opens.
        for (int i = Grid.transform.childCount - 1; i >= 0; --i)
        {
            Destroy(Grid.transform.GetChild(i).gameObject);
        }
        foreach (PrivateChatPlayerInfo info in ssChatData.Instance.GetPrivatePlayers())
        {
            GameObject item = NGUITools.AddChild(Grid.gameObject, ItemPrefab);
            UIChatPrivatePlayerItem playerItem = item.GetComponent<UIChatPrivatePlayerItem>();
            if (playerItem != null)
            {
                // An item without UIChatPrivatePlayerItem is still added, but left unfilled.
                playerItem.SetPlayerInfo(info);
            }
        }
        Grid.Reposition();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
