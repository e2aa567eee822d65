/*
 * Shows the activation conditions for the car held in the static m_carSelected, one cloned row per
 * condition, along with the trophy cost and an activate button. RebuildWidget hides the menu and
 * requests config while it isn't ready; otherwise RefreshTCarActiveCond destroys the old rows and
 * rebuilds them from the config. Clicking a row whose condition failed selects a related car and
 * switches the view to the garage. OnActive checks the conditions and trophies before sending the
 * activation request.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuTCarActive : MenuComponent<MenuTCarActive>
{
    public UIGrid m_Grid;
    public UIPanel m_Panel;

    public UILabel m_LabelCost;

    public GameObject ActiveBtn;

    /// <summary>
    /// Cached from the config at each refresh and checked by OnActive against the player's
    /// trophies.
    /// </summary>
    private uint m_ActiveCost;

    List<GameObject> m_ItemList = new List<GameObject>();

    /// <summary>
    /// Static, so callers set the car before the menu rebuilds, and every instance shares it.
    /// </summary>
    public static uint m_carSelected = 0;

    void Reset()
    {
        foreach (GameObject obj in m_ItemList)
        {
            // Destroy is deferred until the end of the frame, so detaching first removes the row
            // from the grid right away, before the next Reposition.
            obj.transform.parent = null;
            Destroy(obj);
        }
        m_ItemList.Clear();
    }

    public override void RebuildWidget()
    {
        if (!ssActiveTransformCarCfg.m_bConfigReady)
        {
            // While config is missing, the menu deactivates itself and requests the config instead
            // of building rows.
            gameObject.SetActiveRecursively(false);
            ssActiveTransformCarCfg.ReqGetTCarActiveCfg();
            return;
        }

        RefreshTCarActiveCond();
    }

    // refresh
    void RefreshTCarActiveCond()
    {
        Reset();

        // Clears the shared used-cars list before any new row is initialised.
        ssActiveTransformCarCfg.ClearCarsUsedList();

        Protocol.TCarActiveCfg cfgAct = ssActiveTransformCarCfg.GetTCarActiveCfg(m_carSelected);
        if (cfgAct != null)
        {
            // Creates one row per configured condition. Each row gets index i as its name and as
            // its Init argument.
            for (uint i=0; i<cfgAct.bCondNum; i++)
            {
                GameObject newObj = Instantiate(Resources.Load("UI/Garage/ItemTCarActive")) as GameObject;
                newObj.transform.parent = m_Grid.transform;
                newObj.transform.localScale = Vector3.one;
                newObj.transform.localPosition = Vector3.zero;

                UIButtonMessage[] msgs = newObj.GetComponentsInChildren<UIButtonMessage>();
                foreach (var msg in msgs)
                {
                    msg.target = gameObject;
                }

                newObj.name = i.ToString();

                newObj.GetComponent<ItemTCarActive>().Init(cfgAct.astTCarActiveCondCfg[i], i);
                m_ItemList.Add(newObj);
            }

            m_Grid.Reposition();

            // label cost
            m_ActiveCost = cfgAct.dwConsumeTrophy;
            m_LabelCost.text = m_ActiveCost.ToString();

            // The activate button is shown only when the player doesn't already have the selected
            // car.
            if (ssVehicleData.QueryVehicleInfo(m_carSelected) != null)
            {
                ShowActiveBtn(false);
            }
            else
            {
                ShowActiveBtn(true);
            }
        }
    }

    void OnActive()
    {
        // 条件是否满足
        if (!ssActiveTransformCarCfg.IsTransformCarCanActive(m_carSelected))
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("TCarActive_CannotActive"));
            return;
        }

        // 资源是否满足
        if (!ssItemData.CanAffordCost((Protocol.ENMPAYTYPE)AllEnum.ActivityItemType.TROPHY, (int)m_ActiveCost))
        {
            return;
        }

        ssActiveTransformCarCfg.ReqTCarActive(m_carSelected);
    }

    void OnSelectItem(GameObject sender)
    {
        ItemTCarActive objItem = sender.transform.GetComponent<ItemTCarActive>();
        if (objItem)
        {
            Protocol.TCarActiveCondCfg config = objItem.m_condCfg;
            if (config != null)
            {
                // Each row's condition state decides where a click goes. Met states and unknown
                // states fall to default and do nothing.
                switch (objItem.m_state)
                {
                    case ssActiveTransformCarCfg.TCarActiveCondMetState.ZeroCar_Fail:
                        // A non-zero jump car is selected first. Either way, the current UI state
                        // is saved to MenuTopNav.m_StateFrom and the view switches to the garage.
                        if (config.dwJumpCarID > 0)
                        {
                            Garage.Instance.SelectCar(config.dwJumpCarID);
                        }

                        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
                        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);

                        break;
                    case ssActiveTransformCarCfg.TCarActiveCondMetState.MoreCar_Fail:
                    case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_RefitLevelLow:
                    case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_RateLow:
                    case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_NotHave:
                    case ssActiveTransformCarCfg.TCarActiveCondMetState.OneCar_Fail_PeriodCarCannotUse:

                        // The other failure states select the lowest car ID listed in the
                        // condition, if there is one.
                        uint carID = GetCarID(config);
                        if (carID > 0)
                        {
                            Garage.Instance.SelectCar(carID);
                        }

                        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
                        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    
                        break;
                    default:
                        break;
                }
            }   
        }
    }

    /// <summary>
    /// Returns the smallest of the first bLimitCarNum IDs, or 0 when none are listed. For example,
    /// [305, 120, 410] gives 120.
    /// </summary>
    uint GetCarID(Protocol.TCarActiveCondCfg config)
    {
        uint carID = 0;
        if (config.bLimitCarNum >= 1)
        {
            carID = config.LimitCarIDArray[0];
            for (int i = 0; i < config.bLimitCarNum; i++)
            {
                if (carID > config.LimitCarIDArray[i])
                {
                    carID = config.LimitCarIDArray[i];
                }
            }
        }

        return carID;
    }

    protected override void AfterInvisible()
    {
        // When the menu is hidden, the garage mech goes back to its default colour.
        Garage.Instance.RefreshMechDefaultColor();
    }

    public void ShowActiveBtn(bool bShow)
    {
        // Skips showing or hiding when no button is assigned.
        if (ActiveBtn)
        {
            ActiveBtn.SetActive(bShow);
        }
    }
}
