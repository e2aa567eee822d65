/*
 * Shows the world PVP rooms of the selected category and lets the player join one, read its rules
 * or open results. RebuildWidget fills a grid from ssWorldPVPData.m_WorldPVPList, names each item
 * by its list index and points its buttons at this object. OnJoin reads that name back to find the
 * match, checks stamina and cost, stores the match in ssWorldPVPData and moves the garage to car
 * selection. Other handlers open the lucky draw, the rule web page, or the result and list
 * screens.
 */
#region

using System.Collections.Generic;
using Protocol;
using UnityEngine;

#endregion

public class WorldPVPRoom : MenuComponent<WorldPVPRoom>
{
    public UIGrid m_Grid;

    public UIPanel m_Panel;

    public UILabel m_Lucky;

    public UILabel m_Title;

    public GameObject m_Flag1;

    public GameObject m_Flag2;

    public GameObject m_RuleRoot;

    public GameObject m_RuleButton;

    private string m_OrigTitle;

    private readonly List<GameObject> m_ItemList = new List<GameObject>();

    private void Awake()
    {
        this.m_OrigTitle = this.m_Title.text;
    }

    /// <summary>
    /// Records the current garage state as the return point before opening the lucky lottery.
    /// </summary>
    private void OnLucky()
    {
        MenuComponentBase.MenuGo_SetFrom(ViewGarage.m_CurrentUIState);
        MenuBuyVIPMod.OnLotteryBtnClick(MenuBuyVIPMod.DrawType.Lucky);
    }
    //创建道具时使用

    public override void RebuildWidget()
    {
        for (int i = 0; i < m_ItemList.Count; i++)
        {
            // Destroy only takes effect at the end of the frame, so items are detached first.
            // Otherwise old items would still be grid children when Reposition runs below.
            m_ItemList[i].transform.parent = null;
            Destroy(m_ItemList[i]);
        }

        m_ItemList.Clear();
        for (int i = 0; i < ssWorldPVPData.m_WorldPVPList.Count; i++)
        {
            PVPMatchInfo info = ssWorldPVPData.m_WorldPVPList[i];
            string name = StringUtility.UTF8BytesToString(ref info.szCategory);

            // Items keep their index in the full list even when others are skipped. For example,
            // if only entries 2 and 5 match, the items are named 2 and 5.
            if (WorldPVPCtg.m_CurrentSelectedCategory != name)
            {
                continue;
            }
            else
            {
                //创建载具道具 "UI/PVP/ItemWorldPVPRoom2" || "UI/PVP/ItemWorldPVPRoom";
                GameObject obj = null;
                // Rooms whose first award is gold use the second prefab.
                if (info.bAwardNum > 0 && info.astAwardInfo[0].stContent.dwGoldNum > 0)
                {
                    obj = Instantiate(Resources.Load("UI/PVP/ItemWorldPVPRoom2")) as GameObject;
                }
                else
                {
                    obj = Instantiate(Resources.Load("UI/PVP/ItemWorldPVPRoom")) as GameObject;
                }
                obj.name = i.ToString();
                obj.transform.parent = m_Grid.transform;
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                UIButtonMessage[] btns = obj.GetComponentsInChildren<UIButtonMessage>();
                foreach (UIButtonMessage btn in btns)
                {
                    // Points each button at this object, so its messages reach handlers here such
                    // as OnJoin.
                    btn.target = gameObject;
                }

                m_ItemList.Add(obj);

                //设置内容
                UILabel trophy = obj.transform.Find("Label3").GetComponent<UILabel>();
                UILabel star = obj.transform.Find("Label4").GetComponent<UILabel>();
                UILabel price = obj.transform.Find("ButtonJoin/Cost").GetComponent<UILabel>();
                GameObject goldBg = obj.transform.Find("Gold").gameObject;
                GameObject diamondBg = obj.transform.Find("Diamond").gameObject;
                GameObject goldIcon = obj.transform.Find("ButtonJoin/Gold").gameObject;
                GameObject priceIcon = obj.transform.Find("ButtonJoin/Diamond").gameObject;
                // A gold first award shows the gold amount and hides the diamond background.
                // Otherwise a trophy amount is shown and the gold background is hidden. A second
                // award, when present, fills the star label.
                if (info.bAwardNum > 0)
                {
                    if (info.astAwardInfo[0].stContent.dwGoldNum > 0)
                    {
                        trophy.text = info.astAwardInfo[0].stContent.dwGoldNum.ToString();
                        diamondBg.SetActive(false);
                    }
                    else if (info.astAwardInfo[0].stContent.dwTrophyNum > 0)
                    {
                        trophy.text = info.astAwardInfo[0].stContent.dwTrophyNum.ToString();
                        goldBg.SetActive(false);
                    }
                }
                if (info.bAwardNum > 1)
                {
                    star.text = info.astAwardInfo[1].stContent.stItemValue.iItemValue.ToString();
                }
                //有的话，离开时间限制，优先用金币
                if (info.dwGoldToll > 0)
                {
                    // A gold toll is shown with the gold icon, so the diamond icon is hidden. A
                    // trophy toll hides the gold icon instead. Gold wins when both tolls are set.
                    priceIcon.SetActive(false);
                    price.text = info.dwGoldToll.ToString();
                }
                else if (info.dwTrophyToll > 0)
                {
                    goldIcon.SetActive(false);
                    price.text = info.dwTrophyToll.ToString();
                }
            }
        }

        m_Grid.Reposition();

        m_Lucky.gameObject.SetActiveRecursively(true);
        m_Lucky.text = ssPlayerInfo.Point.ToString();

        // The first category entry is treated as the all-rooms value: it shows the first flag and
        // hides the rules panel. Any other category shows the second flag and the rules.
        string allValue = ssWorldPVPData.m_WorldPVPCategory[0];
        if (WorldPVPCtg.m_CurrentSelectedCategory == allValue)
        {
            m_Flag1.SetActiveRecursively(true);
            m_Flag2.SetActiveRecursively(false);
            m_RuleRoot.SetActiveRecursively(false);
        }
        else
        {
            m_Flag1.SetActiveRecursively(false);
            m_Flag2.SetActiveRecursively(true);
            m_RuleRoot.SetActiveRecursively(true);
        }

        m_RuleButton.SetActiveRecursively(false);
    }

    private void OnRule()
    {
        //规则页面-web
        string url = Localization.instance.Get("WorldPVPTimelimitRuleURL");
        MenuComponent<MenuWebView>.Instance.ShowURL(url, false, false, false);
    }

    private void OnJoin(GameObject sender)
    {
        // Parses the item name set in RebuildWidget, so the value is an index into the full
        // m_WorldPVPList, not a grid position.
        int selectedIdx = int.Parse(sender.transform.parent.name);
        ssWorldPVPData.m_CurrentWorldPVPIndex = selectedIdx;
        ENMPAYTYPE payType = ENMPAYTYPE.ENMPAYTYPE_TROPHY;
        uint priceNum = 0;
        // Gold takes precedence, as in RebuildWidget. A gold toll of 50 charges 50 gold, while
        // zero gold and a trophy toll of 20 charges 20 trophies.
        if (ssWorldPVPData.m_WorldPVPList[selectedIdx].dwGoldToll > 0)
        {
            payType = ENMPAYTYPE.ENMPAYTYPE_GOLD;
            priceNum = ssWorldPVPData.m_WorldPVPList[selectedIdx].dwGoldToll;
        }
        else
        {
            priceNum = ssWorldPVPData.m_WorldPVPList[selectedIdx].dwTrophyToll;
        }

        // With no stamina left, a popup offers ChargeHeart and nothing is stored. If the cost
        // cannot be afforded, this method does nothing further.
        if (ssPlayerInfo.Tire <= 0)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeHeart, null, Localization.instance.Get("NotEnoughTire"));
        }
        else if(ssItemData.CanAffordCost(payType, (int)priceNum))
        {
            ssWorldPVPData.m_CurrentWorldPVPMatchID = ssWorldPVPData.m_WorldPVPList[selectedIdx].dwID;
            ssWorldPVPData.m_CurrentWorldPVPMatch = ssWorldPVPData.m_WorldPVPList[selectedIdx];
            ssGameData.m_StartGameMode = ssGameData.StartGameMode.WorldPVP;

            // Sets where car selection goes back to and where it goes next, then switches to it.
            MenuChooseCar.m_BackTo = ViewGarage.UIState.WORLD_PVP_ROOM;
            MenuChooseCar.m_Goto = ViewGarage.UIState.SHOP;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.CHOOSE_CAR);
        }
    }

    public void ToWorldPVPList()
    {
        ssWorldPVPData.m_MatchResultInGarage.Clear();
        // Only finished matches from the cached result mails are kept for display in the garage.
        foreach (KeyValuePair<ulong, MailInfo> kvp in ssWorldPVPData.m_WorldPVPResultCache)
        {
            MailInfo mailInfo = kvp.Value;
            if (mailInfo.stContent.stData.stPVPMatchMailInfo.bType == (byte) ENMPVPMATCHSTATE.ENMPVPMATCHSTATE_FINISH)
            {
                ssWorldPVPData.m_MatchResultInGarage.Add(mailInfo);
            }
        }

        // With no finished results the room list opens directly. Otherwise the settle screen is
        // shown first, flagged as opened from the garage.
        if (ssWorldPVPData.m_MatchResultInGarage.Count == 0)
        {
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_LIST);
        }
        else
        {
            WorldPVPSettle.m_ShowResultInGarage = true;
            ViewGarage.Instance.SetUIState(ViewGarage.UIState.WORLD_PVP_SETTLE);
        }
    }

    private void OnPVPList()
    {
        //发送赛事结果获取协议
        if (ssWorldPVPData.m_NeedReloadPVPResult || ssWorldPVPData.m_WorldPVPResultCache.Count == 0)
        {
            // Requests the result mails when a reload is flagged or the cache is empty. Only a
            // filled cache with no reload pending goes straight to ToWorldPVPList.
            ssWorldPVPData.RequestPVPResultMail();
        }
        else
        {
            ToWorldPVPList();
        }
    }

    void ShowFirstWebView()
    {
        // Shows the rule page once per player. The key joins a fixed prefix with the player ID and
        // is set to 1 after the first display, while a missing key reads as 0.
        int pass = GetPassCommonValue();
        if (pass == 0)
        {
            string url = Localization.instance.Get("WorldPVPTimelimitRuleURL");
            MenuComponent<MenuWebView>.Instance.ShowURL(url, false, false, false);
            SetPassCommonValue();
        }
    }

    void SetPassCommonValue()
    {
        string key = "FirstInWorldPVP" + ssPlayerInfo.ID.ToString();
        PlayerPrefs.SetInt(key, 1);
    }

    int GetPassCommonValue()
    {
        string key = "FirstInWorldPVP" + ssPlayerInfo.ID.ToString();
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetInt(key);
        }
        return 0;
    }
}
