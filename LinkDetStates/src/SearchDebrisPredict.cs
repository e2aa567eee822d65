/*
 * Fills a preview panel for one debris-search place: its localized name, whether the fire seed
 * that unlocks it has a level above zero, and a grid of the fragment items the place lists. Init
 * reads the common fire config and the player's place record and does nothing when either is
 * missing. InitPlaceDebrisItems then scans the config's place table for that place and spawns one
 * CommonGridItem for each fragment entry.
 */
using UnityEngine;
using Protocol;
using SSRes;

public class SearchDebrisPredict : MonoBehaviour {
    public UILabel PlaceNameLabel;
    public UILabel UnLockLabel;
    public UIGrid ItemGrid;
    public CommonGridItem ItemPerfab;

    public void Init(byte PlaceID)
    {
        FireComCfg cfg = ssFireSeedData.GetFireComCfg();
        FireSeedPlace placeCfg = ssPlayerProfile.Instance.GetFireSeedPlace(PlaceID);

        if (placeCfg != null && cfg != null)
        {
            if (PlaceNameLabel != null)
            {
                PlaceNameLabel.text = Localization.instance.Get("FireSeedDebrisPlace" + PlaceID);
            }
            if (UnLockLabel != null)
            {
                FireInfo fireLockInfo = ssFireSeedData.GetFireSeedInfo(placeCfg.dwUnLockFireSeedID);
                if (fireLockInfo != null)
                {
                    // A level above zero counts as unlocked. Otherwise the localized template is
                    // formatted with the name of the seed still needed.
                    if (fireLockInfo.wFireLevel > 0)
                    {
                        UnLockLabel.text = string.Format(Localization.instance.Get("SearchPredictUnLocked"));
                    }
                    else
                    {
                        string itemName = ssUtil.GetThingItemName(placeCfg.dwUnLockFireSeedID);
                        UnLockLabel.text = string.Format(Localization.instance.Get("SearchPredictUnLock"), itemName);
                    }
                }
            }
            InitPlaceDebrisItems(PlaceID, cfg);
        }
    }

    void InitPlaceDebrisItems(byte PlaceID, FireComCfg comCfg)
    {
        if (ItemGrid != null && comCfg != null)
        {
            // Only the first bPlaceNum slots of the array are read, and the break below stops at
            // the first entry whose bPlaceID matches.
            for (int i = 0; i < comCfg.bPlaceNum; ++i)
            {
                FirePlaceCostOutEntry placeOutEntry = comCfg.astPlaceCostOutArray[i];
                if (placeOutEntry != null && placeOutEntry.bPlaceID == PlaceID)
                {
                    if (ItemPerfab != null)
                    {
                        for (int j = 0; j < placeOutEntry.bFragOutEntryNum; ++j)
                        {
                            FireFragOutEntry fragOutEntry = placeOutEntry.astFragOutEntryArray[j];
                            if (fragOutEntry != null)
                            {
                                CommonGridItem gridItem = GameObject.Instantiate(ItemPerfab) as CommonGridItem;
                                if (gridItem != null)
                                {
                                    gridItem.Init(fragOutEntry.dwFragID);
                                    // Each spawned item is put under the grid with its local
                                    // position, rotation and scale reset, so Reposition lays it
                                    // out from a known state.
                                    gridItem.transform.parent = ItemGrid.transform;
                                    gridItem.transform.localPosition = Vector3.zero;
                                    gridItem.transform.localRotation = Quaternion.identity;
                                    gridItem.transform.localScale = Vector3.one;
                                }
                            }
                        }
                        // Called once, after all items for the place are added, so the grid
                        // arranges them in a single pass.
                        ItemGrid.Reposition();
                    }
                    break;
                }
            }
        }
    }

    void OnClose()
    {
        GameObject.Destroy(this.gameObject);
    }
}
