/*
 * Shows the daily vehicle-part purchase panel: chances left, the currency and cost of one
 * purchase, and the amount gained. It also handles the buy click and its response. The first click
 * shows a confirmation whose OK calls the same handler again, and only then is the purchase
 * request sent. The response spawns a combo result widget ranked by the configured boost
 * thresholds, then refreshes the top nav, this panel and the skill menu's part count.
 */
using UnityEngine;
public class MenuVehicleParts : MonoBehaviour
{
    //每天配件刷新内容
    public UILabel LeftDescLabel;
    public UILabel CostLabel;
    public UILabel ResultLabel;
    public Transform BuyButtonRoot;

    //购买获得东西时要加载的
    public Transform FG;
    public SearchPointResult ComboPerfab;

    public Transform BuyInfoRoot;
    //消耗
    public GameObject ThrophyIcon;
    public GameObject GoldIcon;

    public UILabel NoMoreLabel;

    /// <summary>
    /// While true, a buy click only shows a confirmation popup. The popup's OK re-enters
    /// OnReqBuyVehiclePart after the flag has been cleared, so later buys in this component's
    /// lifetime skip the prompt.
    /// </summary>
    public bool m_bFirstTimeBuy = true ;

    public void Refresh()
    {
        int TotalNumber = ssTCarInfo.GetTotalBuyChanceNumber();
        Protocol.TCarPartOneBuyCfg BuyCfg = ssTCarInfo.GetCurrentCarPartBuyCfg();
        // Example: with 3 chances and 3 already bought today, buying is unavailable. The info is
        // hidden, the button switches to Disable and the no-more label shows.
        bool bAvailableToBuy = TotalNumber > ssPlayerInfo.TodayTCarPartBuyNum;

        ssUtil.SetObjActive(BuyInfoRoot, bAvailableToBuy);

        if (bAvailableToBuy && BuyCfg != null)
        {
            ssUtil.SetObjActive(ThrophyIcon, BuyCfg.dwConsumeTrophy != 0);
            ssUtil.SetObjActive(GoldIcon, BuyCfg.dwConsumeGold != 0);

            if (CostLabel != null)
            {
                if (BuyCfg.dwConsumeTrophy > 0)
                {
                    CostLabel.text = "X" + BuyCfg.dwConsumeTrophy;
                }
                if (BuyCfg.dwConsumeGold > 0)
                {
                    CostLabel.text = "X" + BuyCfg.dwConsumeGold;
                }
            }

            if (ResultLabel != null)
            {
                ResultLabel.text = "X" + BuyCfg.dwItemValue;
            }
        }

        if (BuyButtonRoot != null)
        {
            ssUtil.SetObjActive(BuyButtonRoot.Find("Enable"), bAvailableToBuy);
            ssUtil.SetObjActive(BuyButtonRoot.Find("Disable"), !bAvailableToBuy);
        }

        if (NoMoreLabel != null)
        {
            ssUtil.SetObjActive(NoMoreLabel.transform, !bAvailableToBuy);
            NoMoreLabel.text = Localization.instance.Get("VehiclePartObtain_NoLeftDesc");
        }

        if (LeftDescLabel != null)
        {
            ssUtil.SetObjActive(LeftDescLabel.transform, bAvailableToBuy);

            // Example: 5 total chances with 2 bought gives 3, formatted as remaining out of total.
            int LeftChance = ssTCarInfo.GetTotalBuyChanceNumber() - ssPlayerInfo.TodayTCarPartBuyNum;
            LeftDescLabel.text = string.Format(Localization.instance.Get("VehiclePartObtain_LeftDesc"), LeftChance, TotalNumber);
        }
    }

    public void OnReqBuyVehiclePart()
    {
        if (ssTCarInfo.m_STTCarPartCfg != null)
        {
            Protocol.TCarPartOneBuyCfg BuyCfg = ssTCarInfo.GetCurrentCarPartBuyCfg();

            if (BuyCfg != null)
            {
                // When ConsumeCheck fails, the method returns without a popup or request.
                if (ssUtil.ConsumeCheck(BuyCfg.dwConsumeGold, BuyCfg.dwConsumeTrophy))
                {
                    if (m_bFirstTimeBuy)
                    {
                        if (BuyCfg.dwConsumeTrophy > 0)
                        {
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,new MenuPopUp.DelegateOKCancelCallBack(OnReqBuyVehiclePart), null, string.Format(Localization.instance.Get("ConfirmCostTrophyBuyVehiclePart"), BuyCfg.dwConsumeTrophy));
                        }
                        if (BuyCfg.dwConsumeGold > 0)
                        {
                            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,new MenuPopUp.DelegateOKCancelCallBack( OnReqBuyVehiclePart), null, string.Format(Localization.instance.Get("ConfirmCostGoldBuyVehiclePart"), BuyCfg.dwConsumeGold));
                        }
                        // Cleared before returning, so the popup's OK callback reaches
                        // ReqBuyTCarPart this time.
                        m_bFirstTimeBuy = false;
                        return;
                    }
                }
                else
                {
                    return;
                }
            }
        }

        ssTCarInfo.ReqBuyTCarPart(this);
    }

    public void OnResBuyVehiclePart(uint baseNumber, int comboRatio)
    {
        //获得配件的东东
        if (ComboPerfab != null)
        {
            SearchPointResult item = Instantiate(ComboPerfab) as SearchPointResult;

            if (item != null)
            {
                ssUtil.Attach2Parent(item.transform, FG);

                if (ssTCarInfo.m_STTCarPartCfg != null)
                {
                    // Rank of the combo result: 0 below the small boost value, 1 from the small
                    // value, 2 from the big value. For example, with small 2 and big 5, a
                    // comboRatio of 3 gives 1.
                    int type = 0;
                    if (comboRatio >= ssTCarInfo.m_STTCarPartCfg.bBigBoostValue)
                    {
                        type = 2;
                    }
                    else if (comboRatio >= ssTCarInfo.m_STTCarPartCfg.bSmallBoostValue)
                    {
                        type = 1;
                    }

                    item.Init(type, baseNumber, comboRatio);
                }
            }
        }

        // The top nav is refreshed for the spent currency, then this panel for the new purchase
        // count.
        MenuComponent<MenuTopNav>.Refresh();

        Refresh();

        if (MenuComponent<MenuSkill>.Instance)
        {
            MenuComponent<MenuSkill>.Instance.ReflashPartNum();
        }
    }

    /// <summary>
    /// Destroys the whole panel object, not just this component.
    /// </summary>
    public void OnClose()
    {
        Destroy(gameObject);
    }

}
