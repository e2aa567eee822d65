/*
 * Decides whether a car can be bought with gold, and what prompt to show, by asking a list of rule
 * objects; the list holds a single GameCountUnlock rule. IsGoldBuy sets the caller's flag to true
 * on the first rule whose ConditionOK passes and never sets it false, so the caller must set the
 * starting value. GoldPromptProc writes the first notifying rule's text into the label and raises
 * the show flag the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrophyToGoldBuyProc
{
	private List<TrophyToGoldBuy.BaseProc> m_Trophy2GoldBuyProcs = new List<TrophyToGoldBuy.BaseProc>();

	public TrophyToGoldBuyProc()
	{
		m_Trophy2GoldBuyProcs.Add(new TrophyToGoldBuy.GameCountUnlock());
	}

	public void IsGoldBuy(uint carID, ref bool bGoldBuy)
	{
		int iLen = m_Trophy2GoldBuyProcs.Count;
		for (int i = 0; i < iLen; i++)
		{
			if (m_Trophy2GoldBuyProcs[i].ConditionOK(carID))
			{
				bGoldBuy = true;
				break;
			}
		}
	}

	public void GoldPromptProc(uint carID, UILabel payGoldPrompt, ref bool bIsShowPayGoldPrompt)
	{
		int iLen = m_Trophy2GoldBuyProcs.Count;
		for (int i = 0; i < iLen; i++)
		{
			TrophyToGoldBuy.BaseProc trophyProc = m_Trophy2GoldBuyProcs[i];
			if (trophyProc.NeedTrophyNotify(carID))
			{
				payGoldPrompt.text = trophyProc.GetPrompTxt(carID);
				bIsShowPayGoldPrompt = true;
				break;
			}
		}
	}
}

namespace TrophyToGoldBuy
{
	/// <summary>
	/// The base rule refuses every car and gives empty prompt text.
	/// </summary>
	public class BaseProc
	{
		public virtual bool ConditionOK(uint carID){return false;}
		public virtual bool NeedTrophyNotify(uint carID){return false;}

		public virtual string GetPrompTxt(uint carID){return string.Empty;}
	}

	public class GameCountUnlock : BaseProc
	{
		/// <summary>
		/// Linear search over the first bPlayerGoldBuyUnlockInfoLen entries; returns null if no
		/// entry has this commodity ID.
		/// </summary>
		private Protocol.PlayerGoldBuyUnlockInfo GetCarUnlockInfo(int commodityID)
		{
			Protocol.PlayerGoldBuyUnlockInfoArray unlockInfoArray = ssPlayerInfo.m_SelfPlayerBaseInfo.stPlayerGoldBuyUnlockInfoArray;
			for (int i = 0; i < unlockInfoArray.bPlayerGoldBuyUnlockInfoLen; ++i )
			{
				Protocol.PlayerGoldBuyUnlockInfo unlockInfo = unlockInfoArray.astPlayerGoldBuyUnlockInfo[i];
				if (commodityID == unlockInfo.dwCommodityID)
				{
					return unlockInfo;
				}
			}
			return null;
		}

		/// <summary>
		/// Commodities are keyed by car ID; null if the car has none.
		/// </summary>
		private static SSRes.Commodity GetCarCommodity(uint carID)
		{
			if (!ssPlayerProfile.Instance.m_CommodityData.ContainsKey(carID))
			{
				return null;
			}
			return ssPlayerProfile.Instance.m_CommodityData[carID];
		}

		/// <summary>
		/// True once enough single games have passed since the refresh point, e.g. limit 5 with
		/// refresh count 20: a current count of 25 passes and 24 does not. No commodity, a limit of
		/// 0 or less, or no unlock entry gives false.
		/// </summary>
		public override bool ConditionOK(uint carID)
		{
			SSRes.Commodity Car = GetCarCommodity(carID);
			if (null == Car)
			{
				return false;
			}

			if (0 >= Car.iGoldGameFinishNumLimit)
			{
				return false;
			}

			Protocol.PlayerGoldBuyUnlockInfo unlockInfo = GetCarUnlockInfo(Car.iID);
			if (null == unlockInfo)
			{
				return false;
			}

			uint curGameCount = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwSingleGameCount;
			if (curGameCount >= unlockInfo.dwRefreshCurSingleGameNum + Car.iGoldGameFinishNumLimit)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Needs only a positive game limit, not an unlock entry.
		/// </summary>
		public override bool NeedTrophyNotify(uint carID)
		{
			SSRes.Commodity Car = GetCarCommodity(carID);
			if (null != Car && 0 < Car.iGoldGameFinishNumLimit)
			{
				return true;
			}
			return false;
		}

		public override string GetPrompTxt(uint carID)
		{
			SSRes.Commodity Car = GetCarCommodity(carID);
			if (null == Car)
			{
				return string.Empty;
			}
			
			Protocol.PlayerGoldBuyUnlockInfo unlockInfo = GetCarUnlockInfo(Car.iID);
			if (null == unlockInfo)
			{
				return string.Empty;
			}
			uint curGameCount = ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwSingleGameCount;
			// Games remaining = limit − (current − refresh), e.g. limit 5, refresh 20 and current
			// 22 give 3.
			return string.Format(Localization.instance.Get("GameCountGoldBuy_PrompTxt"), Car.iGoldGameFinishNumLimit - (curGameCount - unlockInfo.dwRefreshCurSingleGameNum));
		}
	}
}
