/*
 * Keeps the client's drift-car skill-point state: a refill countdown, today's purchase count and
 * the purchase price table with its version. UpdateEnergyCount is meant to be called repeatedly;
 * it subtracts elapsed real time from fNextRefillTime and, once that reaches zero, asks the server
 * to refill, whose reply writes the point count and a new countdown. Buying sends the config
 * version and the purchase ordinal. If the server rejects the version, the user is offered a
 * config re-fetch that replaces the price table. ClearSkillPointData resets the counters and stops
 * the countdown until StartRefillSkillPointTiming is called.
 */
using Protocol;
using UnityEngine;

// 技术点管理
public class dwSkillPointData
{
	/// <summary>
	/// Time.realtimeSinceStartup taken at the last counting tick of UpdateEnergyCount; zero or
	/// below means no tick has happened yet.
	/// </summary>
	public static float lastRealSkillPointTime;

	#region 服务器数据_技术点相关

	//服务器技术点信息
	private static Protocol.TechPointCfg _commonSkillPointCfg;
	/// <summary>
	/// Sent with both the buy request and the config fetch so the server can compare it against its
	/// own version.
	/// </summary>
	public static uint m_skillPointCfgVersion = 0;
	public static byte m_skillPointBuyNum = 0;    //当天已购买次数
	//恢复技能点的剩余时间
	public static float fNextRefillTime = 100;
	#endregion

	// 技能点关系计算
	#region 技能点相关
	// 时间计算器
	public static bool EnableRefillSkillPointTiming = true;
	// 开始计算技能点
	public static void StartRefillSkillPointTiming()
	{
		dwSkillPointData.EnableRefillSkillPointTiming = true;
	}
	// 关闭技能点计算
	public static void StopRefillSkillPointTiming()
	{
		// UpdateEnergyCount checks this flag on every call, so while it is false the countdown is
		// frozen rather than lost.
		dwSkillPointData.EnableRefillSkillPointTiming = false;
	}

	/// <summary>
	/// 处理回包，更新技能点
	/// </summary>
	private static void ResRefillTechnologyPoint(CSMsgResult result,CSMsg msg)
	{
		// On success the server's point count and countdown replace the local values, which
		// restarts the countdown that UpdateEnergyCount consumes.
		if(result == CSMsgResult.NoError)
		{
			CSResRechargeTechnologyPointPara p = msg.stMsgPara.stCSResRechargeTechnologyPointPara;
			dwPlayerDriftCarMgr.m_curCarSkillPoint = p.dwCurTechnologyPoint;
			dwSkillPointData.fNextRefillTime = (float) p.ullNextChargeTime;
			
			// 刷新显示
			if(MenuComponent<dwMenuCarSkills>.HasInstance)
			{
				MenuComponent<dwMenuCarSkills>.Refresh();
			}
		}
		else
		{
			// 回包失败10秒后重新请求
			CoroutineManager.Invoke(typeof(dwSkillPointData), "ReqRefillTechnologyPoint", 10f);
			// The retry is scheduled first, so the default error handling runs with the 10-second
			// re-request already pending.
			Network.Instance.DefaultErrorHandler();
		}
	}

	/// <summary>
	/// 请求充值技能点
	/// </summary>
	public static void ReqRefillTechnologyPoint()
	{
		// The request carries no fields; the server alone decides how many points are restored.
		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSREQRECHARGETECHNOLOGYPOINT);
		CSReqRechargeTechnologyPointPara csReq = msg.stMsgPara.stCSReqRechargeTechnologyPointPara;
		Network.Instance.SendCSMsg(ref msg, ResRefillTechnologyPoint);
	}

	/// <summary>
	/// 更新技能值的数据
	/// </summary>
	public static void UpdateEnergyCount()
	{
		// 如果技能点不足，则计算恢复
		// 从漂移车身上获取技能点
		// 当前技能点小于上限
		if(dwPlayerDriftCarMgr.m_curCarSkillPoint < GetSkillPointLimit() &&
			// 计算已设置
			EnableRefillSkillPointTiming &&
			// 恢复时间大于0
			fNextRefillTime > 0f
			)
		{
			float alreadyPastMilliSeconds = 0;
			// On the first counted tick there is no previous stamp, so one frame's deltaTime
			// stands in for the elapsed time.
			if(dwSkillPointData.lastRealSkillPointTime <= 0)
			{
				alreadyPastMilliSeconds = UnityEngine.Time.deltaTime;
			}
			else
			{
				alreadyPastMilliSeconds = Time.realtimeSinceStartup - lastRealSkillPointTime;
			}
			
			// Stamping now means the next call measures only the time since this one, e.g. stamps
			// 10.0 then 10.5 take 0.5 off a countdown of 100, leaving 99.5.
			dwSkillPointData.lastRealSkillPointTime = Time.realtimeSinceStartup;
			
			// 填补恢复时间
			fNextRefillTime -= alreadyPastMilliSeconds;

			// 恢复时间小于等于0
			if(fNextRefillTime <= 0f)
			{
				// 请求恢复技能点
				ReqRefillTechnologyPoint();
			}
		}
	}
	#endregion

	#region 技术点配置 与 购买

	public static Protocol.TechPointCfg m_commonSkillPointCfg
	{
		get
		{
			if(_commonSkillPointCfg == null)
			{
				_commonSkillPointCfg = new Protocol.TechPointCfg();
			}
			
			return _commonSkillPointCfg;
		}
		set
		{
			_commonSkillPointCfg = value;
		}
	}
	
	public static void UpdateSkillPointCfg(uint _version, Protocol.TechPointCfg _cfg)
	{
		if(_cfg != null)
		{
			if(m_commonSkillPointCfg == null)
			{
				m_commonSkillPointCfg = new Protocol.TechPointCfg();
			}
			
			m_skillPointCfgVersion = _version;
			//记录为今天的数据
			m_commonSkillPointCfg = _cfg;
		}
	}
	//请求购买技能点
	public static void ReqBuyTechnologyPoint()
	{
		int redNum;
		int trophyNum;
		// The cost is read from the price row indexed by today's purchase count, so row 0 prices
		// the first purchase. The out values give the red trophy and trophy split that is then
		// sent.
		if(ssItemData.RedTrophyPay.AllShort == ssItemData.dwNumRedTrophyAndTrophy((int)m_commonSkillPointCfg.astDriftTechPointBuyCfg[m_skillPointBuyNum].dwRedTrophy,out redNum,out trophyNum))
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "irTrophyLess" ) );
			return;
		}

		CSMsg msg = ssProtocolUtility.BuildCSMsg(CSMSGIDS.CSREQBUYTECHNOLOGYPOINT);
		CSReqBuyTechnologyPointPara csReq = msg.stMsgPara.stCSReqBuyTechnologyPointPara;
		csReq.dwVersion = m_skillPointCfgVersion;
		csReq.dwRedTrophyNum = (uint)redNum;
		csReq.dwTrophyNum = (uint)trophyNum;
		// The ordinal of this purchase: after two purchases today it sends 3.
		csReq.dwBuyNum = (uint)m_skillPointBuyNum + 1;

		Network.Instance.SendCSMsg(ref msg, ResBuyTechnologyPoint);
		// ResBuyTechnologyPoint releases this overlay before it checks the result, so it closes on
		// success and on failure.
		MenuLoading.Create(string.Empty);
	}
	

	//服务器响应购买技能点消息
	private static void ResBuyTechnologyPoint(CSMsgResult result, CSMsg msg)
	{
		MenuLoading.ReleaseObject();
		if(result == CSMsgResult.NoError) // 请求成功
		{
			CSResBuyTechnologyPointPara p = msg.stMsgPara.stCSResBuyTechnologyPointPara;
			if(ssUtil.IsSuccessfulResponse(p.stResultInfo)) // 提交的信息服务器验证成功
			{
				//保存技能点
				dwPlayerDriftCarMgr.m_curCarSkillPoint = p.dwCurTechnologyPoint;
				//更新今日购买次数
				m_skillPointBuyNum = p.bTodayTechnologyPointBuyNum;
				//更新本地数据
				if(p.stMoneyUseInfoArray.astMoneyUseInfo[(int)SERVERSPENDMONEYTYPE.SERVERSPENDMONEYTYPE_REDTROPHY].dwUseValue > 0)
				{
					// A balance is overwritten only for a currency the server reports as spent,
					// using the remaining value it returns.
					ssPlayerInfo.dwRedTrophy = (int)p.stMoneyUseInfoArray.astMoneyUseInfo[(int)SERVERSPENDMONEYTYPE.SERVERSPENDMONEYTYPE_REDTROPHY].dwRemainValue;
				}
				if(p.stMoneyUseInfoArray.astMoneyUseInfo[(int)SERVERSPENDMONEYTYPE.SERVERSPENDMONEYTYPE_TROPHY].dwUseValue > 0)
				{
					ssPlayerInfo.Trophy = (int)p.stMoneyUseInfoArray.astMoneyUseInfo[(int)SERVERSPENDMONEYTYPE.SERVERSPENDMONEYTYPE_TROPHY].dwRemainValue;
				}
				// 刷新界面
				if(MenuComponent<dwMenuCarSkills>.HasInstance)
				{
					MenuComponent<dwMenuCarSkills>.Refresh();
				}
				if(MenuComponent<dwMenuTopNav>.HasInstance)
				{
					MenuComponent<dwMenuTopNav>.Refresh();
				}
			}
			//服务器版本号比对提交的版本号低
			//这个可能客户端刚下载下来的配置有问题 不一致 重新请求下载配置
			else if(p.stResultInfo.wID == 5337)
			{
				// Confirming the popup runs ReqGetSkillPointCfg, so the price table is re-fetched
				// before the user buys again.
				MenuPopUp.Create( MenuPopUp.eStyle.Done,ReqGetSkillPointCfg,null, Localization.instance.Get( "dwSkillPointCfgNeedUpdate" ) );
			}
			else
			{
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(p.stResultInfo));
			}
		}
		else // 请求失败
		{
			MenuPopUp.Create( MenuPopUp.eStyle.Done, Localization.instance.Get( "dwBuyTechnologyPointTimeOut" ) );
		}
	}

	//由于配置不一致重新请求下载配置
	private static void ReqGetSkillPointCfg()
    {
		// 开始请求
		CSMsg msg = ssProtocolUtility.BuildCSMsg( CSMSGIDS.CSREQGETGLOBALCFG );
		// 读取信息
		CSReqGetGlobalCfgPara req = msg.stMsgPara.stCSReqGetGlobalCfgPara;
		req.ullFlag |= (ulong)(1<<24);
		// The server uses this version to decide whether bNeedUpdateDriftCarCommonCfg is set in
		// the reply.
		req.dwVersionDriftCarCommonCfg = dwSkillPointData.m_skillPointCfgVersion;

		Network.Instance.SendCSMsg( ref msg, ResGetSkillPointCfg );
		MenuLoading.Create(string.Empty);
	}
	private static void ResGetSkillPointCfg( CSMsgResult result, CSMsg msg )
    {
        MenuLoading.ReleaseObject();
        if ( result == CSMsgResult.NoError ) // 请求成功
        {
			// 读取信息
			CSResGetGlobalCfgPara p = msg.stMsgPara.stCSResGetGlobalCfgPara;
			if ( ssUtil.IsSuccessfulResponse( p.stResultInfo ) ) // 提交的信息服务器验证成功
			{
				//服务器需要更新技能点配置
				if ( p.bNeedUpdateDriftCarCommonCfg == 1 ) 
				{
					// 更新技能点配置
					dwSkillPointData.UpdateSkillPointCfg( p.stDriftCarCommonCfgForClient.dwCfgVersion, 
														   p.stDriftCarCommonCfgForClient.stTechPointCfg );
				}
			}
			else
			{
                MenuPopUp.Create(MenuPopUp.eStyle.Done, ssUtil.GetTipsString(p.stResultInfo));
			}
		}
		else
		{
			// Confirming this popup calls ReqGetSkillPointCfg again, so a failed fetch can be
			// retried.
			MenuPopUp.Create( MenuPopUp.eStyle.Done, ReqGetSkillPointCfg, null, Localization.instance.Get( "dwGetSkillPointCfgTimeOut" ) );
		}
	}
	//获取技能点限制的方法用于技能界面,滚动条操作
	public static byte GetSkillPointLimit()
	{
		// A negative VIP level or a missing entry yields 0, and UpdateEnergyCount then sees no
		// room below the limit for any non-negative point count.
		if(ssVipData.m_DriftNobleVipLevel >= 0)
		{
			DriftNobleInfo driftNobleInfo = ssVipData.GetDriftNobleInfo(ssVipData.m_DriftNobleVipLevel);
			if(driftNobleInfo != null)
			{
				return driftNobleInfo.bTechnologyPointLimit;
			}
		}
		return 0;
	}
	//获取本次购买技能点需要的银币和红钻的值
	public static DriftTechPointBuyCfg GetBuySkillPointBuyCfg()
	{
		if(m_commonSkillPointCfg != null)
		{
			//从本地技能点配置中获取本次购买需要的值
			if(m_skillPointBuyNum < m_commonSkillPointCfg.bNum)
			{
				return m_commonSkillPointCfg.astDriftTechPointBuyCfg[m_skillPointBuyNum];
			}
			else //超出则返回服务器配置的上限
			{
				return m_commonSkillPointCfg.astDriftTechPointBuyCfg[m_commonSkillPointCfg.bNum - 1];
			}
		}
		return null;
	}
	//每日最多购买技能点数量,购买技能点界面点击最大按钮,ReqBuyTechnologyPoint调用---注意:购买成功发送返回消息后需要保存技能点购买次数和技能点
	public static byte GetDailyBuyNumLimit()
	{
		if(ssVipData.m_DriftNobleVipLevel >= 0)
		{
			DriftNobleInfo driftNobleInfo = ssVipData.GetDriftNobleInfo(ssVipData.m_DriftNobleVipLevel);
			if(driftNobleInfo != null)
			{
				return driftNobleInfo.bDailyBuyTechnologyPointNum;
			}
		}
		return 0;	
	}
	#endregion
	//重置漂移技能点数据
	public static void ClearSkillPointData()
	{
		// The countdown returns to the field's initial 100 and counting stops, so
		// StartRefillSkillPointTiming must run before refills are counted again.
		fNextRefillTime = 100;
		EnableRefillSkillPointTiming = false;
		m_skillPointCfgVersion = 0;
		m_skillPointBuyNum = 0;
	}

	//返回恢复技能点的剩余时间
	public static float GetLeftRefillTime()
	{
		return fNextRefillTime;
	}
}
