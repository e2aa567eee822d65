/*
 * Shows one item per fire seed, sends the upgrade request and plays effects when the response
 * comes. Both RebuildWidget and the response handler init each item with its own info and the info
 * of the seed before it. The update button and tip show whether all seeds are at max level and
 * whether any can upgrade. OnOpenDebrisObtain opens the debris search menu with its back target
 * set to this menu.
 */
using UnityEngine;
using Protocol;
public class MenuFireSeedProperty : MenuComponent <MenuFireSeedProperty>
{
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.CHOOSE_CAR;

    public Transform Center;
    public Transform CanUpdateTip;
    public Transform UpdateBtnRoot;

    public string FireSeedDebrisNumEnoughColor = "[00FF00]";
    public string FireSeedDebrisNumNotEnoughColor = "[FF0000]";

    public ItemFireSeedProperty[] ItemArrays = new ItemFireSeedProperty[0];

    /// <summary>
    /// Binds items to seed IDs by 1-based index. Previous only advances on non-null items, so the
    /// first non-null item gets null and each later one gets the info of the last non-null item
    /// before it.
    /// </summary>
    public override void RebuildWidget()
    {
        RefreshUpdateBtn();

        if (ItemArrays != null)
        {
            FireInfo previous = null;
            for (int i = 0; i < ItemArrays.Length; ++i)
            {
                ItemFireSeedProperty cur = ItemArrays[i];
                if (cur != null)
                {
                    uint curFireSeedID = ssFireSeedData.GetFireSeedIDByIndex(i + 1);
                    FireInfo curInfo = ssFireSeedData.GetFireSeedInfo(curFireSeedID);
                    cur.Init(curInfo, previous);
                    previous = curInfo;
                }
            }
        }
    }

    public void OnReqUpdateFireSeed()
    {
        ssFireSeedData.ReqUpGradeFire();
    }

    /// <summary>
    /// Matches each item to an upgrade entry by ID among the first wUpGradeNum entries. The
    /// previous seed's info is looked up by ID minus one, with the response passed in. oldInfo must
    /// still hold the pre-upgrade level for the effect delta: level 3 to 5 plays an effect of 2.
    /// Items that were not upgraded play the unable effect only when debris is short.
    /// </summary>
    public void OnResUpdateFireSeed(CSResUpGradeFirePara para)
    {
        // 界面显示 .. 有变动则更新界面 ( 不要求和特效有关 )
        if (para != null)
        {
            for (int i = 0; i < ItemArrays.Length; ++i)
            {
                ItemFireSeedProperty curItem = ItemArrays[i];
                if (curItem != null)
                {
                    bool IsUpdate = false;
                    for (int updateIndex = 0; updateIndex < para.wUpGradeNum; ++updateIndex)
                    {
                        FireInfo curInfo = para.astUpGradeArray[updateIndex];
                        if (curItem.FireSeedID == curInfo.dwFireID)
                        {
                            FireInfo oldInfo = ssFireSeedData.GetFireSeedInfo(curItem.FireSeedID);

                            // get previous
                            FireInfo previous = ssFireSeedData.GetFireSeedInfo(curItem.FireSeedID - 1, para);

                            // init
                            curItem.Init(curInfo, previous);
                            // effect
                            curItem.PlayUpdateEffect(curInfo.wFireLevel - oldInfo.wFireLevel);
                            IsUpdate = true;
                            break;
                        }
                    }

                    if (!IsUpdate)
                    {
                        ssFireSeedData.CanFireSeedUpdateResult cause = ssFireSeedData.CanFireSeedUpdate(curItem.FireSeedID);
                        if (cause == ssFireSeedData.CanFireSeedUpdateResult.RESULT_NOT_ENOUGH_DEBRIS)
                        {
                            curItem.PlayUnableUpdateEffect();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// The Enable and Disable children always show opposite results of the all-max check. The tip
    /// follows the can-any-upgrade check.
    /// </summary>
    public void RefreshUpdateBtn()
    {
        if (UpdateBtnRoot != null)
        {
            ssUtil.SetObjActive(UpdateBtnRoot.Find("Enable"), !ssFireSeedData.IsFireSeedAllMaxLevel());
            ssUtil.SetObjActive(UpdateBtnRoot.Find("Disable"), ssFireSeedData.IsFireSeedAllMaxLevel());
        }
        ssUtil.SetObjActive(CanUpdateTip, ssFireSeedData.CanAnyFireSeedUpdate());
    }

    /// <summary>
    ///  寻宝碎片
    /// </summary>
    public void OnOpenDebrisObtain()
    {
        // Set before the state switch, so the search menu's back target is this menu.
        MenuFireSeedObtain.m_BackTo = ViewGarage.UIState.MENU_FIRE_SEED_PROPERTY;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_FIRE_SEED_OBTAIN);
    }
}
