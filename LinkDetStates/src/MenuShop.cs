/*
 * Builds and drives a shop grid: Init filters the profile's commodities by the current race mode
 * and clones one row prefab per item under m_Grid1, naming each row by its position. That position
 * indexes m_ItemIDIndexList, so TransIDByName turns a clicked row back into an item ID.
 * RebuildWidget calls Init and then sets each row's buy label, checkbox, remaining time and count
 * from the owned-item data. Purchases go through OnBuy, and ShowAddOneAnim then updates the row
 * kept in m_SelectedItem. The "use item" tick state is shared statically in m_Checked and saved to
 * PlayerPrefs under "UseItem" plus the item ID.
 */
using System;
using System.Collections.Generic;
using Protocol;
using UnityEngine;

/// <summary>
/// Shop menu script
/// </summary>
public class MenuShop : MenuComponent<MenuShop>
{
    /// <summary>
    /// Parent of every shop row and of the random item; its UIGrid lays the rows out after Init.
    /// </summary>
    public GameObject m_Grid1;

    /// <summary>
    /// Row last clicked through OnBuy or SelectItem; ShowAddOneAnim and the selection highlight
    /// work on this row.
    /// </summary>
    private GameObject m_SelectedItem;

    /// <summary>
    /// Item ID to that row's count label, filled by AddShopItem and cleared on every Init;
    /// RefreshNumAlpha walks it.
    /// </summary>
    Dictionary<uint, UILabel> m_ItemNumLabelList = new Dictionary<uint, UILabel>();

    /// <summary>
    /// Set to the first row AddShopItem creates after each Init, and reset to null beforehand.
    /// </summary>
    private GameObject fristItem;

    GameObject objRandomItem;

    /// <summary>
    /// Every row object created by the current Init; destroyed and cleared on the next Init.
    /// </summary>
    List<GameObject> m_List = new List<GameObject>();

    //是否已勾选使用
    public static Dictionary<uint, bool> m_Checked = new Dictionary<uint, bool>();

    //按返回时会回到这个界面，一般在其他界面进入这个界面时设置m_BackTo，然后跳到本界面即可
    public static ViewGarage.UIState m_BackTo = ViewGarage.UIState.HOME;

     /// <summary>
     /// Row index to item ID, appended in the same step that names a row with its index, so row
     /// name N always maps to entry N.
     /// </summary>
     List<uint> m_ItemIDIndexList = new List<uint>();

    /// <summary>
    /// Scale applied after MakePixelPerfect: 96/156 ≈ 0.615, so a 156-pixel icon ends up 96 pixels
    /// wide.
    /// </summary>
    public static float GetShopIconScale()
    {
        return 96f / 156f;
    }

    /// <summary>
    /// Creates the random-item entry and restores saved tick states for every ID already in
    /// m_ItemIDIndexList.
    /// </summary>
    void Awake()
    {
        objRandomItem = base.GetComponent<ItemShopRandomProc>().CreateRandomItem();

        for (int i = 0; i < m_ItemIDIndexList.Count; i++)
        {
            if (PlayerPrefs.HasKey("UseItem" + m_ItemIDIndexList[i].ToString()))
            {
                m_Checked[m_ItemIDIndexList[i]] = (PlayerPrefs.GetInt("UseItem" + m_ItemIDIndexList[i].ToString()) == 1 ? true : false);
            }
        }
    }

    /// <summary>
    /// Rebuilds the whole grid from the profile data; RebuildWidget calls it first, so rows from an
    /// earlier build never survive a refresh.
    /// </summary>
    public void Init()
    {
        // The existing random item is detached from the grid and hidden, not destroyed, before a
        // new one may be created below.
        if(objRandomItem != null)
        {
            objRandomItem.transform.parent = null;
            objRandomItem.SetActiveRecursively(false);
        }

        // A random item is only offered outside Prix start mode and outside PrixRace and Street2V2
        // races; in those modes the grid holds only the regular rows.
        if (ssGameData.m_StartGameMode != ssGameData.StartGameMode.Prix && ssPlayerInfo.m_RaceMode != GameMode.PrixRace && ssPlayerInfo.m_RaceMode != GameMode.Street2V2)
        {
            objRandomItem = base.GetComponent<ItemShopRandomProc>().CreateRandomItem();
            objRandomItem.transform.parent = m_Grid1.transform;
            objRandomItem.transform.localScale = Vector3.one;
            objRandomItem.transform.localPosition = Vector3.zero;
            objRandomItem.SetActiveRecursively(true);
            UIPanel panel = objRandomItem.GetComponent<UIPanel>();
            GameObject.Destroy(panel);
        }

        
        // Clearing the rows, the index list and the label map together keeps row names, indices
        // and labels in step, and i restarts at 0 so names begin at "0".
        foreach (GameObject o in m_List)
        {
            NGUITools.Destroy(o);
        }
        m_List.Clear();
        m_ItemIDIndexList.Clear();
        m_ItemNumLabelList.Clear();
        fristItem = null;
        int i = 0;

        // Each mode keeps only commodities whose Thing record exists, has chType 3, carries the
        // mode's visibility tag and is not tagged OFFLINE.
        if (ssPlayerInfo.m_RaceMode == GameMode.PrixRace)
        {

            foreach (SSRes.Commodity com in ssGame.Instance.m_PlayerProfile.m_CommodityData.Values)
            {
                uint itemID = (uint)com.iID;
                // PrixRace skips IDs 10 and 11 and uses the HORSE tag instead of CAR.
                if (itemID == 11 || itemID == 10) continue;
                SSRes.Thing thing = null;
                if (ssGame.Instance.m_PlayerProfile.m_ThingData.TryGetValue(itemID, out thing) && thing.chType == 3
                    && ssUtil.CompareItemVisibleTag(com.iItemListVisibleTag, SSRes.ItemVisibleTag.HORSE)
                   && ssUtil.CompareSaileTag(com, SSRes.SaleTagType.OFFLINE) == false)
                {
                    AddShopItem(itemID, thing, ref i);
                }
            }
        }
        else if(ssPlayerInfo.m_RaceMode == GameMode.Street2V2)
        {
            // Street2V2 uses the CAR tag but leaves out ID 41, the item the tick handlers below
            // work on.
            foreach (SSRes.Commodity com in ssGame.Instance.m_PlayerProfile.m_CommodityData.Values)
            {
                uint itemID = (uint)com.iID;
                if (itemID == 41) continue;
                SSRes.Thing thing = null;
                if (ssGame.Instance.m_PlayerProfile.m_ThingData.TryGetValue(itemID, out thing) && thing.chType == 3
                    && ssUtil.CompareItemVisibleTag(com.iItemListVisibleTag, SSRes.ItemVisibleTag.CAR)
                   && ssUtil.CompareSaileTag(com, SSRes.SaleTagType.OFFLINE) == false)
                {
                    AddShopItem(itemID, thing, ref i);
                }
            }

        }
        else
        {
            // Every other mode lists all CAR-tagged items with no exclusions.
            foreach (SSRes.Commodity com in ssGame.Instance.m_PlayerProfile.m_CommodityData.Values)
            {
                uint itemID = (uint)com.iID;
                SSRes.Thing thing = null;
                if (ssGame.Instance.m_PlayerProfile.m_ThingData.TryGetValue(itemID, out thing) && thing.chType == 3
                    && ssUtil.CompareItemVisibleTag(com.iItemListVisibleTag, SSRes.ItemVisibleTag.CAR)
                   && ssUtil.CompareSaileTag(com, SSRes.SaleTagType.OFFLINE) == false)
                {
                    AddShopItem(itemID, thing, ref i);
                }
            }

        }
        // Reposition lays out the rows only once all of them have been parented to the grid.
        m_Grid1.GetComponent<UIGrid>().Reposition();
        // Rows are cloned from a prefab, so each button is pointed at this object here; otherwise
        // its message would not reach OnBuy and the other handlers.
        UIButtonMessage[] buttons = m_Grid1.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage button in buttons)
        {
            button.target = this.gameObject;
        }
    }


    /// <summary>
    /// Clones one row, fills icon, description, price and count, and records its ID; i is passed by
    /// ref so the caller's counter moves on to the next row name.
    /// </summary>
    void AddShopItem(uint itemID, SSRes.Thing thing, ref int i)
    {
        GameObject obj = Instantiate(Resources.Load("UI/Ieod/ItemShop2")) as GameObject;
        if (fristItem == null)
            fristItem = obj;

        // The clone's own UIPanel is removed so the row draws inside the grid's panel.
        GameObject.Destroy(obj.GetComponent<UIPanel>());
        // The row name is its index, which TransIDByName later parses back into an item ID.
        obj.name = i.ToString();
        obj.transform.parent = m_Grid1.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;

        UICheckbox check = obj.GetComponentInChildren<UICheckbox>();
        check.eventReceiver = this.gameObject;
        // The "ItemID" child is renamed to the item ID before RedPoint.Update runs on it.
        Transform itemID1 = obj.transform.FindChild("ItemID");
        if (itemID1 != null)
        {
            itemID1.name = itemID.ToString();
            itemID1.GetComponent<RedPoint>().Update();
        }
        UILabel labelNum = obj.transform.FindChild("Num").gameObject.GetComponent<UILabel>();
        m_ItemNumLabelList[itemID] = labelNum;

        // The count label is only written for items the player owns; otherwise it keeps the
        // prefab's text.
        if (ssItemData.m_ItemList.ContainsKey(itemID))
        {
            labelNum.text = ssItemData.m_ItemList[itemID].Count.ToString();
        }

        Transform icon = obj.transform.FindChild("Icon");
        icon.gameObject.GetComponent<UISprite>().spriteName = "Big" + itemID.ToString();
        icon.gameObject.GetComponent<UISprite>().MakePixelPerfect();
        icon.localScale *= GetShopIconScale();
        obj.transform.FindChild("Detail").GetComponent<UILabel>().text = StringUtility.UTF8BytesToString(ref ssGame.Instance.m_PlayerProfile.m_CommodityData[itemID].szDesc);
        // An item with a gold price of 0 is shown with its trophy price and the diamond icon; any
        // nonzero gold price wins over the trophy price.
        if (ssGame.Instance.m_PlayerProfile.m_CommodityData[itemID].iGoldPrice == 0)
        {
            obj.transform.FindChild("TypeIcon").GetComponent<UISprite>().spriteName = "FriendBounsDiamond1";
            obj.transform.FindChild("Cost").GetComponent<UILabel>().text = ssGame.Instance.m_PlayerProfile.m_CommodityData[itemID].iTrophyPrice.ToString();
        }
        else
        {
            obj.transform.FindChild("TypeIcon").GetComponent<UISprite>().spriteName = "Gold";
            obj.transform.FindChild("Cost").GetComponent<UILabel>().text = ssGame.Instance.m_PlayerProfile.m_CommodityData[itemID].iGoldPrice.ToString();
        }
        GameObject an2 = obj.transform.Find("Checkbox").gameObject;
        // The checkbox stays visible only when bDBType is 3.
        if (thing.bDBType != 3)
        {
            an2.SetActiveRecursively(false); //非车辆的都隐藏Checkbox
        }

        // Must be added before i is incremented so the entry index equals the name given to this
        // row.
        m_ItemIDIndexList.Add(itemID);

        i++;
        m_List.Add(obj);
    }

    public void OnBuyRandItemOK()
    {
        base.GetComponent<ItemShopRandomProc>().OnBuyOK();
    }
    /// <summary>
    /// Shows the tip only the first time; the PlayerPrefs flag is set to 1 right after, so later
    /// calls do nothing.
    /// </summary>
    public void Check1stOverBuyRandom()
    {
        int nNO = PlayerPrefs.GetInt("iHasNotify1stOverBuy", 0);
        if (nNO == 0)
        {
            string tip = string.Format(Localization.instance.Get("MenuShop_1stOverBuyRandomTip"));
            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, tip);

            PlayerPrefs.SetInt("iHasNotify1stOverBuy", 1);
        }
    }

    /// <summary>
    /// Refreshes the random-item entry each time the menu becomes visible.
    /// </summary>
    protected override void AfterVisible()
    {
        base.GetComponent<ItemShopRandomProc>().RefreshItem();
    }

    /// <summary>
    /// Two passes: every label first drops to "0" at alpha 0.4, then labels of owned items get
    /// their real count, with full alpha only when the count is above zero.
    /// </summary>
    void RefreshNumAlpha()
    {
        foreach (UILabel label in m_ItemNumLabelList.Values)
        {
            label.text = "0";
            label.alpha = 0.4f;
        }
        foreach (ssItemInfo info in ssItemData.m_ItemList.Values)
        {
            // Owned items that have no row in the current list are skipped.
            if (!m_ItemNumLabelList.ContainsKey(info.ID)) continue;
            m_ItemNumLabelList[info.ID].text = info.Count.ToString();
            if (info.Count == 0)
            {
                m_ItemNumLabelList[info.ID].alpha = 0.4f;
            }
            else
            {
                m_ItemNumLabelList[info.ID].alpha = 1;
            }
        }
    }

    /// <summary>
    /// Since Init comes first, every row here is fresh; each row's ID is recovered from its name.
    /// </summary>
    public override void RebuildWidget()
    {
        Init();

        foreach (GameObject o in m_List)
        {
            uint itemID = TransIDByName(o.name);
            SSRes.Thing thing = null;
            ssGame.Instance.m_PlayerProfile.m_ThingData.TryGetValue(itemID, out thing);

            GameObject o2 = o.transform.FindChild("ButtonBuy").gameObject;
            GameObject vipLogo = o.transform.FindChild("VIP").gameObject;
            GameObject vipOffer = o.transform.FindChild("VIPOffer").gameObject;
            GameObject vipOffer1 = o.transform.FindChild("VIPOffer/Label").gameObject;
            // Passing true to GetComponentsInChildren finds the checkbox even when AddShopItem has
            // already deactivated it.
            UICheckbox cb = o.GetComponentsInChildren<UICheckbox>(true)[0];
            UILabel buyLabel1 = o.transform.Find("ButtonBuy/Time").GetComponent<UILabel>();
            UILabel buyLabel2 = o.transform.Find("ButtonBuy/Buy").GetComponent<UILabel>();
            UILabel buyLabel3 = o.transform.Find("ButtonBuy/Buy2").GetComponent<UILabel>();
            UILabel labelNum = o.transform.Find("Num").GetComponent<UILabel>();
            GameObject redObj = o.transform.Find("RedPoint").gameObject;
            UISprite sCosType = o.transform.Find("TypeIcon").GetComponent<UISprite>();
            UILabel sCosValue = o.transform.Find("Cost").GetComponent<UILabel>();


            // Default state for every row is the Buy2 label; owned type-3 items switch to the Buy
            // label below.
            buyLabel2.gameObject.active = false;
            buyLabel3.gameObject.active = true;

            // Items whose bDBType is not 3 show their owned count and never a checkbox or timer.
            if (thing.bDBType != 3)
            {
                cb.gameObject.SetActiveRecursively(false);
                buyLabel1.gameObject.active = false;
                if (ssItemData.m_ItemList.ContainsKey(itemID))
                {
                    labelNum.text = ssItemData.m_ItemList[itemID].Count.ToString();
                }
            }
            else
            {
                // Type-3 rows start with count, red point, checkbox and timer hidden; they only
                // appear when the player holds a nonzero count.
                labelNum.gameObject.active = false;
                redObj.gameObject.active = false;
                cb.gameObject.SetActiveRecursively(false); //默认选中隐藏，有车才改
                buyLabel1.gameObject.active = false;
                if (ssItemData.m_ItemList.ContainsKey(itemID))
                {
                    int count = ssItemData.m_ItemList[itemID].Count;
                    uint obtainTime = ssItemData.m_ItemList[itemID].m_ObtainTime;

                    if (count != 0)
                    {
                        buyLabel2.gameObject.active = true;
                        buyLabel3.gameObject.active = false;
                        cb.gameObject.SetActiveRecursively(true); //有的话菜显示勾选
                        // The saved tick state is applied only if one was recorded; otherwise the
                        // checkbox keeps its current state.
                        if (m_Checked.ContainsKey(itemID))
                        {
                            cb.isChecked = m_Checked[itemID];
                        }

                        buyLabel1.gameObject.active = true;
                        NGUITools.SetActive(sCosType.gameObject, false);
                        NGUITools.SetActive(buyLabel3.gameObject, false);
                        NGUITools.SetActive(sCosValue.gameObject, false);
                        // Count is added to the obtain time as a duration. Example: obtained at
                        // 1000, count 3600, server time 2000 gives 2600 left to format.
                        buyLabel1.text = Localization.instance.Get("Remain") + ssUtil.GetExpireStringEx((int)(count + obtainTime - ssUtil.GetCurrentServerTime()));
                    }
                    else
                    {
                        // A held entry with a count of 0 goes back to the Buy2 label with no
                        // timer.
                        buyLabel1.gameObject.active = false;
                        buyLabel2.gameObject.active = false;
                        buyLabel3.gameObject.active = true;
                    }
                }
            }

            // VIP players get a hidden buy button on free VIP items; elsewhere the VIP logo is
            // hidden and the offer toggled by the discount tag.
            if (ssVipData.m_VipLevel > 0 && ssVipData.m_VipFreeItemID.Contains(TransIDByName(o.name)))
            {
                o2.SetActiveRecursively(false);
                vipOffer.SetActiveRecursively(false);
            }
            else
            {
                vipLogo.SetActiveRecursively(false);

                if (ssVipData.m_VipLevel > 0 &&
                    ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[TransIDByName(o.name)], SSRes.SaleTagType.VIP_DISCOUNT))
                {
                    NGUITools.SetActive(vipOffer, false);
                }
                else
                {
                    vipOffer.SetActiveRecursively(false);
                }
            }


            // These three lines hide both VIP offer objects and the logo on every row, whatever
            // the branches above decided.
            NGUITools.SetActive(vipOffer, false);

            NGUITools.SetActive(vipLogo, false);

            NGUITools.SetActive(vipOffer1, false);
        }

        // Runs after all rows are set so the random entry is refreshed last.
        base.GetComponent<ItemShopRandomProc>().RefreshItem();

        // During the start-game tutorial a tip points at the shop background, and tutoCallback
        // runs when that step ends.
        if (UserTutorialView.currentUITutor == UserTutorialView.UITutor.STARTGAME)
        {
            UserTutorialView uiTuto = UserTutorialView.initUITutorial("ViewGarage",
                                               "MenuShop2(Clone)/FlyInAnim/Root/BG",
                                               UserTutorialView.TutoType.TIPS, null, null,
                                               tutoCallback);
            uiTuto.setBlackCurtain(null, 0.7f);
            uiTuto.setTipFrame(213, -101, Localization.instance.Get("UITutorial_StartGameTips3"), 1, -65);
        }
    }

    /// <summary>
    /// Second tutorial step, pointing at the start button; resetting currentUITutor to NONE keeps
    /// RebuildWidget from starting the sequence again.
    /// </summary>
    public void tutoCallback()
    {
        UserTutorialView uiTuto4 = UserTutorialView.initUITutorial("ViewGarage",
                                   "StartButton/ButtonStart/BG",
                                   UserTutorialView.TutoType.TIPS);
        uiTuto4.setBlackCurtain(null, 0.7f);
        uiTuto4.setTipFrame(-120, -245, Localization.instance.Get("UITutorial_StartGameTips4"), 0, -65);
        UserTutorialView.currentUITutor = UserTutorialView.UITutor.NONE;
    }

    void OnBuyOk()
    {
        ssLogger.LogErrorFinalDistribution("Test");
    }

    /// <summary>
    /// Frees the menu's objects when the exit message arrives.
    /// </summary>
    void OnExit()
    {
        ReleaseObject();
    }

    /// <summary>
    /// The previous selection loses its effect, highlight background and icon tween before the new
    /// row gets them, so only one row looks selected.
    /// </summary>
    public void SelectItem(GameObject obj)
    {
        if (m_SelectedItem != null)
        {
            m_SelectedItem.transform.FindChild("Effect").gameObject.SetActiveRecursively(false);//隐藏选中框 特效
            m_SelectedItem.transform.FindChild("BG").gameObject.GetComponent<UISprite>().spriteName = "ShopItemBG1";//默认框
            Transform tra = m_SelectedItem.transform.FindChild("Icon");//头像部分
            tra.GetComponent<TweenPosition>().enabled = false;//动态效果
        }
        m_SelectedItem = obj;
        m_SelectedItem.transform.FindChild("Effect").gameObject.SetActiveRecursively(true);
        m_SelectedItem.transform.FindChild("Effect").gameObject.SendMessage("Play");
        m_SelectedItem.transform.FindChild("BG").gameObject.GetComponent<UISprite>().spriteName = "ShopItemBG2";
        Transform tra1 = obj.transform.FindChild("Icon");
        tra1.GetComponent<TweenPosition>().enabled = true;
        Refresh();
    }

    /// <summary>
    /// Sender is the buy button, so its parent is the row whose name gives the item ID; that row is
    /// stored for ShowAddOneAnim.
    /// </summary>
    void OnBuy(GameObject sender)
    {
        if (sender != null)
        {
            m_SelectedItem = sender.transform.parent.gameObject;
            uint itemID = TransIDByName(sender.transform.parent.name);
            // Gold is tried first and needs a positive gold price and enough funds; trophy payment
            // is tried only if gold fails. If neither is affordable, no request is sent.
            if( ssGame.Instance.m_PlayerProfile.m_CommodityData[itemID].iGoldPrice>0
                && ssItemData.CanAffordCommodity(itemID, Protocol.ENMPAYTYPE.ENM_PAYTYPE_DALIY_START, false))
            {
                ssItemData.RequestBuyCommodity(itemID, Protocol.ENMPAYTYPE.ENM_PAYTYPE_DALIY_START);
            }
            else if( ssGame.Instance.m_PlayerProfile.m_CommodityData[itemID].iTrophyPrice>0
                    &&ssItemData.CanAffordCommodity(itemID, Protocol.ENMPAYTYPE.ENM_PAYTYPE_TICKET, false))
            {
                ssItemData.RequestBuyCommodity(itemID, Protocol.ENMPAYTYPE.ENM_PAYTYPE_TICKET);
            }
        }
    }

    /// <summary>
    /// Refreshes the selected row after a purchase and plays the "+1" effect; does nothing when no
    /// row is selected.
    /// </summary>
    public void ShowAddOneAnim()
    {
        if (m_SelectedItem != null)
        {
            uint itemID = TransIDByName(m_SelectedItem.name);
            SSRes.Thing thing = null;
            ssGame.Instance.m_PlayerProfile.m_ThingData.TryGetValue(itemID, out thing);
            // The remaining time is recomputed the same way as in RebuildWidget, only for type-3
            // items with a nonzero count.
            if (thing.bDBType == 3
                && ssItemData.m_ItemList.ContainsKey(itemID))
            {
                int count = ssItemData.m_ItemList[itemID].Count;
                uint obtainTime = ssItemData.m_ItemList[itemID].m_ObtainTime;
                if (count != 0)
                {
                    UILabel buyLabel = m_SelectedItem.transform.Find("ButtonBuy/Time").GetComponent<UILabel>();
                    buyLabel.text = Localization.instance.Get("Remain") + ssUtil.GetExpireStringEx((int)(count + obtainTime - ssUtil.GetCurrentServerTime()));
                }
            }

            // Any owned item, whatever its type, gets its count label updated.
            if (ssItemData.m_ItemList.ContainsKey(itemID))
            {
                UILabel labelNum = m_SelectedItem.transform.Find("Num").GetComponent<UILabel>();
                labelNum.text = ssItemData.m_ItemList[itemID].Count.ToString();
            }
            // The "+1" sprite restarts at (-210, 40) fully opaque, then over 0.8 s fades to alpha
            // 0 while rising 25 units to y = 65.
            GameObject obj = m_SelectedItem.transform.FindChild("AddOne").gameObject;
            obj.transform.localPosition = new Vector3(-210, 40, 0);
            obj.GetComponent<UISprite>().alpha = 1;
            TweenAlpha.Begin(obj, 0.8f, 0);
            TweenPosition.Begin(obj, 0.8f, new Vector3(obj.transform.localPosition.x,
                                                             obj.transform.localPosition.y + 25,
                                                             obj.transform.localPosition.z));
        }
    }

    /// <summary>
    /// Returns to the GARAGE state directly rather than to the state in m_BackTo.
    /// </summary>
    void OnBackHome()
    {
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.GARAGE);
    }

    /// <summary>
    /// Whichever checkbox fires, the state is stored for item ID 41, both in memory and in
    /// PlayerPrefs as "UseItem41".
    /// </summary>
    void OnCheckItem(bool mChecked)
    {
        m_Checked[41] = mChecked;
        PlayerPrefs.SetInt("UseItem41", mChecked ? 1 : 0);

    }

    /// <summary>
    /// 把本界面的按钮ID转化为对应商店的物品GroupID
    /// </summary>
    /// <param name="name">从按钮获得的ID</param>
    /// <returns>对应商店的ID</returns>
    public uint TransIDByName(string name)
    {
        // The name must be a number from 0 up to the last index built by the latest Init; any
        // other name makes int.Parse throw or the list index go out of range.
        return m_ItemIDIndexList[int.Parse(name)];
    }
    /// <summary>
    /// Buying item 41 ticks its checkbox automatically and saves that choice; purchases of other
    /// IDs change nothing here.
    /// </summary>
    public void NotifyBuyItem(uint id)
    {
        if (id == 41)                                      //勾选道具41
        {
            m_Checked[41] = true;
            PlayerPrefs.SetInt("UseItem41", 1);
            Refresh();
        }
    }
    /// <summary>
    /// Sets the quest menu's return target to SHOP so leaving it comes back here, then clears the
    /// task button's red point.
    /// </summary>
    void OnButtonTask()
    {
        MenuQuest.m_BackTo = ViewGarage.UIState.SHOP;
        ViewGarage.Instance.SetUIState(ViewGarage.UIState.QUEST);
        RedPoint.Touch("TaskButton", false);
    }
}
