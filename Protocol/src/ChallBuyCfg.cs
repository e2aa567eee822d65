using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record ChallBuyCfg.</summary>
public class ChallBuyCfg
{
	/// <summary>
	/// bBuyNum counts the used entries of BuyCost, and only that many entries go on the wire.
	/// </summary>
	public byte bBuyNum;
	public int[] BuyCost;
	public byte bAddChall;

	public ChallBuyCfg()
	{
		// Holds 128 slots, the most that bBuyNum may name.
		BuyCost = new int[128];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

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

		iRet = destBuf.writeUInt8(bBuyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A count above 128 returns TDR_ERR_REFER_SURPASS_COUNT before any BuyCost entry is
		// written. For example, bBuyNum 3 gives 1 + 3*4 + 1 = 14 bytes.
		if (128 < bBuyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bBuyNum; i++)
		{
			iRet = destBuf.writeInt32(BuyCost[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bAddChall);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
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

		iRet = srcBuf.readUInt8(ref bBuyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The same bound keeps readInt32 within BuyCost's 128 slots. Entries beyond bBuyNum keep
		// their old values.
		if (128 < bBuyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bBuyNum; i++)
		{
			iRet = srcBuf.readInt32(ref BuyCost[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bAddChall);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
