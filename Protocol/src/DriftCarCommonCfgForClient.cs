using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DriftCarCommonCfgForClient.</summary>
public class DriftCarCommonCfgForClient
{
	/// <summary>
	/// Four fixed fields, 16 bytes in all, precede the three nested configs on the wire.
	/// </summary>
	public uint dwCfgVersion;
	public uint dwDriftResetTime;
	public uint dwSweepTicketAddNum;
	public uint dwSweepTicketPrice;
	public CapacityHoldCfg stCapacityHoldCfg;
	public ExchangeSilverCoinCfg stExchangeSilverCoinCfg;
	public TechPointCfg stTechPointCfg;

	/// <summary>
	/// The nested configs are created here so that construct, pack and unpack can call them without
	/// null checks.
	/// </summary>
	public DriftCarCommonCfgForClient()
	{
		stCapacityHoldCfg = new CapacityHoldCfg();
		stExchangeSilverCoinCfg = new ExchangeSilverCoinCfg();
		stTechPointCfg = new TechPointCfg();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Stops at the first nested construct that fails, and the later ones are not run.
		iRet = stCapacityHoldCfg.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stExchangeSilverCoinCfg.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stTechPointCfg.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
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

		iRet = destBuf.writeUInt32(dwCfgVersion);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDriftResetTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwSweepTicketAddNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwSweepTicketPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Nested configs follow in the order capacity, silver-coin exchange, tech point, and
		// unpack must use the same order. Each one receives the already-clamped cutVer.
		iRet = stCapacityHoldCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stExchangeSilverCoinCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stTechPointCfg.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt32(ref dwCfgVersion);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDriftResetTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwSweepTicketAddNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwSweepTicketPrice);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The nested sections start at byte 16 of this record's data. A failure here leaves
		// earlier sections filled and later ones unchanged.
		iRet = stCapacityHoldCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stExchangeSilverCoinCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stTechPointCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
