/*
 * Runs the gem lottery screen. In the Normal state it shows the single-draw and ten-draw prices,
 * noble VIP discounted prices, first-draw activity banners and extra-award previews. In the
 * ShowOne and ShowTen states it fills the result panels from a server draw response. ShowResultOne
 * and ShowResultTen store that response in m_ResultInfo and set m_State, so a later RebuildWidget
 * redraws the same result. The draw buttons check for a free draw or an affordable cost before
 * sending the request, and OnBack returns the screen to Normal. Update counts m_RefreshTime down
 * so that RefreshTime updates the free-draw countdown about once per second.
 */
using UnityEngine;

public class MenuGemLottery : MenuComponent<MenuGemLottery>
{
    public GameObject   m_Panel;              // 界面本身
    public GameObject   m_ResultOne;
    public GameObject   m_ResultTen;
    public GameObject   m_ExtraAward;
    public GameObject   m_ButtonOne;
    public GameObject   m_ButtonTen;
    public GameObject   m_PanelButtonOne;
    public UILabel      m_OnePrice;
    public GameObject   m_OneVipPrice;
    public UILabel      m_TenPrice;
    public GameObject   m_TenVipPrice;
    public UISprite     m_OnePriceType;
    public UISprite     m_TenPriceType;
    public UILabel      m_OnePrice2;            // 继承进去的相关组件（再来10次）
    public GameObject   m_OneVipPrice2;
    public UILabel      m_TenPrice2;
    public GameObject   m_TenVipPrice2;
    public UISprite     m_OnePriceType2;
    public UISprite     m_TenPriceType2;

    public GameObject   m_ShowOneExp;
    public GameObject   m_ShowOneAward;
    public GameObject   m_ShowTenExp;
    /// <summary>
    /// Indexed by award position in ShowResultTen, so it needs at least bAwardNum entries.
    /// </summary>
    public GameObject[] m_ShowTenAward;
    /// <summary>
    /// Slot 0 shows resource awards that are not jewels, with level and quality colour. Slot 1
    /// shows every other award as an icon with a count.
    /// </summary>
    public GameObject[] m_ExtraAwardItem;
    public UILabel      m_NextBreakOut;
    public UILabel      m_NextBreakOut2;
    public GameObject   m_LeftAwardItem;
    public GameObject   m_RightAwardItem;
    public UILabel      m_FreeLabel;
    //活动使用
    public GameObject m_Activity1;
    public GameObject m_Activity2;
    public GameObject m_Box1;
    public GameObject m_Box2;
    public GameObject m_LotterryRedPoint;

    /// <summary>
    /// The last draw response. It is kept so that RebuildWidget can redraw the ShowOne or ShowTen
    /// panel from it.
    /// </summary>
    Protocol.CSResDrawLotteryPara m_ResultInfo;
    /// <summary>
    /// Selects which branch RebuildWidget takes. Only the result methods and OnBack change it.
    /// </summary>
    [HideInInspector] public State m_State = State.Normal;
    uint m_ShowExpID1 = 0;  // 用于继承界面的GemsTip显示，因为面板被隐藏了
    uint m_ShowExpID2 = 0;  // 用于继承界面的GemsTip显示，因为面板被隐藏了
    /// <summary>
    /// RebuildWidget sets this to zero, so the first Update after it goes negative and refreshes at
    /// once; RefreshTime then sets it back to one second.
    /// </summary>
    float m_RefreshTime = 0.0f;// 刷新计时器

    //////////////////////////////////////////////////////////////////////////
    void OnCloseExtra()
    {
        m_ExtraAward.SetActiveRecursively(false);
    }

    //////////////////////////////////////////////////////////////////////////
    static public bool CanAffordCost(Protocol.LotteryDrawInfo info)
    {
        // Checks gold, then trophy, then luck point. A currency is checked only when its
        // undiscounted cost is above zero, but the discounted cost is what gets compared with the
        // balance. For example, a gold cost of 100 that discounts to 90 against 80 gold opens a
        // popup and returns false. The first shortfall opens an OkCancel popup that is given the
        // matching Charge member and stops the checks. Costs that are all zero return true.
        if (info.dwConsumeGold > 0 && ssVipData.GetNobleVIPDiscountCost(info.dwConsumeGold) > ssPlayerInfo.Gold)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeGold, null, Localization.instance.Get("NotEnoughGold"));
            return false;
        }
        if (info.dwConsumeTrophy > 0 && ssVipData.GetNobleVIPDiscountCost(info.dwConsumeTrophy) > ssPlayerInfo.Trophy)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargeTrophy, null, Localization.instance.Get("NotEnoughTrophy"));
            return false;
        }
        if (info.dwConsumeLuckPoint > 0 && ssVipData.GetNobleVIPDiscountCost(info.dwConsumeLuckPoint) > ssPlayerInfo.Point)
        {
            MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, ssPlayerInfo.ChargePoint, null, Localization.instance.Get("NotEnoughPoint"));
            return false;
        }
        return true;
    }

    //////////////////////////////////////////////////////////////////////////
    void SetPriceType(Protocol.LotteryDrawInfo info, UILabel price, UISprite typeIcon,GameObject goVip)
    {
        // Shows the undiscounted cost of only the first nonzero currency, in the order gold,
        // trophy, luck point. When every cost is zero it shows "0" and hides the currency icon.
        if (info.dwConsumeGold > 0)
        {
            price.text = info.dwConsumeGold.ToString();
            typeIcon.spriteName = "Gold";
        }
        else if (info.dwConsumeTrophy > 0)
        {
            price.text = info.dwConsumeTrophy.ToString();
            typeIcon.spriteName = "FriendBounsDiamond1";
        }
        else if (info.dwConsumeLuckPoint > 0)
        {
            price.text = info.dwConsumeLuckPoint.ToString();
            typeIcon.spriteName = "Thing10000007";
        }
        else
        {
            price.text = "0";
            typeIcon.gameObject.SetActiveRecursively(false);
        }
        
        // The discounted price goes into the separate VIP object, under its "price" and "icon"
        // children.
        ShowNobleVipPrice(info, goVip);
    }

	void ShowNobleVipPrice(Protocol.LotteryDrawInfo info, GameObject goVip){
		// The discounted price is shown only when the noble config is loaded and the VIP level is
		// between 1 and bLevelNum inclusive. Otherwise the whole VIP object is hidden.
		if(ssVipData.m_NobleCfg != null && ssVipData.m_NobleVipLevel >= 1 && ssVipData.m_NobleVipLevel <= ssVipData.m_NobleCfg.bLevelNum){
			if(info.dwConsumeGold > 0){
				goVip.transform.Find("price").GetComponent<UILabel>().text = ssVipData.GetNobleVIPDiscountCost(info.dwConsumeGold).ToString();
				goVip.transform.Find("icon").GetComponent<UISprite>().spriteName = "Gold";
			}else if(info.dwConsumeTrophy > 0){
				goVip.transform.Find("price").GetComponent<UILabel>().text = ssVipData.GetNobleVIPDiscountCost(info.dwConsumeTrophy).ToString();
				goVip.transform.Find("icon").GetComponent<UISprite>().spriteName = "FriendBounsDiamond1";
			}else if(info.dwConsumeLuckPoint > 0){
				goVip.transform.Find("price").GetComponent<UILabel>().text = ssVipData.GetNobleVIPDiscountCost(info.dwConsumeLuckPoint).ToString();
				goVip.transform.Find("icon").GetComponent<UISprite>().spriteName = "Thing10000007";
			}else{
				// In the zero-cost case only the price text changes, and the icon keeps whatever
				// sprite it had.
				goVip.transform.Find("price").GetComponent<UILabel>().text = "0";
			}
		}else{
			goVip.SetActiveRecursively(false);
		}
	}
		/// <summary>
		/// 设置主界面的颜色信息
		/// </summary>
		/// <param name="obj">主界面</param>
		/// <param name="quality">非常重要，颜色的级别</param>
	void SetFrameworkColor(GameObject obj, byte quality)
	{
		// Expects the children BG/Framework/Background, Light1 and Light2 under obj. The
		// background takes the BACKGROUND colour part and both lights take the FRAMEWORK part.
		UISlicedSprite uiBackground = obj.transform.FindChild("BG/Framework/Background").GetComponent<UISlicedSprite>();
		UISlicedSprite uiLight1 = obj.transform.FindChild("BG/Framework/Light1").GetComponent<UISlicedSprite>();
		UISlicedSprite uiLight2 = obj.transform.FindChild("BG/Framework/Light2").GetComponent<UISlicedSprite>();
		uiBackground.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.BACKGROUND);
		uiLight1.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
		uiLight2.color = GemsDataManager.Instance.GetQualityColor(quality, GemsDataManager.QualityColorPart.FRAMEWORK);
	}
    public override void RebuildWidget()
    {
        // All result and extra-award panels are hidden first, so only the branch chosen below
        // shows anything.
        m_RefreshTime = 0.0f;   // 设定时间
        m_ExtraAward.SetActiveRecursively(false);
        m_ResultOne.SetActiveRecursively(false);
        m_ResultTen.SetActiveRecursively(false);
		
        switch (m_State)
        {
            case State.Normal :
                {
                    m_Panel.SetActiveRecursively(true);
                    // The main buttons and the "again" buttons on the result panels read the same
                    // draw info, so both show the same prices.
                    SetPriceType(ssLotteryData.GetLotteryDrawInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_ONE), m_OnePrice, m_OnePriceType,m_OneVipPrice);
                    SetPriceType(ssLotteryData.GetLotteryDrawInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_TEN), m_TenPrice, m_TenPriceType,m_TenVipPrice);
                    SetPriceType(ssLotteryData.GetLotteryDrawInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_ONE), m_OnePrice2,m_OnePriceType2,m_OneVipPrice2);
                    SetPriceType(ssLotteryData.GetLotteryDrawInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_TEN), m_TenPrice2,m_TenPriceType2,m_TenVipPrice2);
					// Shows bNeedBoostNum plus one. A bNeedBoostNum of 4 is displayed as 5.
					m_NextBreakOut.text = string.Format(Localization.instance.Get("GemLotteryBreakOut"), (ssLotteryData.m_ValidLotteryInfoPara.bNeedBoostNum + 1).ToString());
                    Protocol.ENMAWARDCONTENTTYPE type;
                    SSRes.THINGTYPE thingType;
                    int count;
                    string icon, tip;
				Protocol.LotteryInfo lotteryInfo;
				//单抽活动
				lotteryInfo = ssLotteryData.GetLotteryInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_ONE);
				// Side panels are set up only when the server sends an extra config. The
				// activity-open flag decides between the activity banner, which carries the
				// server's text, and the box.
				if (lotteryInfo.bHasExtraLotteryCfg > 0) {
					if (lotteryInfo.stExtraJewelLotteryCfg.bIsFirstLotteryActivityOpen == 0) {
						m_Activity1.SetActiveRecursively (false);
						m_Box1.SetActiveRecursively (true);
					} else {
						m_Activity1.SetActiveRecursively (true);
						m_Box1.SetActiveRecursively (false);
						UILabel uiActivityText1 = m_Activity1.transform.Find ("MenuGemLottery_Activity1_Text").GetComponent<UILabel> ();
						uiActivityText1.text = StringUtility.UTF8BytesToString (ref lotteryInfo.stExtraJewelLotteryCfg.szFirstLotteryContent);
					}		
					// Only the first extra item is previewed. Its ID is kept for the tip that
					// ShowExp1 opens.
					Protocol.AwardInfo info = lotteryInfo.stExtraJewelLotteryCfg.stExtraJewelLotteryInfo.astExtraItem [0];
					m_ShowExpID1 = info.stContent.stItemValue.dwItemID;
					
					SSRes.DropMaterial material = GemsDataManager.Instance.GetResourceDropParam (info.stContent.stItemValue.dwItemID);
					tip = ssUtil.GetAwardNameAndCount (info, out count);
					icon = ssUtil.GetAwardTypeAndCount (info, out count, out type, out thingType);

					UISprite uiSprite = m_LeftAwardItem.transform.Find ("Sprite").GetComponent<UISprite> ();
					string strName = "MenuGemLottery_LeftSign_Name";
					UILabel uiName = m_LeftAwardItem.transform.Find (strName).GetComponent<UILabel> ();
					string strExp = "MenuGemLottery_LeftSign_Exp";
					UILabel uiExp = m_LeftAwardItem.transform.Find (strExp).GetComponent<UILabel> ();
					UILabel uiLevel = m_LeftAwardItem.transform.Find ("Level_1").GetComponent<UILabel> ();
					// The level text comes from the quality byte in iExtraPara1. An empty result
					// hides the level background.
					uiLevel.text = GemsDataManager.Instance.GetQualityExtraLevel ((byte)info.stContent.stItemValue.iExtraPara1);
					if (uiLevel.text.Length == 0) {
						m_LeftAwardItem.transform.Find ("LvBG").gameObject.SetActiveRecursively (false);
					}
					uiName.text = StringUtility.UTF8BytesToString (ref material.szName);
					uiExp.text = string.Format (Localization.instance.Get ("GemMatExpPanel"), material.dwEXP.ToString ());
					// The colour here comes from the material table's bQuality, not from
					// iExtraPara1 as in the result panels.
					SetFrameworkColor (m_LeftAwardItem, material.bQuality);
				}
				// Repeats the single-draw setup for the ten-draw config, using the right-side item
				// and m_ShowExpID2.
				lotteryInfo = ssLotteryData.GetLotteryInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_TEN);
				if (lotteryInfo.bHasExtraLotteryCfg > 0) {
					if (lotteryInfo.stExtraJewelLotteryCfg.bIsFirstLotteryActivityOpen == 0) {
						m_Activity2.SetActiveRecursively (false);
						m_Box2.SetActiveRecursively (true);
					} else {
						m_Activity2.SetActiveRecursively (true);
						m_Box2.SetActiveRecursively (false);
						UILabel uiActivityText2 = m_Activity2.transform.Find ("MenuGemLottery_Activity2_Text").GetComponent<UILabel> ();
						uiActivityText2.text = StringUtility.UTF8BytesToString (ref lotteryInfo.stExtraJewelLotteryCfg.szFirstLotteryContent);
					}					
					Protocol.AwardInfo info = lotteryInfo.stExtraJewelLotteryCfg.stExtraJewelLotteryInfo.astExtraItem [0];
					m_ShowExpID2 = info.stContent.stItemValue.dwItemID;
					
					SSRes.DropMaterial material = GemsDataManager.Instance.GetResourceDropParam (info.stContent.stItemValue.dwItemID);
					tip = ssUtil.GetAwardNameAndCount (info, out count);
					icon = ssUtil.GetAwardTypeAndCount (info, out count, out type, out thingType);
					
					UISprite uiSprite = m_RightAwardItem.transform.Find ("Sprite").GetComponent<UISprite> ();
					UILabel uiName = m_RightAwardItem.transform.Find ("MenuGemLottery_RightSign_Name").GetComponent<UILabel> ();
					UILabel uiExp = m_RightAwardItem.transform.Find ("MenuGemLottery_RightSign_Exp").GetComponent<UILabel> ();
					UILabel uiLevel = m_RightAwardItem.transform.Find ("Level_1").GetComponent<UILabel> ();
					uiLevel.text = GemsDataManager.Instance.GetQualityExtraLevel ((byte)info.stContent.stItemValue.iExtraPara1);
					if (uiLevel.text.Length == 0) {
						m_RightAwardItem.transform.Find ("LvBG").gameObject.SetActiveRecursively (false);
					}
					uiName.text = StringUtility.UTF8BytesToString (ref material.szName);
					uiExp.text = string.Format (Localization.instance.Get ("GemMatExpPanel"), material.dwEXP.ToString ());
					SetFrameworkColor (m_RightAwardItem, material.bQuality);
				}
				//单抽免费
				if (ssUtil.GetCurrentServerTime () > (int)ssLotteryData.m_FreeJewelLotteryTime) {
					m_LotterryRedPoint.SetActiveRecursively (true);
				} else {
					m_LotterryRedPoint.SetActiveRecursively (false);
				}
				 
				break;
			}
            // Redraws from the stored m_ResultInfo. The result methods themselves set m_State
            // again.
            case State.ShowOne : ShowResultOne(m_ResultInfo); break;
            case State.ShowTen : ShowResultTen(m_ResultInfo); break;
        }
    }

    /// <summary>
    /// Fills both m_ShowOneExp and m_ShowTenExp with the same material from the first extra item,
    /// so whichever result panel is visible shows it. It then shows the first activity extra item
    /// when the server sent one.
    /// </summary>
    void ShowExtraAward(Protocol.ExtraJewelLotteryInfo info)
    {
        Protocol.ENMAWARDCONTENTTYPE type;
        SSRes.THINGTYPE thingType;
        int count;
        string icon, tip;

        // 宝石经验
        Protocol.AwardInfo award = info.astExtraItem[0];
        tip = ssUtil.GetAwardNameAndCount(award, out count);
        icon = ssUtil.GetAwardTypeAndCount(award, out count, out type, out thingType);
        SSRes.DropMaterial material = GemsDataManager.Instance.GetResourceDropParam(award.stContent.stItemValue.dwItemID);

        UISprite uiIcon = m_ShowOneExp.transform.Find("Item").GetComponent<UISprite>();
        UILabel uiName = m_ShowOneExp.transform.Find("MenuGemLottery_Exp_Name1").GetComponent<UILabel>();
        UILabel uiLevel = m_ShowOneExp.transform.Find("MenuGemLottery_Exp_Lv").GetComponent<UILabel>();
        UILabel _uiLevel = m_ShowOneExp.transform.Find("Level_1").GetComponent<UILabel>();
        uiIcon.spriteName = icon;
        uiIcon.MakeSizePerfect();
        uiName.text = StringUtility.UTF8BytesToString(ref material.szName);
        // Uses the "GemMatExp" text key, while the Normal panel uses "GemMatExpPanel".
        uiLevel.text = string.Format(Localization.instance.Get("GemMatExp"), material.dwEXP.ToString());
        _uiLevel.text = GemsDataManager.Instance.GetQualityExtraLevel((byte)award.stContent.stItemValue.iExtraPara1);
        if (_uiLevel.text.Length == 0)
        {
            m_ShowOneExp.transform.Find("LvBG").gameObject.SetActiveRecursively(false);
        }
		SetFrameworkColor(m_ShowOneExp, material.bQuality);

        uiIcon = m_ShowTenExp.transform.Find("Item").GetComponent<UISprite>();
        uiName = m_ShowTenExp.transform.Find("MenuGemLottery_Exp_Name2").GetComponent<UILabel>();
        uiLevel = m_ShowTenExp.transform.Find("MenuGemLottery_Exp_Lv").GetComponent<UILabel>();
        _uiLevel = m_ShowTenExp.transform.Find("Level_1").GetComponent<UILabel>();
        uiIcon.spriteName = icon;
        uiIcon.MakeSizePerfect();
        uiName.text = StringUtility.UTF8BytesToString(ref material.szName);
        uiLevel.text = string.Format(Localization.instance.Get("GemMatExp"), material.dwEXP.ToString());
        _uiLevel.text = GemsDataManager.Instance.GetQualityExtraLevel((byte)award.stContent.stItemValue.iExtraPara1);
        if (_uiLevel.text.Length == 0)
        {
            m_ShowTenExp.transform.Find("LvBG").gameObject.SetActiveRecursively(false);
        }
		SetFrameworkColor(m_ShowTenExp, material.bQuality);

        // Only the first activity extra item is shown, even if bActivityExtraItemNum is larger.
        if (info.bActivityExtraItemNum > 0)
        {
            m_ExtraAward.SetActiveRecursively(true);
            tip = ssUtil.GetAwardNameAndCount(info.astActivityExtraItem[0], out count);
            icon = ssUtil.GetAwardTypeAndCount(info.astActivityExtraItem[0], out count, out type, out thingType);

            // 资源类型
            if (Protocol.ENMAWARDCONTENTTYPE.ENMAWARDCONTENTTYPE_RESOURCE == type && SSRes.THINGTYPE.SSRES_RESOURCEJEWEL != thingType)
            {
                m_ExtraAwardItem[1].SetActiveRecursively(false);

                uiIcon = m_ExtraAwardItem[0].transform.Find("Item").GetComponent<UISprite>();
                uiName = m_ExtraAwardItem[0].transform.Find("Name").GetComponent<UILabel>();
                UILabel _uiName = m_ExtraAwardItem[0].transform.Find("MenuGemLottery_GemMat_Lv").GetComponent<UILabel>();
                uiLevel = m_ExtraAwardItem[0].transform.Find("Level_1").GetComponent<UILabel>();
                uiIcon.spriteName = icon;
                uiName.text = tip;
                _uiName.text = string.Format(Localization.instance.Get("GemLevel"), info.astActivityExtraItem[0].stContent.stItemValue.iExtraPara2.ToString());
                uiLevel.text = GemsDataManager.Instance.GetQualityExtraLevel((byte)info.astActivityExtraItem[0].stContent.stItemValue.iExtraPara1);
                if (uiLevel.text.Length == 0)
                {
                    m_ExtraAwardItem[0].transform.Find("LvBG").gameObject.SetActiveRecursively(false);
                }
				SetFrameworkColor(m_ExtraAwardItem[0], (byte)info.astActivityExtraItem[0].stContent.stItemValue.iExtraPara1);
            }
            else
            {
                m_ExtraAwardItem[0].SetActiveRecursively(false);
                uiIcon = m_ExtraAwardItem[1].transform.Find("Icon").GetComponent<UISprite>();
                UILabel uiLabel = m_ExtraAwardItem[1].transform.Find("Label").GetComponent<UILabel>();
                uiIcon.spriteName = icon;
                uiIcon.MakePixelPerfect();
                uiLabel.text = 'x' + count.ToString();
            }
        }
    }

    // 单抽结果
    //////////////////////////////////////////////////////////////////////////
    public void ShowResultOne(Protocol.CSResDrawLotteryPara para)
    {
        // The response is stored first so that a rebuild in the ShowOne state can replay it.
        m_ResultInfo = para;
        m_Panel.SetActiveRecursively(false);
        m_ResultOne.SetActiveRecursively(true);

        Protocol.ENMAWARDCONTENTTYPE type;
        SSRes.THINGTYPE thingType;
        int count;
        // Reads only the first award in the response.
        string icon= ssUtil.GetAwardTypeAndCount(para.astAwardInfo[0], out count, out type, out thingType);

        UISprite uiIcon = m_ShowOneAward.transform.Find("Item").GetComponent<UISprite>();
        // Child names are built from the award object's own name. An object named Award1 would be
        // looked up as MenuGemLottery_Award1_Name and MenuGemLottery_Award1_Lv.
        string tempName = "MenuGemLottery_" + m_ShowOneAward.name + "_Name";
        UILabel uiName = m_ShowOneAward.transform.Find(tempName).GetComponent<UILabel>();
        string tempLevel = "MenuGemLottery_" + m_ShowOneAward.name + "_Lv";
        UILabel uiLevel = m_ShowOneAward.transform.Find(tempLevel).GetComponent<UILabel>();
        UILabel uiLvel1 = m_ShowOneAward.transform.Find("Level_1").GetComponent<UILabel>();

        uiIcon.spriteName = icon;
        uiIcon.MakeSizePerfect();
        uiLvel1.text = GemsDataManager.Instance.GetQualityExtraLevel((byte)para.astAwardInfo[0].stContent.stItemValue.iExtraPara1);
        if (uiLvel1.text.Length == 0) {
            m_ShowOneAward.transform.Find("LvBG").gameObject.SetActiveRecursively(false);
        }
        // The gem name comes from the gem table by item ID. iExtraPara2 is shown as the level and
        // iExtraPara1 is used as the quality.
        SSRes.JewelList jwel = GemsDataManager.Instance.GetGemDescByGemId(para.astAwardInfo[0].stContent.stItemValue.dwItemID);
        uiName.text = StringUtility.UTF8BytesToString(ref jwel.szJewelName);
        uiLevel.text = string.Format(Localization.instance.Get("GemLevel"), para.astAwardInfo[0].stContent.stItemValue.iExtraPara2.ToString());

        SetFrameworkColor(m_ShowOneAward, (byte)para.astAwardInfo[0].stContent.stItemValue.iExtraPara1);

        // The boost count from the response goes into the result panel's label, using the same
        // plus-one display as the Normal panel.
        m_NextBreakOut2.text = string.Format(Localization.instance.Get("GemLotteryBreakOut"), (para.bNeedBoostNum + 1).ToString());

        // Extra awards are shown only when the flag is exactly 1.
        if (para.bHasExtraLotteryInfo == 1)
        {
            ShowExtraAward(para.stExtraJewelLotteryInfo);
        }

        m_State = State.ShowOne;
		// Hides the discounted "again" price for players without a noble VIP level or config. This
		// test has no upper level bound, unlike ShowNobleVipPrice.
		if (ssVipData.m_NobleVipLevel < 1 || null == ssVipData.m_NobleCfg){
			m_OneVipPrice2.SetActiveRecursively(false);
		}
    }

    // 十连抽结果
    //////////////////////////////////////////////////////////////////////////
    public void ShowResultTen(Protocol.CSResDrawLotteryPara para)
    {
        m_ResultInfo = para;
        m_Panel.SetActiveRecursively(false);
        m_ResultTen.SetActiveRecursively(true);

        // Fills one slot for each of the bAwardNum awards. Slots past that count keep whatever
        // they showed before.
        for (int i = 0; i < para.bAwardNum; ++i)
        {
            Protocol.AwardInfo info = para.astAwardInfo[i];

            GameObject go = m_ShowTenAward[i];
            Protocol.ENMAWARDCONTENTTYPE type;
            SSRes.THINGTYPE thingType;
            int count;
            string icon = ssUtil.GetAwardTypeAndCount(info, out count, out type, out thingType);

            UISprite uiIcon = go.transform.Find("Item").GetComponent<UISprite>();
            string tempName = "MenuGemLottery_" + go.name + "_Name";
            UILabel uiName = go.transform.Find(tempName).GetComponent<UILabel>();
            string tempLevel = "MenuGemLottery_" + go.name + "_Lv";
            UILabel uiLevel = go.transform.Find(tempLevel).GetComponent<UILabel>();
            UILabel uiLevel1 = go.transform.Find("Level_1").GetComponent<UILabel>();

            // Unlike the single-draw panel, the icon here is not resized after the sprite changes.
            uiIcon.spriteName = icon;
            SSRes.JewelList jwel = GemsDataManager.Instance.GetGemDescByGemId(info.stContent.stItemValue.dwItemID);
            uiName.text = StringUtility.UTF8BytesToString(ref jwel.szJewelName);
            uiLevel.text = string.Format(Localization.instance.Get("GemLevel"), info.stContent.stItemValue.iExtraPara2.ToString());
            uiLevel1.text = GemsDataManager.Instance.GetQualityExtraLevel((byte)info.stContent.stItemValue.iExtraPara1);
            if (uiLevel1.text.Length == 0)
            {
                go.transform.Find("LvBG").gameObject.SetActiveRecursively(false);
            }
			SetFrameworkColor(go, (byte)info.stContent.stItemValue.iExtraPara1);
        }

        if (para.bHasExtraLotteryInfo == 1)
        {
            ShowExtraAward(para.stExtraJewelLotteryInfo);
        }

        m_State = State.ShowTen;

		// Same noble VIP check as the single-draw result, here for the ten-draw "again" price.
		if (ssVipData.m_NobleVipLevel < 1 || null == ssVipData.m_NobleCfg){
			m_TenVipPrice2.SetActiveRecursively(false);
		}
    }

    // 抽一次
    //////////////////////////////////////////////////////////////////////////
    void OnLottery1()
    {
        // Taps are ignored while the single-draw result animation is playing.
        if (IsPlayingResultAnimation(m_ResultOne)) return;

        // A free draw is available once the server time passes the free time. Because of the
        // short-circuit, CanAffordCost and its popup are skipped in that case.
        if (ssUtil.GetCurrentServerTime() > (int)ssLotteryData.m_FreeJewelLotteryTime || CanAffordCost(ssLotteryData.GetLotteryDrawInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_ONE)))
        {
            // The old result panel is hidden before the request goes out.
            m_ResultOne.SetActiveRecursively(false);
            ssLotteryData.RequestGemLottery(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_ONE);
            // Unity's Invoke calls the method by name after two seconds, so EnableLotteryButton
            // has to keep that exact name.
            Invoke("EnableLotteryButton", 2.0f);
        }
    }

    // 抽十次
    //////////////////////////////////////////////////////////////////////////
    void OnLottery2()
    {
        if (IsPlayingResultAnimation(m_ResultTen)) return;

        // The ten-draw has no free path and always has to pass the cost check.
        if (CanAffordCost(ssLotteryData.GetLotteryDrawInfo(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_TEN)))
        {
            m_ResultTen.SetActiveRecursively(false);
            ssLotteryData.RequestGemLottery(Protocol.ENMLottery_Type.ENMLOTTERY_TYPE_JEWEL_TEN);
            Invoke("EnableLotteryButton", 2.0f);
        }
    }

    void EnableLotteryButton()
    {
    }

    void ShowExp1()
    {
        // m_ShowExpID1 stays 0 until RebuildWidget finds a single-draw extra config.
        GemsTips.Create(m_ShowExpID1, GemsTips.eMateriaType.Material, 0, "UI1");
    }

    void ShowExp2()
    {
        GemsTips.Create(m_ShowExpID2, GemsTips.eMateriaType.Material, 0, "UI1");
    }

    //////////////////////////////////////////////////////////////////////////
    void OnBack()
    {
        // m_State has to be Normal before any rebuild. Otherwise RebuildWidget redraws the stored
        // result again.
        m_State = State.Normal;
        MenuGemLottery.Refresh();
    }

    //////////////////////////////////////////////////////////////////////////
    bool IsPlayingResultAnimation(GameObject _resultGo)
    {
        // Returns true only when the object exists and is active, has an Animation, and that
        // animation is playing. Every other case returns false.
        if (_resultGo && _resultGo.active)
        {
            Animation animation = _resultGo.GetComponent<Animation>();
            if (animation)
            {
                return animation.isPlaying;
            }
        }
        return false;
    }

    void Update()
    {
        // Subtracts the frame time, so RefreshTime runs roughly once per second, whatever state
        // the screen is in.
        m_RefreshTime -= Time.deltaTime;    // 帧计同步
        if (m_RefreshTime < 0)
        {
            RefreshTime();
        }
    }

    public void RefreshTime()
    {
        // The timer is reset first, so the next refresh comes one second later.
        m_RefreshTime = 1.0f;

        GameObject freeButton1 = m_PanelButtonOne.transform.Find("MenuGemLottery_Button1_Free").gameObject;
        GameObject price1 = m_PanelButtonOne.transform.Find("Price").gameObject;
        // When the free draw is available, the free button replaces the price and the countdown
        // label is hidden.
        if (ssUtil.GetCurrentServerTime() > (int)ssLotteryData.m_FreeJewelLotteryTime)
        {
            freeButton1.SetActiveRecursively(true);
            price1.SetActiveRecursively(false);
            m_FreeLabel.gameObject.active = false;
        }
        else
        {
            m_FreeLabel.gameObject.active = true;
            // The remaining seconds are the free time minus the server time. For example, a free
            // time of 1000 at a server time of 940 passes 60 to GetExpireString.
            m_FreeLabel.text = string.Format(Localization.instance.Get("GemLotteryFreeLast"), ssUtil.GetExpireString((uint)((long)ssLotteryData.m_FreeJewelLotteryTime - ssUtil.GetCurrentServerTime())));
            freeButton1.SetActiveRecursively(false);
            price1.SetActiveRecursively(true);
			// For players without a noble VIP level or config, the discounted single price is
			// hidden while the paid price is showing.
			if(ssVipData.m_NobleVipLevel < 1 || null == ssVipData.m_NobleCfg){
				m_OneVipPrice.SetActiveRecursively(false);
			}
        }
    }

    /// <summary>
    /// Normal shows the main panel with prices. ShowOne and ShowTen show the single-draw and
    /// ten-draw result panels.
    /// </summary>
    public enum State
    {
        Normal,
        ShowOne,
        ShowTen,
    }
}
