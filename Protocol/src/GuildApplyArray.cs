using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record GuildApplyArray.</summary>
public class GuildApplyArray
{
	public byte bApplyNum;
	public GuildApplyItem[] astApplyList;

	/// <summary>
	/// All 32 slots are created up front because pack and unpack index them without null checks.
	/// </summary>
	public GuildApplyArray()
	{
		astApplyList = new GuildApplyItem[32];
		for (int i = 0; i < 32; i++)
		{
			astApplyList[i] = new GuildApplyItem();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Leaves the count and every entry unchanged.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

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

		iRet = destBuf.writeUInt8(bApplyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is already in destBuf when this check fails.
		if (32 < bApplyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Only the first bApplyNum entries are sent. A count of 0 writes just the count byte.
		for (int i = 0; i < bApplyNum; i++)
		{
			iRet = astApplyList[i].pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt8(ref bApplyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A wire count above 32 is rejected before any slot is indexed.
		if (32 < bApplyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bApplyNum; i++)
		{
			// Entries past the count keep data from any earlier unpack.
			iRet = astApplyList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
