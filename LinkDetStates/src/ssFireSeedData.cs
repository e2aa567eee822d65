/*
 * Keeps the client's cached fire seed state and sends the server requests that change it. Each Req
 * method builds a protocol message, sends it with its matching Res callback and shows a loading
 * overlay that the callback removes first. The callbacks write results into the shared static
 * fields: FireInfoPara holds the last fire info response, and FireComCfgPara and FireBoxCfgPara
 * hold the configs from ResComCfg. Query methods such as GetFireSeedInfo and CanFireSeedUpdate
 * read only those fields, so they return null, 0 or RESULT_OTHER until ResGetFireInfo has stored a
 * response. Server error codes all go through ErrorHandler, which may refetch data and show a
 * popup.
 */
using UnityEngine;

public class ssFireSeedData
{
	public enum CanFireSeedUpdateResult
	{
		RESULT_CAN_UPDATE = 0,
		RESULT_NOT_ENOUGH_DEBRIS = 1,
		RESULT_MAX_LEVEL = 2,
		RESULT_OTHER = 3,
	}

	/// <summary>
	/// Seeds are numbered 1 to MAX_FIRE_SEED_NUM; ResGetFireInfo fills exactly this many slots, and
	/// the loops in CanAnyFireSeedUpdate and IsFireSeedAllMaxLevel walk them.
	/// </summary>
	public static int MAX_FIRE_SEED_NUM = 6;

	public static Protocol.CSResGetFireInfoPara FireInfoPara;
	
	public static Protocol.FireComCfg FireComCfgPara;
	public static Protocol.FireBoxCfg FireBoxCfgPara;
	
	/// <summary>
	/// Set when an explore point or fragment request is sent and cleared first thing in its
	/// response, so a second tap before the reply is dropped.
	/// </summary>
	static bool ReqestingExplorePoint	= false;
	static bool ReqestingFireFrag 		= false;
	
	/// <summary>
	/// Read by ResGetFireInfo to decide whether to finish the player's current task.
	/// </summary>
	static bool m_AsTask = false;
	
	/// <summary>
	/// Read by ResGetFireInfo to decide whether to switch the garage to the fire seed property menu
	/// after a successful fetch.
	/// </summary>
	static bool m_bEnterFireSeed = false;
	
	/// <summary>
	/// Clears the cached fire info, the common config and the request guards; FireBoxCfgPara and
	/// the two request-mode flags keep their values.
	/// </summary>
	public static void Reset()
	{
		FireInfoPara = null;
		FireComCfgPara = null;
		ReqestingExplorePoint = false;
		ReqestingFireFrag = false;
	}
	
	/// <summary>
	/// 没有操作过强化界面getinfo，返回原始的getinfo
	/// 操作过强化界面getinfo，返回上一次getinfo，也有可能没有上一次，那么返回原始的
	/// </summary>
	public static Protocol.FireInfo GetFireSeedInfo(uint fireSeedID, Protocol.CSResUpGradeFirePara para)
	{
		if (para != null)
		{
			for (int i = 0; i < para.wUpGradeNum; i++)
			{
				if (para.astUpGradeArray[i].dwFireID == fireSeedID)
				{
					return para.astUpGradeArray[i];
				}
			}
		}
		// No entry for this ID in the upgrade response, or no response at all, so fall back to the
		// cached fire info.
		return GetFireSeedInfo(fireSeedID);
	}

	public static Protocol.FireInfo GetFireSeedInfo(uint fireSeedID)
	{
		if (FireInfoPara != null)
		{
			for (int i = 0; i < FireInfoPara.wFireNum; i++)
			{
				Protocol.FireInfo fireInfo = FireInfoPara.astFireInfoArray[i];
				if (fireInfo != null && fireInfo.dwFireID == fireSeedID)
				{
					return fireInfo;
				}
			}
		}
		return null;
	}

	//火种碎片数量
	public static int GetFireSeedDebrisNum(uint fireSeedID)
	{
		// The debris item for a seed is read from its level 1 row, so the same debris ID is used
		// for every level of that seed.
		SSRes.FireSeedLevel fireSeedLevel = ssPlayerProfile.Instance.GetFireSeedLevel(fireSeedID, 1);
		if (fireSeedLevel != null)
		{
			uint debrisID = fireSeedLevel.dwUpdateNeedDebrisID;
			ssItemInfo item = ssPlayerInfo.QueryItemInfo(debrisID);
			if (item != null)
			{
				// The item's current count; a missing level row or an item the player does not
				// hold both give 0.
				return item.Count;
			}
		}
		return 0;
	}

	//火种碎片id
	public static uint GetFireSeedDebrisID(uint fireSeedID)
	{
		SSRes.FireSeedLevel fireSeedLevel = ssPlayerProfile.Instance.GetFireSeedLevel(fireSeedID, 1);
		if (fireSeedLevel != null)
		{
			return fireSeedLevel.dwUpdateNeedDebrisID;
		}
		return 0;
	}

	//拥有的火种个数
	public static int GetOwnFireSeedNum()
	{
		if (FireInfoPara != null)
		{
			int count = 0;
			for (int i = 0; i < FireInfoPara.wFireNum; i++)
			{
				// Placeholder slots added by ResGetFireInfo have level 0, so only seeds the player
				// has acquired are counted.
				if (FireInfoPara.astFireInfoArray[i].wFireLevel > 0)
				{
					++count;
				}
			}
			return count;
		}
		return 0;
	}
	
	public static ushort GetFireSeedEntryUnLockLevel()
	{
		if (FireInfoPara != null)
		{
			return FireInfoPara.wOpenTCarLv;
		}
		return 0;
	}

	public static bool ShouldFireSeedEntryLock()
	{
		// A missing or unsuccessful fire info response counts as locked, so the entry stays locked
		// until a successful fetch arrives.
		if (!IsFireSeedSystemEnable())
		{
			//设置不生效
			return true;
		}
		if (FireInfoPara != null)
		{
			return FireInfoPara.bEnable == 0;
		}
		return false;
	}

	//通过火种的序号得到火种的ID
	public static uint GetFireSeedIDByIndex(int index)
	{
		// Index 1 gives ID 110001 and index 6 gives 110006; GetIndexByFireSeedID reverses this.
		return (uint)(110000 + index);
	}
	
	//转换为火种的index
	public static int GetIndexByFireSeedID(uint ID)
	{
		return (int)ID - 110000;
	}
	
	public static uint GetDebrisIDByIndex(int index)
	{
		// Same scheme for debris items: index 2 gives 115002.
		return (uint)(115000 + index);
	}
	
	public static int GetIndexByDebrisID(uint ID)
	{
		return (int)ID - 115000;
	}
	
	
	
	//更新火种
	public static void UpdateFireInfo(Protocol.FireInfo newInfo)
	{
		if (newInfo != null)
		{
			// Only the level is copied, onto the cached entry for the same ID; an ID that is not
			// cached is ignored.
			Protocol.FireInfo temp = GetFireSeedInfo(newInfo.dwFireID);
			if (temp != null)
			{
				temp.wFireLevel = newInfo.wFireLevel;
			}
		}
	}
	
	//获得火种公共信息
	public static Protocol.FireComInfo GetFireComInfo()
	{
		// The common info is only used when the response flags it as present, since its contents
		// are otherwise not relied on.
		if (FireInfoPara						!= null 
			&& FireInfoPara.bHasFireComInfo 	!= 0)
		{
			return FireInfoPara.stFireComInfo;
		}
		return null;
	}
	
	//获得火种箱子
	public static Protocol.FireBoxComInfo GetFireBoxComInfo()
	{
		Protocol.FireComInfo fireCom = GetFireComInfo();
		if (fireCom != null)
		{
			return fireCom.stFireBoxComInfo;
		}
		return null;
	}
	
	//获得火种公共配置
	public static Protocol.FireComCfg GetFireComCfg()
	{
		return FireComCfgPara;
	}
	
	//获得火种箱子公共配置
	public static Protocol.FireBoxCfg GetFireBoxCfg()
	{
		return FireBoxCfgPara;
	}
	
	//根据id查找箱子
	public static Protocol.FireBoxEntry GetFireBoxEntry(int boxID)
	{
		if (FireBoxCfgPara != null)
		{
			// A linear scan over the first bBoxNum entries; the first entry whose chBoxID matches
			// wins.
			for (int i = 0; i < FireBoxCfgPara.bBoxNum; i++)
			{
				Protocol.FireBoxEntry boxEntry = FireBoxCfgPara.astFireBoxArray[i];
				if (boxEntry != null)
				{
					if (boxEntry.chBoxID == boxID)
					{
						return boxEntry;
					}
				}
			}	
		}
		return null;
	}

	//获得火种配置版本
	public static uint GetFireComCfgVersion()
	{
		if (FireComCfgPara != null)
		{
			return FireComCfgPara.dwVersion;
		}
		return 0;
	}

	//请求强化火种
	public static void ReqUpGradeFire()
	{
		ssLogger.Log("ReqUpGradeFire");

		Protocol.CSMsg msg = (Protocol.CSMsg)ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSReqUpGradeFire);
		Protocol.CSReqUpGradeFirePara upgradePara = msg.stMsgPara.stCSReqUpGradeFirePara;
		// Sends the client's level and unlock table versions so the server can check them; a
		// mismatch comes back as an error code handled in ErrorHandler.
		upgradePara.dwFireLvVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.FireSeedLevel);
		upgradePara.dwFireUnlockVersion = ssPlayerProfile.GetFileVersion(ssPlayerProfile.NetTaskType.FireSeedUnLock);
        Network.Instance.SendCSMsg(ref msg, ResUpGradeFire);
        MenuLoading.Create("");
	}

	public static void ResUpGradeFire(CSMsgResult result, Protocol.CSMsg msg)
	{
		ssLogger.Log("ResUpGradeFire");
		MenuLoading.ReleaseObject();
        if (result == CSMsgResult.kSuccess)
        {
            Protocol.CSResUpGradeFirePara resp = msg.stMsgPara.stCSResUpGradeFirePara;
            if (ssUtil.IsSuccessfulResponse(resp.stResultInfo))
            {

                // Writes back the remaining count of every item the upgrade consumed, such as the
                // debris.
                for (int i = 0; i < resp.bItemNum; i++)
                {
                    Protocol.ItemUseInfo itemUse = resp.astItemArray[i];
                    ssPlayerInfo.Instance.SetItemCount(itemUse.dwItemID, (int)itemUse.dwRemainValue);
                }
				if (MenuComponent<MenuFireSeedProperty>.Instance)
				{
					// Runs before the cached levels are updated below, so at this point
					// GetFireSeedInfo still returns the old levels while the response already
					// holds the new ones.
					MenuComponent<MenuFireSeedProperty>.Instance.OnResUpdateFireSeed(resp);	
				}
                
				for (int i = 0; i < resp.wUpGradeNum; i++)
				{
					Protocol.FireInfo fire = resp.astUpGradeArray[i];
					UpdateFireInfo(fire);
				}
				if (MenuComponent<MenuFireSeedProperty>.Instance)
				{
					// Refreshed after the levels are applied so CanFireSeedUpdate sees the new
					// levels and debris counts.
					MenuComponent<MenuFireSeedProperty>.Instance.RefreshUpdateBtn();
				}
            }
            else
            {
                ErrorHandler(resp.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
	}

	///////////////////

	//拉取火种信息
	//bEnterFireSeed		进入火种界面，不是从网络效果执行过来的
	public static void ReqGetFireInfo(bool bEnterFireSeed, bool askTask)
	{
		// Both flags are stored in statics because ResGetFireInfo, which reads them, receives only
		// the message.
		m_bEnterFireSeed = bEnterFireSeed;
		
		m_AsTask = askTask;
		
		ssLogger.Log("ReqGetFireInfo");

		Protocol.CSMsg msg = (Protocol.CSMsg)ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSReqGetFireInfo);
		Protocol.CSReqGetFireInfoPara getFirePara = msg.stMsgPara.stCSReqGetFireInfoPara;
		// Milliseconds since the app started, truncated to uint.
		getFirePara.dwClientTime = (uint)(Time.realtimeSinceStartup*1000);
        Network.Instance.SendCSMsg(ref msg, ResGetFireInfo);
        MenuLoading.Create("");
	}

    public static bool IsFireSeedSystemEnable()
    {
        if (FireInfoPara != null)
        {
            return ssUtil.IsSuccessfulResponse(FireInfoPara.stResultInfo);
        }
        return false;
    }

	public static void ResGetFireInfo(CSMsgResult result, Protocol.CSMsg msg)
	{
		ssLogger.Log("ResGetFireInfo");
		MenuLoading.ReleaseObject();
		// The current task is finished before the result is checked, so it also finishes when the
		// request fails.
		if (m_AsTask)
		{
			ssPlayerInfo.Instance.FinishCurrentTask();	
		}
        if (result == CSMsgResult.kSuccess)
        {
            Protocol.CSResGetFireInfoPara resp = msg.stMsgPara.stCSResGetFireInfoPara;
			// Stored before the result is checked, so IsFireSeedSystemEnable reflects a failed
			// response too.
			FireInfoPara = resp;
            if (ssUtil.IsSuccessfulResponse(resp.stResultInfo))
            {
				if (FireInfoPara != null)
				{
					// Normalizes the six slots so slot i-1 always holds seed ID 110000+i. A slot
					// with the matching ID is kept, an empty slot (null or ID 0) becomes a level 0
					// placeholder, and any other ID is only logged and left as it is.
					for(int i =1;i<=MAX_FIRE_SEED_NUM;i++)
					{
						uint id = GetFireSeedIDByIndex(i);
						Protocol.FireInfo fireSeedInfo = FireInfoPara.astFireInfoArray[i-1];
						if (fireSeedInfo != null)
						{
							if (fireSeedInfo.dwFireID == id)
							{
							}
							else if (fireSeedInfo.dwFireID == 0)
							{
								fireSeedInfo.dwFireID = id;
								fireSeedInfo.wFireLevel = 0;
							}
							else
							{
								ssLogger.LogWarning("ResGetFireInfo Error");
							}
						}
						else
						{
							FireInfoPara.astFireInfoArray[i-1] = new Protocol.FireInfo();
							fireSeedInfo = FireInfoPara.astFireInfoArray[i-1];
							fireSeedInfo.dwFireID = id;
							fireSeedInfo.wFireLevel = 0;
						}
					}
					// After normalization all six slots are filled, so every lookup loop scans all
					// of them.
					FireInfoPara.wFireNum = (ushort)MAX_FIRE_SEED_NUM;	
					
					if (m_bEnterFireSeed)
					{
						// Remembers the current screen so the property menu can go back to it.
						MenuFireSeedProperty.m_BackTo = ViewGarage.m_CurrentUIState;
						ViewGarage.Instance.SetUIState(ViewGarage.UIState.MENU_FIRE_SEED_PROPERTY);
					}
					
				}
            }
            else
            {
                ErrorHandler(resp.stResultInfo);
            }
			// Runs on both success and server error, so the refit menu is told whenever a fetch
			// reply arrives while it is showing.
			if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_TCAR_REFIT)
			{
				MenuComponent<MenuTCarRefit>.Instance.OnResBackHome();
			}
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
	}

	//请求探索火种碎片的点数

	public static void ReqGetFireExplorePoint()
	{
		if (ReqestingExplorePoint)
		{
			return;
		}
		
		ReqestingExplorePoint = true;
		
		ssLogger.Log("ReqGetFireExplorePoint");

		Protocol.CSMsg msg = (Protocol.CSMsg)ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSReqGetFireExplorePoint);
		Protocol.CSReqGetFireExplorePointPara getPara = msg.stMsgPara.stCSReqGetFireExplorePointPara;
		getPara.dwFireComCfgVersion = GetFireComCfgVersion();
		if (MenuComponent<MenuFireSeedObtain>.Instance)
		{
			// The trophy price shown in the obtain menu; if that menu is not open, the field keeps
			// its default from BuildCSMsg.
			getPara.dwTrophyPrice = MenuComponent<MenuFireSeedObtain>.Instance.CurrentSearchPointNeedTrophyNum;
		}
        Network.Instance.SendCSMsg(ref msg, ResGetFireExplorePoint);
        MenuLoading.Create("");
	}


	public static void ResGetFireExplorePoint(CSMsgResult result, Protocol.CSMsg msg)
	{
		ssLogger.Log("ResGetFireExplorePoint");
		MenuLoading.ReleaseObject();
		ReqestingExplorePoint = false;
        if (result == CSMsgResult.kSuccess)
        {
            Protocol.CSResGetFireExplorePointPara resp = msg.stMsgPara.stCSResGetFireExplorePointPara;
            if (ssUtil.IsSuccessfulResponse(resp.stResultInfo))
            {
				Protocol.FireComInfo fireCom = GetFireComInfo();
				if (fireCom != null)
				{
					// Checked before the free count is overwritten below. With no free fetches
					// left this one was paid in trophies, so the trophy balance is taken from the
					// response.
					if (fireCom.dwLeftFreeExplorePointCnt == 0)
					{
						ssPlayerInfo.Trophy = (int)resp.stTrophyUseInfo.dwRemainValue;
					}
					fireCom.dwLeftFreeExplorePointCnt = resp.dwLeftFreeExplorePointCnt;
					fireCom.dwNextGetTrophyCost = resp.dwNextGetTrophyCost;
				}
				ssPlayerInfo.Instance.SetFireSeedExplorePoint(resp.dwCurTotalNum);
				ssPlayerInfo.Gold = (int)resp.dwCurGold;
				// Called without checking that the obtain menu exists.
				MenuComponent<MenuFireSeedObtain>.Instance.OnResGetSearchPoint(resp);
            }
            else
            {
                ErrorHandler(resp.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
	}



	
	//请求探索火种碎片
	public static void ReqExploreFireFrag(int SearchNum)
	{
		if (ReqestingFireFrag)
		{
			return;
		}
		
		ReqestingFireFrag = true;
		
		ssLogger.Log("ReqExploreFireFrag");

		Protocol.CSMsg msg = (Protocol.CSMsg)ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSReqExploreFireFrag);
		Protocol.CSReqExploreFireFragPara explorePara = msg.stMsgPara.stCSReqExploreFireFragPara;
		explorePara.dwFireComCfgVersion = GetFireComCfgVersion(); 
		// Cast to byte, so only values 0 to 255 are sent unchanged.
		explorePara.bExploreCnt = (byte)SearchNum;
        Network.Instance.SendCSMsg(ref msg, ResExploreFireFrag);
        MenuLoading.Create("");
	}


	public static void ResExploreFireFrag(CSMsgResult result, Protocol.CSMsg msg)
	{
		ssLogger.Log("ResExploreFireFrag");
		MenuLoading.ReleaseObject();
		ReqestingFireFrag = false;
        if (result == CSMsgResult.kSuccess)
        {
            Protocol.CSResExploreFireFragPara resp = msg.stMsgPara.stCSResExploreFireFragPara;
            if (ssUtil.IsSuccessfulResponse(resp.stResultInfo))
            {
				Protocol.FireComInfo fireCom = GetFireComInfo();
				if (fireCom != null)
				{
					// The previous place is kept so the obtain menu can compare it with the new
					// place from the response.
					byte prePlace = fireCom.bCurPlaceID;

					fireCom.bCurPlaceID = resp.bCurPlaceID;
										
					// Adds the explore rewards to the player's holdings.
					ssMailData.AddAwardsToMe(resp.bAwardNum, resp.astAwardArray);
					
					ssPlayerInfo.FireSeedExplorePoint = (int)resp.stExplorePointUseInfo.dwRemainValue;
								
					fireCom.stFireBoxComInfo = resp.stFireBoxComInfo;

					if (MenuComponent<MenuFireSeedObtain>.Instance)
					{
						MenuComponent<MenuFireSeedObtain>.Instance.OnResSearchDebrisPlace(prePlace, resp);
					}
				}
            }
            else
            {
				// On any failure the obtain menu is reset so it does not wait on a search that
				// will not complete.
				if (MenuComponent<MenuFireSeedObtain>.Instance)
				{
					MenuComponent<MenuFireSeedObtain>.Instance.Reset();
				}
				ErrorHandler(resp.stResultInfo);
            }
        }
        else
        {
			if (MenuComponent<MenuFireSeedObtain>.Instance)
			{
				MenuComponent<MenuFireSeedObtain>.Instance.Reset();
			}
            Network.Instance.DefaultErrorHandler(true);
        }
	}


	///////////////////

    //请求打开火种宝箱
	
	public static void ReqOpenFireBox()
	{
		ssLogger.Log("ReqOpenFireBox");

		Protocol.CSMsg msg = (Protocol.CSMsg)ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSReqOpenFireBox);
		Protocol.CSReqOpenFireBoxPara boxPara = msg.stMsgPara.stCSReqOpenFireBoxPara;
		if (FireBoxCfgPara != null)
		{
			// If the box config has not been loaded, the version field keeps its default from
			// BuildCSMsg.
			boxPara.dwFireBoxCfgVersion = FireBoxCfgPara.dwVersion;
		}
        Network.Instance.SendCSMsg(ref msg, ResOpenFireBox);
        MenuLoading.Create("");
	}
	
	
	public static void ResOpenFireBox(CSMsgResult result, Protocol.CSMsg msg)
	{
		ssLogger.Log("ResOpenFireBox");
		MenuLoading.ReleaseObject();
        if (result == CSMsgResult.kSuccess)
        {
            Protocol.CSResOpenFireBoxPara resp = msg.stMsgPara.stCSResOpenFireBoxPara;
            if (ssUtil.IsSuccessfulResponse(resp.stResultInfo))
            {
				if (FireInfoPara != null)
				{
					ssMailData.AddAwardsToMe(resp.bAwardNum, resp.astAwardArray);
					
					// Written through FireInfoPara without checking bHasFireComInfo, unlike
					// GetFireBoxComInfo.
					FireInfoPara.stFireComInfo.stFireBoxComInfo = resp.stFireBoxComInfo;
					if (MenuComponent<MenuFireSeedObtain>.Instance)
					{
						MenuComponent<MenuFireSeedObtain>.Instance.OnResOpenFireBox(resp);
					}
				}
            }
            else
            {
                ErrorHandler(resp.stResultInfo);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
	}
	
	//////////////////
	
	private static void BackToHome()
	{
		ViewGarage.Instance.SetUIState(ViewGarage.UIState.HOME);
	}
	
	
	//错误码解析
	private static void ErrorHandler(Protocol.PromptInfo errorInfo)
	{
		if (errorInfo != null)
		{
			string Tipstr = ssUtil.GetTipsString(errorInfo);
			
			// The prompt's wID is read as a client error code to choose how to react; codes
			// without their own case get a plain popup.
			Protocol.ENMCLIENTERRORCODE eRet = (Protocol.ENMCLIENTERRORCODE)errorInfo.wID;
			
			switch(eRet)
			{
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIRE_SEED_SYSTEM_CLOSE:
				{
					// Only shown while one of the fire seed screens is open; confirming returns to
					// the home screen.
					if (ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_FIRE_SEED_PROPERTY ||
						ViewGarage.m_CurrentUIState == ViewGarage.UIState.MENU_FIRE_SEED_OBTAIN)
					{
                        MenuPopUp.Create(MenuPopUp.eStyle.Done, ssFireSeedData.BackToHome, null, Tipstr);
					}
					break;
				}
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIRE_SEED_MAX_LEVEL:
				{
					if (MenuComponent<MenuFireSeedProperty>.HasInstance)
					{
                        // Confirming the popup calls the property menu's OnOpenDebrisObtain.
                        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, MenuComponent<MenuFireSeedProperty>.Instance.OnOpenDebrisObtain, null, Tipstr);
					}
					break;
				}
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_GAME_GOLD_NOT_ENOUGH:
				{
					// This code gets no popup and no other handling.
					break;
				}
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIREBOXCFG_VERSION:
				{
					// The box config version did not match, so a fresh box config is requested and
					// the player is sent home.
					ssFireSeedData.ReqComCfg((int)WSRes.GlobalCfg.ENMGLOBALCFG.enmGlobalCFG_FireBox);
			        MenuPopUp.Create(MenuPopUp.eStyle.Done, ssFireSeedData.BackToHome, null, Tipstr);
					break;
				}
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIRECOMCFG_VERSION:
				{
					ssFireSeedData.ReqComCfg((int)WSRes.GlobalCfg.ENMGLOBALCFG.enmGlobalCFG_FireCom);
			        MenuPopUp.Create(MenuPopUp.eStyle.Done, ssFireSeedData.BackToHome, null, Tipstr);
					break;
				}
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIRESEEDINFO_VERSION:	//version检查错误
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIREFRAGCONF_VERSION:	//version检查错误
				{
					// Refetches fire info without entering the fire seed screen or finishing a
					// task.
					ssFireSeedData.ReqGetFireInfo(false, false);
			        MenuPopUp.Create(MenuPopUp.eStyle.Done, ssFireSeedData.BackToHome, null, Tipstr);
					break;
				}
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIRE_EXPLORE_POIN_NOT_ENOUGH:
				{
					if (MenuComponent<MenuFireSeedObtain>.HasInstance)
					{
                        // Confirming calls the obtain menu's OnReqGetSearchPoint.
                        MenuPopUp.Create(MenuPopUp.eStyle.OkCancel, MenuComponent<MenuFireSeedObtain>.Instance.OnReqGetSearchPoint, null, Tipstr);
					}
					break;
				}
				case Protocol.ENMCLIENTERRORCODE.enm_CLIENT_FIRE_IS_MAX_LEVEL:
				{
			        MenuPopUp.Create(MenuPopUp.eStyle.Done, ssFireSeedData.BackToHome, null, Tipstr);
					break;
				}
				default:
				{
					MenuPopUp.Create(MenuPopUp.eStyle.Done, null, null, Tipstr);
					break;
				}
			}
		}
	}
	
	
	//请求通信配置
	public static void ReqComCfg(int type)
	{
		Protocol.CSMsg msg = (Protocol.CSMsg)ssProtocolUtility.BuildCSMsg(Protocol.CSMSGIDS.CSReqGetGlobalCfg);
		Protocol.CSReqGetGlobalCfgPara cfgPara = msg.stMsgPara.stCSReqGetGlobalCfgPara;
		// Each config type maps to one bit of the flag; a type of 3 gives 8.
		cfgPara.ullFlag = (uint)(1 << type);
        Network.Instance.SendCSMsg(ref msg, ResComCfg);
        MenuLoading.Create("");
	}

	public static void ResComCfg(CSMsgResult result, Protocol.CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		
        if (result == CSMsgResult.kSuccess)
        {
            Protocol.CSResGetGlobalCfgPara resp = msg.stMsgPara.stCSResGetGlobalCfgPara;

            if (ssUtil.IsSuccessfulResponse(resp.stResultInfo))
            {
				// Each config is replaced only when the response flags it with 1; otherwise the
				// cached one stays.
				if (resp.bNeedUpdateFireComCfg == 1)
				{
					FireComCfgPara = resp.stFireComCfg;
				}
				
				if (resp.bNeedUpdateFireBoxCfg == 1)
				{
					FireBoxCfgPara = resp.stFireBoxCfg;
				}
			
            }
            else
            {
				MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(resp.stResultInfo), null);
            }
        }
        else
        {
            Network.Instance.DefaultErrorHandler(true);
        }
	}
	
	//火种是否升级检查
	public static ssFireSeedData.CanFireSeedUpdateResult CanFireSeedUpdate(uint fireSeedID)
	{
		Protocol.FireInfo fire = GetFireSeedInfo(fireSeedID);
		if (fire != null)
		{
			// Checked first: a level at or above the profile's maximum returns RESULT_MAX_LEVEL,
			// even for a seed not yet acquired.
			if (fire.wFireLevel < ssPlayerProfile.Instance.GetFireSeedMaxLevel(fireSeedID))
			{
				// A seed at level 0 is not acquired and falls through to RESULT_OTHER, as does a
				// missing level row.
				bool bAcquired = (fire.wFireLevel > 0);
				
				if (bAcquired)
				{
					SSRes.FireSeedLevel fireSeedLevel = ssPlayerProfile.Instance.GetFireSeedLevel(fireSeedID, fire.wFireLevel);
					if (fireSeedLevel != null)
					{
						int debrisNum = GetFireSeedDebrisNum(fireSeedID);	
						// The debris cost comes from the current level's row. At level 2 with a
						// cost of 10, holding 12 debris gives RESULT_CAN_UPDATE and holding 8
						// gives RESULT_NOT_ENOUGH_DEBRIS.
						if (debrisNum >= fireSeedLevel.dwUpdateNeedDebrisNum)
						{
							return CanFireSeedUpdateResult.RESULT_CAN_UPDATE;
						}
						//碎片不足
						return CanFireSeedUpdateResult.RESULT_NOT_ENOUGH_DEBRIS;
					}
				}
			}
			else
			{
				return CanFireSeedUpdateResult.RESULT_MAX_LEVEL;
			}
		}
		return CanFireSeedUpdateResult.RESULT_OTHER;
	}
	
	public static bool CanAnyFireSeedUpdate()
	{
		for (int i = 1; i <= MAX_FIRE_SEED_NUM; ++i)
		{
			uint fireSeedID = ssFireSeedData.GetFireSeedIDByIndex(i);
			if (ssFireSeedData.CanFireSeedUpdate(fireSeedID) == CanFireSeedUpdateResult.RESULT_CAN_UPDATE)
			{
				return true;
			}
		}
		return false;
	}
	
	public static bool IsFireSeedAllMaxLevel()
	{
		for (int i = 1; i <= MAX_FIRE_SEED_NUM; ++i)
		{
			uint fireSeedID = ssFireSeedData.GetFireSeedIDByIndex(i);
			// Any seed that is unacquired, upgradable, short of debris or not cached returns
			// false, so this is true only when all six report RESULT_MAX_LEVEL.
			if (ssFireSeedData.CanFireSeedUpdate(fireSeedID) != CanFireSeedUpdateResult.RESULT_MAX_LEVEL)
			{
				return false;
			}
		}
		return true;
	}
}
