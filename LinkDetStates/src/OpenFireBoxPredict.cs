/*
 * Builds a reward preview for one fire box. It finds the first config entry with a matching ID,
 * adds one grid item per shown award that has an item value, and lays the grid out once. OnClose
 * destroys the popup.
 */
using Protocol;
using UnityEngine;

public class OpenFireBoxPredict : MonoBehaviour
{
    public UIGrid ItemGrid;
    public CommonGridItem ItemPerfab;

    public void Init(int boxID)
    {
        FireBoxCfg fireBoxCfg = ssFireSeedData.GetFireBoxCfg();
        if (fireBoxCfg != null)
        {
            InitPlaceDebrisItems(boxID, fireBoxCfg);
        }
    }

    // init items
    private void InitPlaceDebrisItems(int boxID, FireBoxCfg boxCfg)
    {
        if (ItemGrid != null && boxCfg != null)
        {
            // Only the first matching entry is used. The break stops the scan even when no item
            // prefab is set.
            for (int i = 0; i < boxCfg.bBoxNum; ++i)
            {
                FireBoxEntry entry = boxCfg.astFireBoxArray[i];
                if (entry != null && entry.chBoxID == boxID)
                {
                    if (ItemPerfab != null)
                    {
                        for (int j = 0; j < entry.bShowAwardNum; ++j)
                        {
                            AwardInfo awardInfo = entry.astShowAwardArray[j];
                            if (awardInfo != null)
                            {
                                CommonGridItem item = Instantiate(ItemPerfab) as CommonGridItem;
                                if (item != null && awardInfo.stContent.stItemValue != null)
                                {
                                    item.Init(awardInfo.stContent.stItemValue.dwItemID);
                                    // The local transform is reset after parenting, so each item
                                    // starts at the grid's origin before Reposition lays them out.
                                    item.transform.parent = ItemGrid.transform;
                                    item.transform.localPosition = Vector3.zero;
                                    item.transform.localRotation = Quaternion.identity;
                                    item.transform.localScale = Vector3.one;
                                }
                            }
                        }

                        ItemGrid.Reposition();
                    }
                    break;
                }
            }
        }
    }

    private void OnClose()
    {
        Destroy(gameObject);
    }
}
