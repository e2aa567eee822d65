using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record CollisionCarStatistics.</summary>
public class CollisionCarStatistics
{
	public uint dwCollisionCarNum;
	public SpecialCollisionCarInfo[] astSpecialCollisionCarInfo;
	public uint dwTotalDamange;

	public CollisionCarStatistics()
	{
		// All 64 slots are allocated up front so pack and unpack can index them without null
		// checks. Only the first dwCollisionCarNum slots go on the wire.
		astSpecialCollisionCarInfo = new SpecialCollisionCarInfo[64];
		for (int i = 0; i < 64; i++)
		{
			astSpecialCollisionCarInfo[i] = new SpecialCollisionCarInfo();
		}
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

		// Wire order is the count, then that many entries, then dwTotalDamange. unpack relies on
		// this exact order.
		iRet = destBuf.writeUInt32(dwCollisionCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A count above the 64 slots returns TDR_ERR_REFER_SURPASS_COUNT, and the count has
		// already been written to destBuf by then. Slots past the count are never written.
		if (64 < dwCollisionCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwCollisionCarNum; i++)
		{
			iRet = astSpecialCollisionCarInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwTotalDamange);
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

		iRet = srcBuf.readUInt32(ref dwCollisionCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count from the input is checked before any slot is indexed. Slots past the count are
		// not cleared and keep their earlier values.
		if (64 < dwCollisionCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwCollisionCarNum; i++)
		{
			iRet = astSpecialCollisionCarInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwTotalDamange);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
