using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record GiftInfo.</summary>
public class GiftInfo
{
	public uint[] CtrlAwardItem;
	public byte bBuyFlagNum;
	public STBuyFlagInfo[] astBuyFlagInfo;
	public byte bItemNum;
	public AwardInfo[] astItemArray;
	public byte bRandomItemNum;
	public AwardInfo[] astRandomItemArray;
	public byte bPackageNum;
	public uint dwDailyNum;
	public uint dwGiftID;
	public uint dwGoldPrice;
	public uint dwLuckPointPrice;
	public uint dwTotalNum;
	public uint dwTrophyPrice;
	public GiftBoostInfo stBoostInfo;

	/// <summary>
	/// Arrays are sized to the wire limits: 128 CtrlAwardItem values, and 32 pre-created slots for
	/// each list, so unpack fills existing objects.
	/// </summary>
	public GiftInfo()
	{
		CtrlAwardItem = new uint[128];
		astBuyFlagInfo = new STBuyFlagInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astBuyFlagInfo[i] = new STBuyFlagInfo();
		}
		astItemArray = new AwardInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astItemArray[i] = new AwardInfo();
		}
		astRandomItemArray = new AwardInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astRandomItemArray[i] = new AwardInfo();
		}
		stBoostInfo = new GiftBoostInfo();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Resets only stBoostInfo. Counts, prices and all arrays keep their values.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stBoostInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Wire order is CtrlAwardItem, then three count-prefixed lists, then bPackageNum, six 4-byte
	/// values and stBoostInfo. unpack relies on this exact order.
	/// </summary>
	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// CtrlAwardItem has no count prefix and always goes out in full: 128 × 4 = 512 bytes.
		for (int i = 0; i < 128; i++)
		{
			iRet = destBuf.writeUInt32(CtrlAwardItem[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bBuyFlagNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is already written when this fails. The same holds for the two lists
		// below.
		if (32 < bBuyFlagNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Only the first bBuyFlagNum slots are packed. A count of 2 sends slots 0 and 1 only.
		for (int i = 0; i < bBuyFlagNum; i++)
		{
			iRet = astBuyFlagInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bItemNum; i++)
		{
			iRet = astItemArray[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bRandomItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRandomItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRandomItemNum; i++)
		{
			iRet = astRandomItemArray[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// bPackageNum is sent as a plain byte and bounds none of the arrays here.
		iRet = destBuf.writeUInt8(bPackageNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDailyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwGiftID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwGoldPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwLuckPointPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTrophyPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stBoostInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Stops at the first failure, so fields and slots read before it keep their new values.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// All 128 values are always read, matching pack.
		for (int i = 0; i < 128; i++)
		{
			iRet = srcBuf.readUInt32(ref CtrlAwardItem[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bBuyFlagNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A wire count above 32 is rejected before the loop can index past the 32 slots.
		if (32 < bBuyFlagNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Slots past the count are not cleared and keep data from any earlier unpack.
		for (int i = 0; i < bBuyFlagNum; i++)
		{
			iRet = astBuyFlagInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bItemNum; i++)
		{
			iRet = astItemArray[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bRandomItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRandomItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRandomItemNum; i++)
		{
			iRet = astRandomItemArray[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPackageNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDailyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwGiftID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwGoldPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwLuckPointPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTrophyPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stBoostInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
