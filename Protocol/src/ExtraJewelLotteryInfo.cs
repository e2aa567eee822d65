using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record ExtraJewelLotteryInfo.</summary>
public class ExtraJewelLotteryInfo
{
	public byte bActivityExtraItemNum;
	public AwardInfo[] astActivityExtraItem;
	public byte bExtraItemNum;
	public AwardInfo[] astExtraItem;

	/// <summary>
	/// Both lists are preallocated at 32 entries. Only the first bActivityExtraItemNum and
	/// bExtraItemNum entries are sent.
	/// </summary>
	public ExtraJewelLotteryInfo()
	{
		astActivityExtraItem = new AwardInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astActivityExtraItem[i] = new AwardInfo();
		}
		astExtraItem = new AwardInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astExtraItem[i] = new AwardInfo();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// Layout is the activity count, that many awards, the extra count, then that many awards. Each
	/// count precedes its items, so the reader knows where the second list starts.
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

		iRet = destBuf.writeUInt8(bActivityExtraItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Counts above the 32 preallocated slots are rejected rather than indexing past the array.
		if (32 < bActivityExtraItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bActivityExtraItemNum; i++)
		{
			iRet = astActivityExtraItem[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bExtraItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bExtraItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bExtraItemNum; i++)
		{
			iRet = astExtraItem[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}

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

		iRet = srcBuf.readUInt8(ref bActivityExtraItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Checked before the loop, so a corrupt count cannot index beyond slot 31. Entries past
		// the count keep whatever they held before.
		if (32 < bActivityExtraItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bActivityExtraItemNum; i++)
		{
			iRet = astActivityExtraItem[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bExtraItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bExtraItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bExtraItemNum; i++)
		{
			iRet = astExtraItem[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
