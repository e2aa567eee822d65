using UnityEngine;
using System.Collections.Generic;
#if UNITY_ANDROID
#endif

public class MenuArsenal : MenuComponent<MenuArsenal>
{
	public UILabel				m_WeaponDesc;
	public GameObject			m_HasWeapon;
	public GameObject			m_NotHasWeapon;
	
	public UILabel				m_LabelHarm1;
	public UILabel				m_LabelSpeed1;
	public UILabel				m_LabelHarmIncreased;
	public UILabel				m_LabelSpeedIncreased;
	public UIFilledSprite		m_FilledSpriteHarm1;
	public UIFilledSprite		m_FilledSpriteSpeed1;
	public UISlicedSprite		m_SlicedSpriteHarm1;
	public UISlicedSprite		m_SlicedSpriteSpeed1;
	public UILabel				m_Money4Enhance;	
	
	public UILabel				m_LabelHarm2;
	public UILabel				m_LabelSpeed2;
	public UIFilledSprite		m_FilledSpriteHarm2;
	public UIFilledSprite		m_FilledSpriteSpeed2;
	public UISlicedSprite		m_SlicedSpriteHarm2;
	public UISlicedSprite		m_SlicedSpriteSpeed2;
	public UILabel				m_Money4Buy;
	
	public UISprite 			m_ButtonEnhanceBgGold;
	public UISprite 			m_ButtonEnhanceBgTrophy;
	
	public UISprite 			m_ButtonBuyBgGold;
	public UISprite 			m_ButtonBuyBgTrophy;
	
	public GameObject			m_MainWeaponAnchorPointLB;
	public GameObject			m_MainWeaponAnchorPointRT;
	public GameObject			m_MaxLevelAnchorPointLB;
	public GameObject			m_MaxLevelAnchorPointRT;
	public GameObject           m_ButtonBuyLottery;
	public GameObject           m_ButtonBuyOff;
	public GameObject           m_ButtonBuyWeapon;
	public GameObject           m_ButtonBoss;
	
	public GameObject           m_PointContainer;
	public GameObject           m_CountPoint;
	private List<GameObject>    m_CountPointList = new List<GameObject>();
	private GameObject          m_CountPointMask = null;
	
	public UILabel              m_WeaponLevelTip;
	public GameObject 			m_CurrentBulletInfo;
	
	private Protocol.ENMPAYTYPE       m_payTypeEnhance;
	private Protocol.ENMPAYTYPE       m_payTypeBuy;
	private bool                      m_NeedRefresh = true;
	private uint                      m_MaxWeaponDamage = 0;
	private uint                      m_MaxWeaponFireRate = 0;

	// Use this for initialization
	void Awake ()
	{
		//初始化军火库
		Arsenal.Instance.Init();
		m_HasWeapon.SetActiveRecursively(false);
		m_NotHasWeapon.SetActiveRecursively(false);
		
		m_ButtonEnhanceBgGold.gameObject.SetActiveRecursively(false);
		m_ButtonEnhanceBgTrophy.gameObject.SetActiveRecursively(false);		
		m_ButtonBuyBgGold.gameObject.SetActiveRecursively(false);
		m_ButtonBuyBgTrophy.gameObject.SetActiveRecursively(false);
        m_ButtonBuyLottery.SetActiveRecursively(false);
        m_ButtonBuyOff.SetActiveRecursively(false);
        m_ButtonBuyWeapon.SetActiveRecursively(false);
        m_ButtonBoss.SetActiveRecursively(false);
		
        m_CountPointMask = Instantiate(Resources.Load("UI/Normal/CountPointMask")) as GameObject;
        m_CountPointMask.transform.parent = m_CountPoint.transform;
        UISprite mask = m_CountPointMask.GetComponent<UISprite>();
        m_CountPointMask.transform.localScale = new Vector3(mask.GetAtlasSprite().outer.width, mask.GetAtlasSprite().outer.height, 1f);
	
		m_NeedRefresh = true;
		uint.TryParse(Localization.instance.Get("MaxWeaponDamage"), out m_MaxWeaponDamage);
		uint.TryParse(Localization.instance.Get("MaxWeaponFireRate"), out m_MaxWeaponFireRate);
	}
	
	public override void RebuildWidget()
	{
		if(Garage.Instance.m_CurrentCar != null && Garage.Instance.m_CurrentCar.active)
		{
			Garage.Instance.m_CurrentCar.SetActiveRecursively(false);
		}
		
		if(Arsenal.Instance.m_SelectedWeaponID > 0)
		{
			if (m_NeedRefresh || Arsenal.Instance.m_EquipCarID != ssPlayerInfo.CurVehicleID)
			{
				//初始化军火库
				Arsenal.Instance.Refresh();
				m_NeedRefresh = false;
			}

			RefreshCountPoint();	
			
			m_WeaponDesc.text = StringUtility.UTF8BytesToString(ref ssPlayerProfile.Instance.GetCommodity(Arsenal.Instance.m_SelectedWeaponID).szDesc);
			
			Protocol.WeaponInfo weaponInfo1 = ssWeaponInfo.QueryWeaponInfo(Arsenal.Instance.m_SelectedWeaponID);
			if(weaponInfo1 != null)
			{
				//选择的是已经购买的武器
				m_NotHasWeapon.SetActiveRecursively(false);
				m_HasWeapon.SetActiveRecursively(true);
				m_HasWeapon.transform.Find("LevelUp").gameObject.SetActiveRecursively(false);
				
				uint MaxLevel = ssPlayerProfile.Instance.GetFlightModeWeaponMaxLevel(weaponInfo1.dwID);
				SSRes.FlightModeWeaponLevel flightModeWeaponLevelInfo =
							ssPlayerProfile.Instance.GetFlightModeWeaponLevel(weaponInfo1.dwID, weaponInfo1.bLevel);
				
				m_LabelHarm1.text = string.Format("{0}", flightModeWeaponLevelInfo.dwDisplayDamage);
				m_LabelSpeed1.text = string.Format("{0}", flightModeWeaponLevelInfo.dwDisplayFireRate);
				m_CurrentBulletInfo.transform.Find("LabelHarm").GetComponent<UILabel>().text = string.Format("{0}", flightModeWeaponLevelInfo.dwDisplayDamage);
				m_CurrentBulletInfo.transform.Find("LabelSpeed").GetComponent<UILabel>().text = string.Format("{0}", flightModeWeaponLevelInfo.dwDisplayFireRate);
				
				m_LabelHarmIncreased.gameObject.active = false;
				m_LabelSpeedIncreased.gameObject.active = false;
				m_HasWeapon.transform.Find("ButtonEnhance").gameObject.SetActiveRecursively(false);
				m_HasWeapon.transform.Find("MaxLevel").gameObject.SetActiveRecursively(false);
				if(flightModeWeaponLevelInfo.dwUpgradeDiamond > 0)
				{
					m_Money4Enhance.text = string.Format("{0}", flightModeWeaponLevelInfo.dwUpgradeDiamond);
					m_payTypeEnhance = Protocol.ENMPAYTYPE.ENMPAYTYPE_DIAMOND;
				}
				else if(flightModeWeaponLevelInfo.dwUpgradeGold > 0)
				{
					m_Money4Enhance.text = string.Format("{0}", flightModeWeaponLevelInfo.dwUpgradeGold);
					m_payTypeEnhance = Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD;
				}
				
				if(weaponInfo1.bLevel < MaxLevel)
				{
					m_WeaponLevelTip.text = Localization.instance.Get("Arsenal_Current_Level");
					
					SSRes.FlightModeWeaponLevel flightModeWeaponLevelInfo2 =
							ssPlayerProfile.Instance.GetFlightModeWeaponLevel(weaponInfo1.dwID, weaponInfo1.bLevel + 1u);
					
					uint nHarm = flightModeWeaponLevelInfo2.dwDisplayDamage - flightModeWeaponLevelInfo.dwDisplayDamage;
					if(nHarm > 0)
					{
						m_LabelHarmIncreased.gameObject.active = true;
						m_LabelHarmIncreased.text = string.Format("+{0}", nHarm);	
					}
					
					uint nSpeedFireRate = flightModeWeaponLevelInfo2.dwDisplayFireRate - flightModeWeaponLevelInfo.dwDisplayFireRate;
					if(nSpeedFireRate > 0)
					{
						m_LabelSpeedIncreased.gameObject.active = true;
						m_LabelSpeedIncreased.text = string.Format("+{0}", nSpeedFireRate);	
					}						
							
					m_HasWeapon.transform.Find("ButtonEnhance").gameObject.SetActiveRecursively(true);
					if(m_payTypeEnhance == Protocol.ENMPAYTYPE.ENMPAYTYPE_DIAMOND)
					{
						m_ButtonEnhanceBgGold.gameObject.SetActiveRecursively(false);
					}
					else if(m_payTypeEnhance == Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD)
					{
						m_ButtonEnhanceBgTrophy.gameObject.SetActiveRecursively(false);
					}
				}
				else
				{
					m_WeaponLevelTip.text = Localization.instance.Get("Arsenal_MAX_Level");
					m_HasWeapon.transform.Find("MaxLevel").gameObject.SetActiveRecursively(true);
				}
				
				//计算进度加载血条
				SSRes.FlightModeWeaponLevel maxLevelInfo =
							ssPlayerProfile.Instance.GetFlightModeWeaponLevel(weaponInfo1.dwID, MaxLevel);
				
				if(m_MaxWeaponDamage > 0)
				{
					m_FilledSpriteHarm1.transform.localScale = new Vector3(maxLevelInfo.dwDisplayDamage * 200 / m_MaxWeaponDamage,15 , 1);
					m_SlicedSpriteHarm1.transform.localScale = new Vector3(maxLevelInfo.dwDisplayDamage * 200 / m_MaxWeaponDamage,16 , 1);
				}
				
				if(m_MaxWeaponFireRate > 0)
				{
					m_FilledSpriteSpeed1.transform.localScale = new Vector3(maxLevelInfo.dwDisplayFireRate * 200 / m_MaxWeaponFireRate ,15 , 1);
					m_SlicedSpriteSpeed1.transform.localScale = new Vector3(maxLevelInfo.dwDisplayFireRate * 200 / m_MaxWeaponFireRate ,16 , 1);
				}				
					
				m_FilledSpriteHarm1.fillAmount = (float)flightModeWeaponLevelInfo.dwDisplayDamage / maxLevelInfo.dwDisplayDamage;	
				m_FilledSpriteSpeed1.fillAmount = (float)flightModeWeaponLevelInfo.dwDisplayFireRate / maxLevelInfo.dwDisplayFireRate;

                Arsenal.Instance.UpdateWeapon(weaponInfo1.dwID, weaponInfo1.bLevel);
			}
			else
			{
                m_WeaponLevelTip.text = Localization.instance.Get("Arsenal_MAX_Level");
				m_HasWeapon.SetActiveRecursively(false);
				m_NotHasWeapon.SetActiveRecursively(true);
                m_ButtonBuyLottery.SetActiveRecursively(false);
                m_ButtonBuyOff.SetActiveRecursively(false);
                m_ButtonBuyWeapon.SetActiveRecursively(false);
                m_ButtonBoss.SetActiveRecursively(false);
                m_ButtonBuyBgTrophy.gameObject.SetActiveRecursively(false);
                m_ButtonBuyBgGold.gameObject.SetActiveRecursively(false);

                if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[Arsenal.Instance.m_SelectedWeaponID], SSRes.SaleTagType.SALE_TAG_TYPE_DOUSHEN))
				{ 
					//选择的是未购买的铂金枪
                    m_ButtonBuyLottery.SetActiveRecursively(true);
				}
                else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[Arsenal.Instance.m_SelectedWeaponID], SSRes.SaleTagType.SALE_TAG_LIMITED_TIME))
                {
                    //选择的是打折的武器
                    m_ButtonBuyOff.SetActiveRecursively(true);
                }
                else if (ssUtil.CompareSaileTag(ssPlayerProfile.Instance.m_CommodityData[Arsenal.Instance.m_SelectedWeaponID], SSRes.SaleTagType.SALE_TAG_CLOSE_SHINING))
				{ 
					//选择的是boss太刀
					m_ButtonBoss.SetActiveRecursively(true);
				}
				else
				{
					//选择的是未购买的金质枪，未购买的金质枪
                    m_ButtonBuyWeapon.SetActiveRecursively(true);
					SSRes.Commodity         commodity = ssPlayerProfile.Instance.GetCommodity(Arsenal.Instance.m_SelectedWeaponID);
					if(commodity.iTrophyPrice > 0)
					{
						m_Money4Buy.text = string.Format("{0}", commodity.iTrophyPrice);	
						m_payTypeBuy = Protocol.ENMPAYTYPE.ENMPAYTYPE_DIAMOND;
						m_ButtonBuyBgTrophy.gameObject.SetActiveRecursively(true);
						m_ButtonBuyBgGold.gameObject.SetActiveRecursively(false);
					}
					else if(commodity.iGoldPrice > 0)
					{
						m_Money4Buy.text = string.Format("{0}", commodity.iGoldPrice);
						m_payTypeBuy = Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD;
						m_ButtonBuyBgTrophy.gameObject.SetActiveRecursively(false);
						m_ButtonBuyBgGold.gameObject.SetActiveRecursively(true);
					}
				}
				//计算进度加载血条
				SSRes.FlightModeWeaponLevel flightModeWeaponLevelInfo2 =
						ssPlayerProfile.Instance.GetFlightModeWeaponLevel(Arsenal.Instance.m_SelectedWeaponID, 1);
				uint nMaxLevel = ssPlayerProfile.Instance.GetFlightModeWeaponMaxLevel(Arsenal.Instance.m_SelectedWeaponID);
				SSRes.FlightModeWeaponLevel maxLevelInfo2 =
						ssPlayerProfile.Instance.GetFlightModeWeaponLevel(Arsenal.Instance.m_SelectedWeaponID, nMaxLevel);

				if(m_MaxWeaponDamage > 0)
				{
					m_FilledSpriteHarm2.transform.localScale = new Vector3(maxLevelInfo2.dwDisplayDamage * 200 / m_MaxWeaponDamage, 15, 1);
					m_SlicedSpriteHarm2.transform.localScale = new Vector3(maxLevelInfo2.dwDisplayDamage * 200 / m_MaxWeaponDamage, 16, 1);
				}
				
				if(m_MaxWeaponFireRate > 0)
				{
					m_FilledSpriteSpeed2.transform.localScale = new Vector3(maxLevelInfo2.dwDisplayFireRate * 200 / m_MaxWeaponFireRate, 15, 1);
					m_SlicedSpriteSpeed2.transform.localScale = new Vector3(maxLevelInfo2.dwDisplayFireRate * 200 / m_MaxWeaponFireRate, 16, 1);
				}				
					
				m_LabelHarm2.text = string.Format("{0}", flightModeWeaponLevelInfo2.dwDisplayDamage);
				m_LabelSpeed2.text = string.Format("{0}", flightModeWeaponLevelInfo2.dwDisplayFireRate);
				m_FilledSpriteHarm2.fillAmount = (float)flightModeWeaponLevelInfo2.dwDisplayDamage / maxLevelInfo2.dwDisplayDamage;		
				m_FilledSpriteSpeed2.fillAmount = (float)flightModeWeaponLevelInfo2.dwDisplayFireRate / maxLevelInfo2.dwDisplayFireRate;
			}
		}
	}
	
	private void OnUpdateWeaponLevel()
	{
		Protocol.WeaponInfo weaponInfo1 = ssWeaponInfo.QueryWeaponInfo(Arsenal.Instance.m_SelectedWeaponID);
		
		uint maxLevel = ssPlayerProfile.Instance.GetFlightModeWeaponMaxLevel(Arsenal.Instance.m_SelectedWeaponID);
		if(weaponInfo1.bLevel >= maxLevel)
		{
			MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, Localization.instance.Get("TipsFormat_5147"));
			return;
		}
		
		SSRes.FlightModeWeaponLevel flightModeWeaponLevelInfo =
							ssPlayerProfile.Instance.GetFlightModeWeaponLevel(weaponInfo1.dwID, weaponInfo1.bLevel);
		
		if(m_payTypeEnhance == Protocol.ENMPAYTYPE.ENMPAYTYPE_GOLD)
		{
			if(ssItemData.CanAffordCost(m_payTypeEnhance, (int)flightModeWeaponLevelInfo.dwUpgradeGold))
			{
				//gold足够，升级武器
				SendUpgradeWeaponMsg();
			}			
		}
		else if(m_payTypeEnhance == Protocol.ENMPAYTYPE.ENMPAYTYPE_DIAMOND)
		{
			if(ssItemData.CanAffordCost(m_payTypeEnhance, (int)flightModeWeaponLevelInfo.dwUpgradeDiamond))
			{
				//diamond，升级武器
				SendUpgradeWeaponMsg();
			}
		}
    }

    private void SendUpgradeWeaponMsg()
    {
        Protocol.CSMsg csMsg = ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CS_MSGID_UPGRADE_WEAPON_REQ);
        Protocol.CSReqUpgradeWeaponPara upgradeWeaponPara = csMsg.stMsgPara.stReqUpgradeWeaponPara;
        upgradeWeaponPara.dwWeaponID = Arsenal.Instance.m_SelectedWeaponID;
        upgradeWeaponPara.bPayType = (byte)m_payTypeEnhance;
        upgradeWeaponPara.dwWeaponLvlVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.FlightModeWeaponLevel);
        Network.Instance.SendCSMsg(ref csMsg, ResponseUpdateWeaponLevel);

        MenuLoading.Create(string.Empty);
    }
	
	private void ResponseUpdateWeaponLevel(CSMsgResult result, Protocol.CSMsg msg)
	{
        MenuLoading.ReleaseObject();
		if(CSMsgResult.Success == result)
		{
			Protocol.CSResUpgradeWeaponPara upgradeWeaponPara = msg.stMsgPara.stResUpgradeWeaponPara;
			if(ssUtil.IsSuccessfulResponse(upgradeWeaponPara.stResultInfo))
			{
				ssWeaponInfo.UpdateWeaponInfo(upgradeWeaponPara.dwWeaponID, upgradeWeaponPara.bCurLevel);
				
				if(upgradeWeaponPara.dwConsumedGold > 0)
				{
					ssPlayerInfo.Gold = (int)upgradeWeaponPara.dwCurGold;
				}
				if(upgradeWeaponPara.dwConsumedTrophy > 0)
				{
					ssPlayerInfo.Trophy = (int)upgradeWeaponPara.dwCurTrophy;
				}
				
				MenuArsenalTopNav.Refresh();
				
				MenuArsenal.Refresh();
				
				PlayUpgradeEffect();

                if (upgradeWeaponPara.bCurLevel >= ssPlayerProfile.Instance.GetFlightModeWeaponMaxLevel(Arsenal.Instance.m_SelectedWeaponID))
                {
                    //第三方需要是FBWX模式，需要处于Wx登录状态且该功能没有关闭
                    bool isLimit = (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX);
                    isLimit = isLimit && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.CLIENT_FEATURE_CLOSE_TYPE_WEBO_CNL);
                    if (isLimit)
                    {
                        ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHARE_WEAPON);
                    }
                }
			}
			else
			{
				MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(upgradeWeaponPara.stResultInfo));
			}
		}
        else
        {
            string strTips = string.Empty;
            if (CSMsgResult.MsgTimeOut == result)
            {
                strTips = Localization.instance.Get("MsgTimeOut");
            }
            else if (CSMsgResult.NetworkError == result)
            {
                strTips = Localization.instance.Get("NetworkError");
            }
            else if (CSMsgResult.InternalError == result)
            {
                strTips = Localization.instance.Get("InternalError");
            }

            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, strTips);
        }
	}
	
	private void OnBuyWeapon()
	{	
		//购买指定的金质枪，或者铂金枪
        if (ssItemData.CanAffordCommodity(Arsenal.Instance.m_SelectedWeaponID, m_payTypeBuy))
		{
           ssItemData.RequestBuyCommodity(Arsenal.Instance.m_SelectedWeaponID, m_payTypeBuy, ResponseBuyWeapon);
		}
	}
	
	private void ResponseBuyWeapon(CSMsgResult result, Protocol.CSMsg msg)
	{
        MenuLoading.ReleaseObject();
		if(CSMsgResult.Success == result)
		{
			Protocol.CSResBuyCommodityPara commodityPara = msg.stMsgPara.stResBuyCommodityPara;
			if(ssUtil.IsSuccessfulResponse(commodityPara.stResultInfo))
			{
				for(int iRecord = 0; iRecord < commodityPara.bUpdateItemNum; ++iRecord)
				{
					ssMailData.AddThing(commodityPara.astItemDBInfo[iRecord], false);
				}
                ssPlayerInfo.Gold = (int)commodityPara.dwRemainGold;
                ssPlayerInfo.Tire = (int)commodityPara.dwCurTire;
                ssPlayerInfo.Point = (int)commodityPara.dwRemainLuckPoint;
                if (commodityPara.dwConsumedTrophy > 0)
                {
                    ssPlayerInfo.Trophy = (int)commodityPara.dwRemainTrophy;
                }
				
				MenuArsenal.Refresh();
                MenuArsenalTopNav.Refresh();
                MenuQuickStart.Refresh();

                //购买时发出的消息需要增加分享判断
                bool isLimit = (WGPlatform.LastSelectedPlat == WGPlatform.ePlat.FACEBOOK || WGPlatform.LastSelectedPlat == WGPlatform.ePlat.WX);
                isLimit = isLimit && !ssUtil.CheckCloseTag(Protocol.ENMCLIENTTAGCLOSETTYPE.CLIENT_FEATURE_CLOSE_TYPE_WEBO_CNL);
                if (isLimit)
                {
                    ViewGarage.Instance.SetUIState(ViewGarage.UIState.SHARE_WEAPON);
                }
			}	
            //判断是否是VIP禁止购买失效
            else if (commodityPara.stResultInfo.wID == (ushort)Protocol.ENMCLIENTERRORCODE.ENMCLIENTERRORCODE_BUYVIP_NTOFINISH)
            {
                ssVipData.m_VipLevel = 0;
                ssVipData.m_VipEndTime = 0;

                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(commodityPara.stResultInfo));
            }
            else if (commodityPara.stResultInfo.wID == (ushort)Protocol.ENMCLIENTERRORCODE.ENMBUYTHING_ALREADY_HAVE_THING)
            {
                //可能由于网络超时更新了飞行模式数据文件，需要检查文件更新
                ssVehicleData.CheckVehicleParamFileUpdate(commodityPara.stResultInfo, ssPlayerProfile.NetTaskType.commodity,
                    Protocol.ENMCLIENTERRORCODE.ENMBUYTHING_ALREADY_HAVE_THING);
            }
			else
			{
                MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, ssUtil.GetTipsString(commodityPara.stResultInfo));
			}
		}
        else
        {
            string strTips = string.Empty;
            if (CSMsgResult.MsgTimeOut == result)
            {
                strTips = Localization.instance.Get("MsgTimeOut");
            }
            else if (CSMsgResult.NetworkError == result)
            {
                strTips = Localization.instance.Get("NetworkError");
            }
            else if (CSMsgResult.InternalError == result)
            {
                strTips = Localization.instance.Get("InternalError");
            }

            MenuPopUp.Create(MenuPopUp.eStyle.Done, null, string.Empty, string.Empty, strTips);
        }
	}
	
	private void OnLeft()
	{
		Arsenal.Instance.NextWeapon(-1);		
	}
	
	private void OnRight()
	{
		Arsenal.Instance.NextWeapon(1);
	}

    private void OnBuyLottery()
    {
        MenuLottery.OnLotteryBtnClick(MenuLottery.CurrencyType.ECT_None);
    }
	
	/// <summary>
    /// 刷新当前武器着陆点
    /// </summary>
    public void RefreshCountPoint()
	{
        int cnt = Arsenal.Instance.WeaponCount;
        if (m_CountPointList.Count != cnt)
        {
            //需要重新绘制
            foreach (GameObject countPoint in m_CountPointList)
            {
                Destroy(countPoint);
            }
            m_CountPointList.Clear();

            int nPoinitOffest = 20;
            int nStartPos = -(cnt / 2) * nPoinitOffest;
            for (int i = 0; i < cnt; ++i)
            {
                GameObject countPoint = Instantiate(Resources.Load("UI/Normal/CountPoint")) as GameObject;
                countPoint.transform.parent = m_CountPoint.transform;
                countPoint.transform.localPosition = new Vector3(nStartPos + nPoinitOffest * i, 0, 0);

                UISprite currCountPoint = countPoint.GetComponent<UISprite>();
                countPoint.transform.localScale = new Vector3(currCountPoint.GetAtlasSprite().outer.width, currCountPoint.GetAtlasSprite().outer.height, 1f);

                m_CountPointList.Add(countPoint);
            }

            //重置容器大小
            m_PointContainer.transform.localScale = new Vector3(cnt * 20 + 50, m_PointContainer.transform.localScale.y, m_PointContainer.transform.localScale.z);
        }

        //刷新着陆点状态
        for (int i = 0; i < cnt; ++i)
        {
            UISprite currCountPoint = m_CountPointList[i].GetComponent<UISprite>();
            if (!ssWeaponInfo.m_WeaponList.ContainsKey(Arsenal.Instance.m_weaponIDList[i]))
            {
                currCountPoint.color = Color.gray;
            }
            else
            {
                currCountPoint.color = Color.white;
            }
        }

        //刷新当前selected着陆点
        m_CountPointMask.transform.localPosition = m_CountPointList[Arsenal.Instance.m_CurrentIndex].transform.localPosition;
	}
	
	/// <summary>
    /// 播放武器升级特效
    /// </summary>
    private void PlayUpgradeEffect()
	{
		Transform levelUp = m_HasWeapon.transform.Find("LevelUp");
		levelUp.gameObject.SetActiveRecursively(true);
		levelUp.Find("Sprite1").gameObject.GetComponent<UISprite>().alpha = 1.0f;
		levelUp.Find("Sprite2").gameObject.GetComponent<UISprite>().alpha = 1.0f;
        TweenAlpha.Begin(levelUp.Find("Sprite1").gameObject, 1.0f, 0.0f);
        TweenAlpha.Begin(levelUp.Find("Sprite2").gameObject, 1.0f, 0.0f);
	}
	
	
	private Vector3             m_StartPos = Vector3.zero;

	private void OnStart()
	{
		m_StartPos = Input.mousePosition;
	}
	
	private void OnEnd()
	{
		Vector3      endPos = Input.mousePosition;
		if((Mathf.Abs(endPos.x - m_StartPos.x) < 10) && (Mathf.Abs(endPos.y - m_StartPos.y) < 10))
		{
			ViewGarage.Instance.SetUIState(ViewGarage.UIState.WEAPON_VIEW);
		}
		else
		{
			if(Mathf.Abs(endPos.x - m_StartPos.x) > Mathf.Abs(endPos.y - m_StartPos.y)
				&& Mathf.Abs(endPos.x - m_StartPos.x) > 20)
			{
				if(endPos.x > m_StartPos.x)
				{
					OnRight();
				}
				else
				{
					OnLeft();
				}
			}
		}
	}
}
