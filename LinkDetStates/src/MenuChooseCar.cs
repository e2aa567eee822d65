/*
 * Garage menu for choosing a car, a racer and, in IR mode, the car's PVP skill slot before a
 * match. RebuildWidget clears the grid and fills it either with pooled items for each owned
 * vehicle, sorted by Garage.SortCars, or with instantiated items for racers that pass ownership,
 * platform and validity checks; m_ShowType picks which, and OnCarList and OnRacerList switch it
 * and call Refresh. Item checkboxes share the grid as radio root, and clicks come back through
 * OnCarSelect or OnChooseRacer. OnConfirm and the other buttons move ViewGarage to another state,
 * OnConfirm to the one stored in the static m_Goto.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Protocol;

public class MenuChooseCar : MenuComponent<MenuChooseCar>
{
    /// <summary>
    /// Which list the grid shows; CAR is the default value, so a new menu starts with cars.
    /// </summary>
    enum LIST_TYPE
    {
        CAR = 0,
        RACER,
    }

    const float curPanelTotal = -50f;
    const float startLocalY = -50f;


    public UIDraggablePanel m_CarListPanel;
    public UIGrid m_uiGrid;
    public GemNotch[] m_objGemsNotch;
    public PrefabCfg m_ItemChooseCar;
    public GameObject m_ItemChooseRacer;
    public GameObject m_RacerButton;
    public GameObject m_SkillSlot1;
    public GameObject m_SkillSlot2;

    public GameObject m_Light1;
    public GameObject m_Light2;
    public GameObject m_Gems;
    public GameObject m_PVPSkill;
    
    /// <summary>
    /// State OnConfirm switches to; the shop and IR matching targets get extra setup there.
    /// </summary>
    public static ViewGarage.UIState m_Goto;
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.HOME;

    /// <summary>
    /// Last car passed to OnCarSelect, compared by reference to skip repeat selections; while null,
    /// RebuildWidget leaves the gem and skill area untouched.
    /// </summary>
    ItemCarAtlas curSelectCar;

    List<GameObject> m_List = new List<GameObject>();
    private LIST_TYPE m_ShowType;
    private SSRes.VehicleParam curVehiclePara;
    /// <summary>
    /// Grid index of the player's car, parsed from the item name given during the car build.
    /// </summary>
    private int m_SelfIndex;

    void Awake()
    {
        // Prepares the car item pool before RebuildWidget allocates from it.
        m_ItemChooseCar.Init();
    }

    public override void RebuildWidget()
    {
        ssObjectPool pool = null;
        // Items carrying ssObjectPool go back to their pool; all others are destroyed.
        foreach (GameObject obj in m_List)
        {
            // Detached first so Reposition later in this call doesn't lay out items that are only
            // pooled or pending destruction.
            obj.transform.parent = null;

            pool = obj.GetComponent<ssObjectPool>();
            if (pool != null)
            {
                pool.Recycle();
            }
            else
            {
                GameObject.Destroy(obj);
            }
        }

        m_List.Clear();
        GameObject item = null;
        ItemCarAtlas car = null;
        UICheckbox itemSelect = null;
        if (m_ShowType == LIST_TYPE.CAR)
        {
            m_Light1.SetActiveRecursively(true);
            m_Light2.SetActiveRecursively(false);
            List<uint> carIdList = new List<uint>();
            // Only vehicles present both in the global vehicle list and in the player's vehicle
            // data are listed.
            foreach (KeyValuePair<uint, ssVehicleInfo> kvp in ssVehicleData.m_VehicleList)
            {
                if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(kvp.Key))
                {
                    carIdList.Add(kvp.Key);
                }
                
            }
            carIdList.Sort(Garage.Instance.SortCars);
            int i = 0;
            foreach (uint id in carIdList)
            {
                ssVehicleInfo info = ssVehicleData.m_VehicleList[id];
                item = m_ItemChooseCar.pool.Alloc();
                // Car items are named by list position "0", "1", ..., so the match found by
                // GetSelfItem can be turned back into m_SelfIndex.
                item.name = i.ToString();
                if (item)
                {
                    item.transform.parent = m_uiGrid.transform;
                    item.transform.localPosition = Vector3.zero;
                    item.transform.localScale = Vector3.one;

                    itemSelect = item.GetComponent<UICheckbox>();
                    if (itemSelect != null)
                    {
                        // Every car starts unchecked without firing events; the player's car is
                        // checked after the loop.
                        itemSelect.SetNoNotify(false);
                        itemSelect.radioButtonRoot = m_uiGrid.transform;
                    }

                    car = item.GetComponent<ItemCarAtlas>();
                    if (car != null)
                    {
                        car.Init(info);
                        // Selection events from the item go to this menu and arrive at
                        // OnCarSelect.
                        car.m_selectEventReceiver = this.gameObject;
                    }

                    m_List.Add(item);
                    
                }
                i++;
            }

            // Re-selects the garage's current car: OnClickItem runs the item's own click handling,
            // then its checkbox is ticked without notification.
            GameObject target = GetSelfItem();
            if (target)
            {
                m_SelfIndex = int.Parse(target.name);
                target.SendMessage("OnClickItem", this.gameObject);
                target.GetComponent<UICheckbox>().SetNoNotify(true);
            }
        }
        else
        {
            m_Light1.SetActiveRecursively(false);
            m_Light2.SetActiveRecursively(true);
            List<ssPlayerProfile.RacerPriority> racerPri = ssPlayerProfile.Instance.m_RacerPriority;
            int i = 0;
            foreach (ssPlayerProfile.RacerPriority rp in racerPri)
            {
                    SSRes.Commodity info = ssPlayerProfile.Instance.GetCommodity((uint)rp.id);
                    // A racer is listed only if it has a commodity entry, appears in the player's
                    // thing data, may be shown on this platform, and is in m_RacerList with
                    // m_ValidTime equal to -1.
                    if (info != null
                        && ssGame.Instance.m_PlayerProfile.m_ThingData.ContainsKey((uint)rp.id)
                        && ssUtil.CanShowThisPlatForm(info.dwSaleTag)
                        && ssPlayerInfo.m_RacerList.ContainsKey((uint)rp.id)
                        && ssPlayerInfo.m_RacerList[(uint)rp.id].m_ValidTime == -1)
                    {
                        item = (GameObject)GameObject.Instantiate(m_ItemChooseRacer);
                        // Racer items are named by racer id, which OnChooseRacer parses back.
                        item.name = rp.id.ToString();
                        if (item)
                        {
                            item.transform.parent = m_uiGrid.transform;
                            item.transform.localPosition = Vector3.zero;
                            item.transform.localScale = Vector3.one;

                            UISprite icon = item.transform.FindChild("Icon").GetComponent<UISprite>();
                            UILabel nameLabel = item.transform.FindChild("Name").GetComponent<UILabel>();
                            UILabel lvLabel = item.transform.FindChild("Lv").GetComponent<UILabel>();
                            UILabel desLabel = item.transform.FindChild("Dis").GetComponent<UILabel>();
                            icon.spriteName = "QuickRacer" + rp.id.ToString();
                            nameLabel.text = ssUtil.GetRacerName(rp.id);
                            RacerInfo racerInfo = ssPlayerInfo.Instance.GetRacerRTInfo((uint)rp.id);
                            int lv = 1;
                            if (racerInfo != null)
                            {
                                lv = racerInfo.bLevel;
                            }
                            // The label shows bLevel minus one, and 1 is assumed without runtime
                            // info, so such a racer reads "Lv:0".
                            lvLabel.text = "Lv:" + (lv - 1).ToString();
                            desLabel.text = ssUtil.GetCommodityDesc(rp.id);

                            itemSelect = item.GetComponent<UICheckbox>();
                            if (itemSelect != null)
                            {
                                // Only the current racer starts checked.
                                if (ssPlayerInfo.CurRacerID == rp.id)
                                {
                                    itemSelect.SetNoNotify(true);
                                }
                                else
                                {
                                    itemSelect.SetNoNotify(false);
                                }
                                itemSelect.radioButtonRoot = m_uiGrid.transform;
                            }

                            m_List.Add(item);
                            i++;
                        }
                    }
            }
            // Points every button in the grid at this menu so racer clicks reach OnChooseRacer.
            UIButtonMessage[] btns = m_uiGrid.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage btn in btns)
            {
                btn.target = this.gameObject;
            }
        }
        m_uiGrid.Reposition();

        // Removes any SpringPanel at once so it can't move the panel after the bounds restriction
        // below.
        DestroyImmediate(m_CarListPanel.GetComponent<SpringPanel>());
        m_CarListPanel.RestrictWithinBounds(true);
        // Outside IR mode gems and PVP skills are hidden; in IR the PVP slots are refreshed for
        // the last selected car. Gems are hidden in both cases.
        if (curSelectCar != null)
        {
            if (ssPlayerInfo.m_RaceMode != GameMode.IR)
            {
                m_Gems.SetActiveRecursively(false);
                m_PVPSkill.SetActiveRecursively(false);
            }
            else
            {
                m_Gems.SetActiveRecursively(false);
                m_PVPSkill.SetActiveRecursively(true);
                SSRes.VehicleParam paras = ssPlayerProfile.Instance.GetVehicleParam(curSelectCar.m_carID);
                RefreshPVPSkillSlot(paras);
            }
        }
        // The icon name is "QuickRacer" followed by the racer id, so id 3 gives QuickRacer3.
        m_RacerButton.transform.Find("Racer").GetComponent<UISprite>().spriteName = "QuickRacer" + ssPlayerInfo.CurRacerID.ToString();
    }

    private void RefreshPVPSkillSlot(SSRes.VehicleParam para)
    {
        // Both slots are hidden first and shown again only for a slot type above zero; a null para
        // leaves both hidden and keeps the previous curVehiclePara.
        m_SkillSlot1.SetActiveRecursively(false);
        m_SkillSlot2.SetActiveRecursively(false);
        if (para != null)
        {
            curVehiclePara = para;

            if (para.bPVPSlot1Type > 0)
            {
                MenuGarageMod.RefreshPVPSkillType(m_SkillSlot1, 0, para.bPVPSlot1Type);
            }

            if (para.bPVPSlot2Type > 0)
            {
                MenuGarageMod.RefreshPVPSkillType(m_SkillSlot2, 1, para.bPVPSlot2Type);
            }
        }
    }

    private void OnSelectPVPSkillSlot(GameObject sender)
    {
        if (curVehiclePara != null)
        {
            // Parses the digits after the first four characters of the button name; 1 maps to slot
            // 0 and 2 to slot 1, while other values keep the previous slot and skill type.
            uint id = uint.Parse(sender.name.Substring(4));

            if (id == 1)
            {
                ssPlayerInfo.CurVehiclePVPSkillSlot = 0;
                irPVPPlayerInfo.m_SkillSlotType = curVehiclePara.bPVPSlot1Type;
            }
            else if (id == 2)
            {
                ssPlayerInfo.CurVehiclePVPSkillSlot = 1;
                irPVPPlayerInfo.m_SkillSlotType = curVehiclePara.bPVPSlot2Type;
            }
            // The selected skill is looked up for the current vehicle and slot before the skill
            // list opens, so SetSkillPage works with it.
            irPVPSkillData.m_SelectedSkillID = irPVPPlayerInfo.GetSkillIDOnSlot(ssPlayerInfo.CurVehicleID, ssPlayerInfo.CurVehiclePVPSkillSlot);

            MenuComponent<irMenuSkillList>.Instance.SetSkillPage();
            // The skill list returns to the garage state that is current when it opens.
            irMenuSkillList.m_BackTo = ViewGarage.m_CurrentUIState;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_SKILLLIST_IR);
        }
    }

    /// <summary>
    /// Fills each GemNotch from the vehicle's flags: bit i of m_gemsNotchTurnOnFlag marks notch i
    /// owned, bit i of the rate-based notch flag marks it punchable, and a nonzero instance id
    /// marks a gem, so a turn-on flag of 0b101 owns notches 0 and 2. An unknown cid changes
    /// nothing.
    /// </summary>
    void ReflashGemPanel(uint cid)
    {
        ssVehicleInfo vInfo = null;
        if (ssVehicleData.m_VehicleList.ContainsKey(cid))
        {
            vInfo = ssVehicleData.m_VehicleList[cid];
        }
        if (vInfo != null)
        {
            for (int i = 0; i < m_objGemsNotch.Length; i++ )
            {
                SSRes.VehicleParam cInfo = null;
                // Stays 0, making no notch punchable, when the player has no data for this
                // vehicle.
                ushort notchFlag = 0;
                if (ssPlayerProfile.Instance.m_VehicleData.TryGetValue(vInfo.ID, out cInfo))
                {
                    notchFlag = GemsDataManager.Instance.GetCarNotchFlag((byte)cInfo.chRate);
                }
                m_objGemsNotch[i].m_notchType = (byte)i;
                m_objGemsNotch[i].m_bOwn = (((int)vInfo.m_gemsNotchTurnOnFlag >> i) & 1) == 1;
                m_objGemsNotch[i].m_bCanPunch = (((int)notchFlag >> i) & 1) == 1;
                m_objGemsNotch[i].m_bHasGem = vInfo.m_gemsInstanceIDs[i] != 0ul;
                if (m_objGemsNotch[i].m_bHasGem)
                {
                    m_objGemsNotch[i].gemsInstanceID = vInfo.m_gemsInstanceIDs[i];
                }
                else
                {
                    m_objGemsNotch[i].gemsInstanceID = 0;
                }
            }
            SSRes.CombatValueCfg[] arrryCfg = ssPlayerProfile.Instance.GetJewelCombatValueCfgByCombatValue(GemsDataManager.Instance.CurrentCombatValue);
        }
    }


    GameObject GetSelfItem()
    {
        // Expects every grid child to carry ItemCarAtlas, which holds for the car list; returns
        // null when no child matches the garage's current car.
        foreach (Transform child in m_uiGrid.gameObject.transform)
        {
            if (Garage.Instance.m_CurrentSelectedCarID == child.GetComponent<ItemCarAtlas>().m_carID)
            {
                return child.gameObject;
            }
        }
        return null;
    }

    void OnCarSelect(ItemCarAtlas item)
    {
        // Picking the item that is already selected does nothing.
        if (curSelectCar == item)
        {
            return;
        }

        curSelectCar = item;
        Garage.Instance.SelectCar(item.m_carID);
        // In PVP mode the newly selected garage car is transformed at once; SendMessage needs no
        // receiver here.
        if (ssPlayerInfo.m_RaceMode == GameMode.PVP)
            Garage.Instance.m_CurrentCar.SendMessage("ImmediatelyTransform", false, SendMessageOptions.DontRequireReceiver);

        // The skill slots are refreshed only in IR mode.
        if (ssPlayerInfo.m_RaceMode != GameMode.IR)
        {
            return;
        }
        SSRes.VehicleParam paras = ssPlayerProfile.Instance.GetVehicleParam(curSelectCar.m_carID);
        RefreshPVPSkillSlot(paras);
    }

    void OnNotchSelect(GameObject notch)
    {
        // The gems menu is told to return here before the state changes.
        MenuComponent<MenuGems>.Instance.m_BackTo = ViewGarage.UIState.CHOOSE_CAR;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
    }


    void OnDestroy()
    {
        // Items still listed are detached and destroyed, pooled ones included, since nothing is
        // recycled here.
        foreach (GameObject obj in m_List)
        {
            if (obj)
            {
                obj.transform.parent = null;
            }
            GameObject.Destroy(obj);
        }

    }

    /// <summary>
    /// Same search as GetSelfItem, for a given car id; null when no child matches.
    /// </summary>
    GameObject GetTargetCar(uint carID)
    {
        foreach (Transform child in m_uiGrid.gameObject.transform)
        {
            if (carID == child.GetComponent<ItemCarAtlas>().m_carID)
            {
                return child.gameObject;
            }
        }
        return null;
    }
    void OnRefit()
    {
        // The garage is told to return here.
        MenuGarage.m_BackTo = ViewGarage.UIState.CHOOSE_CAR;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    }
    void OnConfirm()
    {
        TransScr.ReportEvent("btn_racer_begin", true);
        TransScr.TrackEventBegin("begin_racer_match", string.Empty);

        // The shop gets this menu as its back state, and IR PVP matching first sends the
        // multi-match request; any other m_Goto only changes state.
        if (m_Goto == ViewGarage.UIState.SHOP)
            MenuShop.m_BackTo = ViewGarage.UIState.CHOOSE_CAR;
        else if (m_Goto == ViewGarage.UIState.MENU_PVP_MATCH_IR)
            irPVPMatchData.ReqMulMatching();

        ViewGarage.Instance.SetUIState(m_Goto);

    }

    void OnRacer()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.RACER);
    }

    void OnCarList()
    {
        // Asking for the list already shown skips the rebuild.
        if (m_ShowType == LIST_TYPE.CAR)
        {
            return;
        }
        m_ShowType = LIST_TYPE.CAR;
        Refresh();
    }

    void OnRacerList()
    {
        if (m_ShowType == LIST_TYPE.RACER)
        {
            return;
        }
        m_ShowType = LIST_TYPE.RACER;
        Refresh();
    }

    void OnChooseRacer(GameObject sender)
    {
        // The sender's name must be a racer id, as set when the racer items are built.
        uint id = uint.Parse(sender.name);
        ssPlayerInfo.CurRacerID = id;

        m_RacerButton.transform.Find("Racer").GetComponent<UISprite>().spriteName = "QuickRacer" + ssPlayerInfo.CurRacerID.ToString();
    }

}
