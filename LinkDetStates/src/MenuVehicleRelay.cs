/*
 * Builds the relay-mode team picker, which has three parts: a scrolling grid of car items, a row
 * of numbered car slots, and skill icons that light up depending on which cars fill the slots.
 * RebuildWidget redraws all three from the static ssVehicleRelayData state. After that, the car,
 * slot and OK button handlers change that shared state and redraw only the parts it affects. Each
 * car item's button messages are pointed at this component so they reach these handlers. In guide
 * mode, help hands lead the player from a car to a slot to the OK button, and list dragging stays
 * off until the OK step.
 */
using UnityEngine;
using System.Collections.Generic;

public class MenuVehicleRelay : MenuComponent<MenuVehicleRelay>
{
    /// <summary>
    /// RefreshSkillList hides the children Skill1 through Skill4 before it shows the first
    /// bSkillNum of them.
    /// </summary>
    private const uint MAX_SKILL_NUM = 4;
    /// <summary>
    /// Scroll2StartPos writes this value and clipDeltaY into the panel's local y and clip-range y
    /// to put the list back at its start.
    /// </summary>
    private const float panelDeltaY = 0f;
    private const float clipDeltaY = -17.3f;
    public UIGrid m_Grid;
    public UIPanel m_Panel;

    public GameObject m_CarSlotList;
    public GameObject m_Skills;
    public PrefabCfg m_carListItem;
    public GameObject m_ButtonOK;
    public UIDraggablePanel m_draggablePanel;
    /// <summary>
    /// Holds the last non-assist car item that was tapped. It is stored before a warning popup
    /// opens, so OnGotoGarage or OnGemBag can focus that car if the player accepts.
    /// </summary>
    private GameObject m_CarSelect = null;

    //引导步骤
    private uint TipIdOnCar = 0;

    //缓存未上阵的已经分配好了UI对象的车辆
    private Dictionary<uint, GameObject> m_itemCarList = new Dictionary<uint, GameObject>();

    /// <summary>
    /// Initialising the prefab config here lets AddCar call pool.Alloc on it whenever RebuildWidget
    /// runs later.
    /// </summary>
    void Awake()
    {
        m_carListItem.Init();
    }

    /// <summary>
    /// The car list is built first because ShowGuideOnCar searches m_itemCarList. Dragging is
    /// switched off during the guide so the list can't scroll away from the highlighted car;
    /// ShowGuideOnButtonOK switches it back on.
    /// </summary>
    override public void RebuildWidget()
    {
        RefreshCarList();
        RefreshCarSlotList();
        RefreshSkillList();

        if (ssVehicleRelayData.m_NeedShowGuide)
        {
            ShowGuideOnCar();
            m_draggablePanel.enabled = false;
        }

        Scroll2StartPos();
    }

    /// <summary>
    /// Returns the previous items, then lays the grid out again with assist cars first and the
    /// player's own sorted cars after them. For example, with 2 assist cars and 3 own cars, the
    /// items are named "0" and "1" for the assist cars and "2" to "4" for the rest.
    /// </summary>
    private void RefreshCarList()
    {
        //将之前已经分配的对象回收
        ssObjectPool recycler = null;
        foreach (GameObject item in m_itemCarList.Values)
        {
            // Each item is detached from the grid before it is recycled or destroyed, so it no
            // longer sits under m_Grid when Reposition lays out the children.
            item.transform.parent = null;
            recycler = item.GetComponent<ssObjectPool>();
            if (recycler != null)
            {
                recycler.Recycle();
            }
            else
            {
                GameObject.Destroy(item);
            }
        }
        // After clearing, the dictionary holds only the items created in this pass.
        m_itemCarList.Clear();

        //先放助战的车
        int index = 0;
        if (null != ssVehicleRelayData.m_RelayModeCfg)
        {
            for (int i = 0; i < ssVehicleRelayData.m_RelayModeCfg.bAssistVehicleNum; i++)
            {
                AddCar(index, ssVehicleRelayData.m_RelayModeCfg.AssistVehicleIDArray[i]);
                index ++;
            }
        }

        //再放其他的车
        List<uint> cars = new List<uint>();
        // Unlike SortCarListWithAssistCar, this list keeps temporary cars. They are shown here,
        // but OnSelectCarItem refuses them when tapped.
        SortCarListWithoutAssistCar(ref cars);
        foreach (uint key in cars)
        {
            AddCar(index, key);
            index ++;
        }

        // The grid is laid out once, after every item has been parented under it.
        m_Grid.Reposition();
    }

    /// <summary>
    /// Takes an item from the prefab pool, parents it under the grid with zero position and unit
    /// scale, routes its button messages to this menu and fills it with the car's data.
    /// </summary>
    private void AddCar(int index, uint carID)
    {
        GameObject itemCar = null;
        UIPanel panelDes = null;
        ItemVehicleRelay item;

        //对象缓存中获取车辆列表子项资源
        itemCar = m_carListItem.pool.Alloc();
        itemCar.name = index.ToString();
        if (itemCar)
        {
            itemCar.transform.parent = m_Grid.transform;
            itemCar.transform.localPosition = Vector3.zero;
            itemCar.transform.localScale = Vector3.one;
            //因为预设中这些按钮的target是指向Prefab_Car预设根节点的，所以这里指向MenuVehicleRelay自己
            UIButtonMessage[] allEvents = itemCar.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage evt in allEvents)
            {
                evt.target = gameObject;
            }
            // Removing the item's own UIPanel lets its widgets be drawn and clipped by the list's
            // panel rather than by a separate panel.
            panelDes = itemCar.GetComponent<UIPanel>();
            if (panelDes != null)
            {
                NGUITools.Destroy(panelDes);
            }

            //显示数据
            item = itemCar.GetComponent<ItemVehicleRelay>();
            if (item != null)
            {
                item.Init(carID);
            }

            // If a car id appears twice, only the first item is recorded. ShowCarCheck and the
            // guide then reach that first item.
            if (false == m_itemCarList.ContainsKey(carID))
            {
                m_itemCarList.Add(carID, itemCar);
            }
        }
    }

    /// <summary>
    /// Slots are 1-based keys into m_carSlotStateList. All slots Car1 to CarMAX_SLOT_NUM are hidden
    /// first, and only the first min(MAX_SLOT_NUM, bCarMaxNum) are shown again. For example, with 5
    /// slots and bCarMaxNum 3, Car4 and Car5 stay hidden.
    /// </summary>
    private void RefreshCarSlotList()
    {
        for (uint slot = 1; slot <= ssVehicleRelayData.MAX_SLOT_NUM; slot++)
        {
            m_CarSlotList.transform.Find("Car" + slot.ToString()).gameObject.SetActiveRecursively(false);
        }

        for (uint i = 1; i <= ssVehicleRelayData.MAX_SLOT_NUM && i <= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMaxNum; i++)
        {
            RefreshCarSlot(i);
        }
    }

    /// <summary>
    /// Activating the slot recursively also turns on its Select marker and icons. The marker is
    /// then switched off again unless this is the selected slot, and the icons are switched off
    /// again if the slot is empty.
    /// </summary>
    public void RefreshCarSlot(uint key)
    {
        //显示
        Transform transCar = m_CarSlotList.transform.Find("Car" + key.ToString());
        transCar.gameObject.SetActiveRecursively(true);
        if (key != ssVehicleRelayData.m_SlotIDSelected)
        {
            transCar.Find("Select").gameObject.SetActiveRecursively(false);
        }
        UILabel label = transCar.Find("Name").GetComponent<UILabel>();
        UISprite icon = transCar.Find("CarIcon/CarIcon").GetComponent<UISprite>();
        UISprite sprClass = transCar.Find("Class").GetComponent<UISprite>();
        // The slot holds a car id, and 0 means the slot is empty.
        uint id = ssVehicleRelayData.m_carSlotStateList[key];
        if (id > 0)
        {
            // If the id is not in the player's vehicle data, the name, icon and class sprite keep
            // whatever they showed before.
            if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(id))
            {
                SSRes.VehicleParam vehicle = (SSRes.VehicleParam)ssPlayerProfile.Instance.m_VehicleData[id];
                label.text = StringUtility.UTF8BytesToString(ref vehicle.szName);
                // The icon sprite is named after the car id.
                icon.spriteName = id.ToString();
                icon.MakePixelPerfect();
                // The class sprite name is a prefix chosen by vehicle type plus the rate number.
                // For example, a reborn car with rate 2 gets "FriendClassR2", a temporary car gets
                // "FriendClassT2", and any other type gets "FriendClass2".
                uint rate = (byte)vehicle.chRate;
                Protocol.VEHICLE_TYPE type = (Protocol.VEHICLE_TYPE)vehicle.bVehicleType;
                if (type == Protocol.VEHICLE_TYPE.VHCETP_REBORN)
                {
                    sprClass.spriteName = "FriendClassR" + rate.ToString();
                }
                else if (type == Protocol.VEHICLE_TYPE.VHCETP_TEMPORARILY)
                {
                    sprClass.spriteName = "FriendClassT" + rate.ToString();
                }
                else
                {
                    sprClass.spriteName = "FriendClass" + rate.ToString();
                }
                // Both ID pictures are hidden only when a known car fills the slot; an empty slot
                // keeps them visible after the recursive activation.
                transCar.Find("IDpic").gameObject.SetActiveRecursively(false);
                transCar.Find("IDpicLit").gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            label.text = Localization.instance.Get("ChangeCar");
            icon.gameObject.SetActiveRecursively(false);
            sprClass.gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Rebuilds m_selectedSkillList from scratch. Config skill i is drawn into child "Skill(i+1)",
    /// and each skill whose condition is met is added to the list.
    /// </summary>
    private void RefreshSkillList()
    {
        for (uint skill = 1; skill <= MAX_SKILL_NUM; skill++)
        {
            m_Skills.transform.Find("Skill" + skill.ToString()).gameObject.SetActiveRecursively(false);
        }

        ssVehicleRelayData.m_selectedSkillList.Clear();
        for (uint i = 0; i < ssVehicleRelayData.m_RelayModeCfg.bSkillNum; i++)
        {
            RefreshSkill(i);
        }
    }

    /// <summary>
    /// Fills in one skill's name, description and icon, then uses RefreshSkillMask to decide
    /// whether the skill is active and colours it to match.
    /// </summary>
    private void RefreshSkill(uint index)
    {
        Transform skill = m_Skills.transform.Find("Skill" + (index + 1).ToString());
        skill.gameObject.SetActiveRecursively(true);
        Protocol.VehicleSkill vSkill = ssVehicleRelayData.m_RelayModeCfg.astSkillInfoArray[index].stSkillInfo;
        skill.Find("Name").GetComponent<UILabel>().text = Localization.instance.Get("SkillName" + vSkill.wID.ToString());
        // Only these four skill ids get a description. For other ids the Desc label keeps its
        // previous text.
        if (vSkill.wID == (uint)Protocol.PlayerSkill.PLAYER_SKILL_ADDME_ROADSPACE || 
            vSkill.wID == (uint)Protocol.PlayerSkill.PLAYER_SKILL_ADDME_ACCEL)
        {
            // iPara1 is scaled down by 1000 for these skills, so an iPara1 of 15000 shows as 15.
            skill.Find("Desc").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("SkillDesc" + vSkill.wID.ToString()), (vSkill.iPara1 / 1000));
        }
        else if (vSkill.wID == (uint)Protocol.PlayerSkill.PLAYER_SKILL_ADDME_ORGLIFE ||
                    vSkill.wID == (uint)Protocol.PlayerSkill.PLAYER_SKILL_ADDME_REDUCEDMG)
        {
            // iPara1 is scaled down by 10 for these skills, so an iPara1 of 250 shows as 25.
            skill.Find("Desc").GetComponent<UILabel>().text = string.Format(Localization.instance.Get("SkillDesc" + vSkill.wID.ToString()), (vSkill.iPara1 / 10));
        }

        UISprite sprite = skill.Find("Sprite").GetComponent<UISprite>();
        sprite.spriteName = "Relay_" + vSkill.wID.ToString();
        sprite.MakePixelPerfect();

        // The mask is cleared first; RefreshSkillMask turns it back on only when the condition
        // holds.
        skill.Find("Mask").gameObject.SetActiveRecursively(false);
        Protocol.RelayModeSkillCondCfg sCond = ssVehicleRelayData.m_RelayModeCfg.astSkillInfoArray[index].stSkillCond;
        // An active skill is added to the selected list and drawn at full colour. An inactive one
        // is dimmed to 35% grey.
        if (RefreshSkillMask(skill, sCond))
        {
            ssVehicleRelayData.m_selectedSkillList.Add(vSkill.wID);
            sprite.color = new Color(1.0f, 1.0f, 1.0f);
        }
        else
        {
            sprite.color = new Color(0.35f, 0.35f, 0.35f);
        }
    }

    /// <summary>
    /// Counts the selected cars by rate (S, A, B, C) through GetVehicleSelected, which also returns
    /// the total. No skill activates until that total reaches bCarMinNum. The result is true
    /// exactly when the Mask object is switched on; any flag other than these three gives false.
    /// </summary>
    private bool RefreshSkillMask(Transform transSkill, Protocol.RelayModeSkillCondCfg cond)
    {
        uint numS = 0;
        uint numA = 0;
        uint numB = 0;
        uint numC = 0;
        uint num = ssVehicleRelayData.GetVehicleSelected(ref numS, ref numA, ref numB,ref numC);

        bool bShowMask = false;
        Protocol.ENMTEAMVEHICLESKILLFLAG flag = (Protocol.ENMTEAMVEHICLESKILLFLAG)cond.bCondFlag;
        if (num >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum)
        {
            if (flag == Protocol.ENMTEAMVEHICLESKILLFLAG.EN_TEAMVEHICLESKILLFLAG_SINGLE)
            {
                // SINGLE means every selected car has the same rate, and the condition asks for
                // that rate with a nonzero count. For example, 3 S cars meet a condition with
                // bSCarNum 1, but 2 S cars plus 1 A car meet neither the S nor the A check.
                if ((cond.bSCarNum > 0 && numS == num) || (cond.bACarNum > 0 && numA == num) || 
                    (cond.bBCarNum > 0 && numB == num) || (cond.bCCarNum > 0 && numC == num))
                {
                    transSkill.Find("Mask").gameObject.SetActiveRecursively(true);
                    bShowMask = true;
                }
            }
            else if (flag == Protocol.ENMTEAMVEHICLESKILLFLAG.EN_TEAMVEHICLESKILLFLAG_AND)
            {
                // AND means each rate count is at least the required number, and a requirement of
                // zero always passes. For example, 2 S and 1 A meet a condition asking for 1 S and
                // 1 A.
                if(numS >= cond.bSCarNum && numA >= cond.bACarNum && numB >= cond.bBCarNum && numC >= cond.bCCarNum)
                {
                    transSkill.Find("Mask").gameObject.SetActiveRecursively(true);
                    bShowMask = true;
                }
            }
            else if (flag == Protocol.ENMTEAMVEHICLESKILLFLAG.EN_TEAMVEHICLESKILLFLAG_COMPOSE)
            {
                // COMPOSE means every nonzero requirement is matched exactly, and rates with zero
                // are ignored. For example, a condition asking for 2 S is met by 2 S plus 1 B, but
                // not by 3 S.
                if((cond.bSCarNum == 0 || numS == cond.bSCarNum) && 
                    (cond.bACarNum == 0 || numA == cond.bACarNum) && 
                    (cond.bBCarNum == 0 || numB == cond.bBCarNum) &&
                    (cond.bCCarNum == 0 || numC == cond.bCCarNum))
                {
                    transSkill.Find("Mask").gameObject.SetActiveRecursively(true);
                    bShowMask = true;
                }
            }
        }
        return bShowMask;            
    }

    /// <summary>
    /// Temporary cars are refused with a popup. Non-assist cars must meet the minimum rate and
    /// combat value; if they don't, an OK/Cancel popup offers the garage or the gem menu. A car
    /// that passes is added to the slots if it isn't slotted yet, or removed if it is. Skill states
    /// are recomputed after either change.
    /// </summary>
    private void OnSelectCarItem(GameObject sender)
    {
        ItemVehicleRelay item = sender.GetComponent<ItemVehicleRelay>();
        if (ssPlayerProfile.Instance.m_VehicleData[item.m_carID].bVehicleType == (byte)Protocol.VEHICLE_TYPE.VHCETP_TEMPORARILY)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.Done, Localization.instance.Get("OnSelectTCarTip"));
            return;
        }
        if (false == ssVehicleRelayData.IsAssistCar(item.m_carID))
        {
            m_CarSelect = sender;
            if (null != ssVehicleRelayData.m_RelayModeCfg &&
                item.m_curRate < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarLowRate)
            {
                string content = string.Format(Localization.instance.Get("SelectCarItemLevelLow"), GetCarLevel(ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarLowRate));
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel,
                OnGotoGarage, null, content);
                return;
            }
            // The combat check runs only after the rate check has passed, so the player sees at
            // most one warning per tap.
            if (ssVehicleRelayData.GetCarCombat(item.m_carID) < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.dwCarLowCombatValue)
            {
                string content = string.Format(Localization.instance.Get("SelectCarItemCombatLow"), 
                    ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.dwCarLowCombatValue);
                MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, OnGemBag, null, content);
                return;
            }
        }
        if (false == ssVehicleRelayData.IsCarSlotSelected(item.m_carID))
        {
            ssVehicleRelayData.SwitchCarSlotState(item.m_carID);
            // In the guide, the next hint depends on the count after adding: the next slot while
            // fewer than bCarMinNum cars are chosen, otherwise the OK button.
            if (ssVehicleRelayData.m_NeedShowGuide)
            {
                if (ssVehicleRelayData.GetVehicleSelectedNum() < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum)
                {
                    ShowGuideOnSlot();
                }
                else
                {
                    ShowGuideOnButtonOK();
                }
            }
        }
        else
        {           
            ssVehicleRelayData.DeleteCarSlotState(item.m_carID);
        }
        RefreshSkillMasks();
    }

    /// <summary>
    /// OK callback of the low-rate popup. It records the current UI state in
    /// MenuTopNav.m_StateFrom, opens the garage and selects the tapped car unless it is already the
    /// current vehicle.
    /// </summary>
    void OnGotoGarage()
    {
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
        if (null != m_CarSelect)
        {
            ItemVehicleRelay item = m_CarSelect.GetComponent<ItemVehicleRelay>();
            if (ssPlayerInfo.CurVehicleID != item.m_carID)
            {
                Garage.Instance.SelectCar(item.m_carID);
            }
        }
    }

    /// <summary>
    /// OK callback of the low-combat popup. It records the current UI state, opens the gems menu
    /// and scrolls it to the tapped car.
    /// </summary>
    void OnGemBag()
    {
        MenuTopNav.m_StateFrom = ViewGarage.m_CurrentUIState;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_GEMS);
        if (null != m_CarSelect)
        {
            ItemVehicleRelay item = m_CarSelect.GetComponent<ItemVehicleRelay>();
            MenuGems.Instance.Scroll2TargetCar(item.m_carID);
        }
    }

    /// <summary>
    /// Repeats the mask and colour part of RefreshSkill for every configured skill without
    /// rebuilding names or icons. It also rebuilds m_selectedSkillList, so the list matches the
    /// slots after each car toggle.
    /// </summary>
    private void RefreshSkillMasks()
    {
        ssVehicleRelayData.m_selectedSkillList.Clear();
        for (uint i = 0; i < ssVehicleRelayData.m_RelayModeCfg.bSkillNum; i++)
        {
            Transform skill = m_Skills.transform.Find("Skill" + (i + 1).ToString());
            skill.Find("Mask").gameObject.SetActiveRecursively(false);
            Protocol.RelayModeSkillCondCfg sCond = ssVehicleRelayData.m_RelayModeCfg.astSkillInfoArray[i].stSkillCond;
            Protocol.VehicleSkill vSkill = ssVehicleRelayData.m_RelayModeCfg.astSkillInfoArray[i].stSkillInfo;
            UISprite sprite = skill.Find("Sprite").GetComponent<UISprite>();
            if (RefreshSkillMask(skill, sCond))
            {
                ssVehicleRelayData.m_selectedSkillList.Add(vSkill.wID);
                sprite.color = new Color(1.0f, 1.0f, 1.0f);
            }
            else
            {
                sprite.color = new Color(0.35f, 0.35f, 0.35f);
            }
        }
    }

    /// <summary>
    /// Tapping the slot that is already selected does nothing. Otherwise the Select marker moves to
    /// the new slot, the selection is stored, and the check marks of slotted cars are refreshed.
    /// </summary>
    private void OnSelectSlot(GameObject sender)
    {
        uint id = FindSlotIDSelected(sender);
        if (id != ssVehicleRelayData.m_SlotIDSelected)
        {
            m_CarSlotList.transform.Find("Car" + ssVehicleRelayData.m_SlotIDSelected.ToString()).Find("Select")
                .gameObject.SetActiveRecursively(false);
            m_CarSlotList.transform.Find("Car" + id.ToString()).Find("Select").gameObject.SetActiveRecursively(true);
            ssVehicleRelayData.m_SlotIDSelected = id;
            RefreshCarCheckState();
            if (ssVehicleRelayData.m_NeedShowGuide)
            {
                ShowGuideOnCar();
            }
        }
    }

    /// <summary>
    /// Matches the sender against Car1 to CarMAX_SLOT_NUM and falls back to slot 1 when nothing
    /// matches.
    /// </summary>
    private uint FindSlotIDSelected(GameObject sender)
    {
        for (uint index = 1; index <= ssVehicleRelayData.MAX_SLOT_NUM; index++)
        {
            GameObject car = m_CarSlotList.transform.Find("Car" + index.ToString()).gameObject;
            if (car == sender)
            {
                return index;
            }
        }
        return 1;
    }

    /// <summary>
    /// With too few cars chosen, a popup offers AutoFillRelayCars and quotes the minimum. Otherwise
    /// a leader of 0 counts as none chosen and is replaced by the default. The slots are then saved
    /// before the view switches to the team screen.
    /// </summary>
    void OnOK(GameObject sender)
    {
        uint num = ssVehicleRelayData.GetVehicleSelectedNum();
        if (num < ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, AutoFillRelayCars, null, 
                string.Format(Localization.instance.Get("RelayCarNotEnough"), ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMinNum));
            return;
        }
        if (0 == ssVehicleRelayData.m_LeaderCar)
        {
            ssVehicleRelayData.m_LeaderCar = ssVehicleRelayData.GetDefaultLeaderCar();
        }
        ssVehicleRelayData.SaveSlotState();
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.VEHICLE_TEAM);
    }

    /// <summary>
    /// Candidates include assist cars but leave out temporary and period cars. Assist cars skip the
    /// rate and combat checks; every other car must pass both. Only successful additions are
    /// counted, and filling stops once bCarMaxNum cars have been added. For example, with a maximum
    /// of 3, a fourth eligible car is never tried.
    /// </summary>
    private void AutoFillRelayCars()
    {
        List<uint> cars = new List<uint>();
        SortCarListWithAssistCar(ref cars);
        uint num = 0;
        for (int i = 0; i < cars.Count; i++)
        {
            uint id = cars[i];
            SSRes.VehicleParam vehicle = (SSRes.VehicleParam)ssPlayerProfile.Instance.m_VehicleData[id];
            if (ssVehicleRelayData.IsAssistCar(id) || ((byte)vehicle.chRate >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarLowRate &&
                ssVehicleRelayData.GetCarCombat(id) >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.dwCarLowCombatValue))
            {
                if (ssVehicleRelayData.AddCarSlotStateAuto(cars[i]))
                {
                    num++;
                }
                if (num >= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMaxNum)
                {
                    break;
                }
            }
        }
        // Redrawing the skill list also rebuilds m_selectedSkillList for the new slot contents.
        RefreshCarSlotList();
        RefreshSkillList();
    }

    /// <summary>
    /// Turns a rate into the letter shown in the low-rate popup. Any value that is not S, A or B
    /// gives "C".
    /// </summary>
    private string GetCarLevel(byte rate)
    {
        string level = string.Empty;
        if (rate == (byte)USER_RATE.RATE_S)
        {
            level = "S";
        }
        else if (rate == (byte)USER_RATE.RATE_A)
        {
            level = "A";
        }
        else if (rate == (byte)USER_RATE.RATE_B)
        {
            level = "B";
        }
        else
        {
            level = "C";
        }

        return level;
    }

    /// <summary>
    /// Takes the player's own cars that have profile data and are neither temporary nor period
    /// cars, then adds the configured assist ids. Sorting with Garage.SortCars mixes the assist
    /// cars in among the player's own by that order.
    /// </summary>
    private void SortCarListWithAssistCar(ref List<uint> cars)
    {
        foreach (uint key in ssVehicleData.m_VehicleList.Keys)
        {
            if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(key) &&
                ssPlayerProfile.Instance.m_VehicleData[key].bVehicleType != (byte)Protocol.VEHICLE_TYPE.VHCETP_TEMPORARILY && 
                false == ssVehicleRelayData.IsPeriodCar(key))
            {
                cars.Add(key);
            }
        }
        //助战车
        if (null != ssVehicleRelayData.m_RelayModeCfg)
        {
            for (int i = 0; i < ssVehicleRelayData.m_RelayModeCfg.bAssistVehicleNum; i++)
            {
                cars.Add(ssVehicleRelayData.m_RelayModeCfg.AssistVehicleIDArray[i]);
            }
        }
        cars.Sort(Garage.Instance.SortCars);
    }

    /// <summary>
    /// Unlike the assist variant, this list doesn't drop temporary cars and has no assist ids,
    /// since RefreshCarList places assist cars separately.
    /// </summary>
    private void SortCarListWithoutAssistCar(ref List<uint> cars)
    {
        foreach (uint key in ssVehicleData.m_VehicleList.Keys)
        {
            if (ssPlayerProfile.Instance.m_VehicleData.ContainsKey(key) && false == ssVehicleRelayData.IsPeriodCar(key))
            {
                cars.Add(key);
            }
        }
        cars.Sort(Garage.Instance.SortCars);
    }

    /// <summary>
    /// A car id with no item in the list is ignored.
    /// </summary>
    public void ShowCarCheck(uint carID)
    {
        if (m_itemCarList.ContainsKey(carID))
        {
            ItemVehicleRelay item = (ItemVehicleRelay)m_itemCarList[carID].GetComponent<ItemVehicleRelay>();
            item.RefreshCheckState();
        }
    }

    /// <summary>
    /// Walks the same slot range as RefreshCarSlotList and refreshes the check mark of each car
    /// that fills a slot.
    /// </summary>
    private void RefreshCarCheckState()
    {
        for (uint i = 1; i <= ssVehicleRelayData.MAX_SLOT_NUM && i <= ssVehicleRelayData.m_RelayModeCfg.stRelayBaseCondCfg.bCarMaxNum; i++)
        {
            uint id = ssVehicleRelayData.m_carSlotStateList[i];
            if (id > 0)
            {
                ShowCarCheck(id);
            }
        }
    }

    /// <summary>
    /// Puts the help hand on the first assist car, in dictionary order, that is not yet in a slot.
    /// Each such call advances TipIdOnCar, so later calls show "RelayGuideTipOnCar1", then "2", and
    /// so on. If no car qualifies, nothing is shown and the counter stays the same.
    /// </summary>
    private void ShowGuideOnCar()
    {
        foreach (uint carID in m_itemCarList.Keys)
        {
            if (ssVehicleRelayData.IsAssistCar(carID) && 
                false == ssVehicleRelayData.IsCarInSlot(carID))
            {
                Transform transItem = m_itemCarList[carID].transform;                
                ssUtil.HelpTips.CreateHelpHand(transItem, 0f, 0f);
                TipIdOnCar ++;
                ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("RelayGuideTipOnCar" + TipIdOnCar.ToString()), 0f, 0f);
                UICamera.TargetCollider = transItem.collider;
                break;
            }
        }
    }

    /// <summary>
    /// Points at the slot after the selected one. For example, if slot 1 is selected the hand goes
    /// to "Car2", raised by 55 units.
    /// </summary>
    private void ShowGuideOnSlot()
    {
        if (ssVehicleRelayData.m_NeedShowGuide)
        {
            uint id = ssVehicleRelayData.m_SlotIDSelected + 1;
            Transform transItem = m_CarSlotList.transform.Find("Car" + id);
            ssUtil.HelpTips.CreateHelpHand(transItem, 0f, 55f);
            ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("RelayGuideTip3"), 0f, 0f);
            UICamera.TargetCollider = transItem.collider;
        }
    }

    /// <summary>
    /// This is the last guide step. It marks the team as finished and re-enables the list dragging
    /// that RebuildWidget turned off. The tip text is raised by a fifth of the screen height.
    /// </summary>
    private void ShowGuideOnButtonOK()
    {
        ssUtil.HelpTips.CreateHelpHand(m_ButtonOK.transform, 0f, 0f);
        ssUtil.HelpTips.CreateHelpGuid(Localization.instance.Get("RelayGuideTip4"), 0f, Screen.height * 0.2f);
        UICamera.TargetCollider = m_ButtonOK.transform.collider;
        ssVehicleRelayData.m_IsTeamFinished = true;
        m_draggablePanel.enabled = true;
    }

    //面板列表恢复到初始位置
    public void Scroll2StartPos()
    {
        // The panel's y and the clip range's y are reset together; changing only one would shift
        // the visible window against the content.
        m_Panel.transform.localPosition = new Vector3(m_Panel.transform.localPosition.x, panelDeltaY, m_Panel.transform.localPosition.z);
        m_Panel.clipRange = new Vector4(m_Panel.clipRange.x, clipDeltaY, m_Panel.clipRange.z, m_Panel.clipRange.w);
    }
}
