/*
 * Fills a grid with one item per award in an open-box response, and destroys the popup when it is
 * closed.
 */
using Protocol;
using UnityEngine;

public class OpenFireBoxResult : MonoBehaviour
{
    public UIGrid Grid;
    public CommonGridItem ItemResultPrefab;

    public void Init(CSResOpenFireBoxPara para)
    {
        if ( para != null && Grid != null && ItemResultPrefab )
        {
            for (int i = 0; i < para.bAwardNum; ++i)
            {
                AwardInfo award = para.astAwardArray[i];
                if (award != null)
                {
                    CommonGridItem item = Instantiate(ItemResultPrefab) as CommonGridItem;

                    if (item != null)
                    {
                        item.Init(award);
                        item.transform.parent = Grid.transform;
                        item.transform.localPosition = Vector3.zero;
                        item.transform.localRotation = Quaternion.identity;
                        item.transform.localScale = Vector3.one;
                    }
                }
            }

            // Reposition runs directly, then again by message on the grid's GameObject.
            // DontRequireReceiver keeps the message from raising an error when no receiver exists.
            Grid.Reposition();

            Grid.SendMessage("Reposition", SendMessageOptions.DontRequireReceiver);
        }
    }

    private void OnClose()
    {
        Destroy(gameObject);
    }
}
