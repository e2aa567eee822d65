using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DriftWorldCfg.</summary>
public class DriftWorldCfg
{
	/// <summary>
	/// Only the first bCopyNum of the 32 astDCopyCfgs entries are serialized; counts 33 to 255 fail
	/// with TDR_ERR_REFER_SURPASS_COUNT.
	/// </summary>
	public byte bCopyNum;
	public DCopyCfg[] astDCopyCfgs;
	/// <summary>
	/// dwVersion is a plain data field written as 32 bits; it does not affect cutVer.
	/// </summary>
	public uint dwVersion;
	public DStationCfg stEliteStationCfg;
	public DStationCfg stNormalStationCfg;

	public DriftWorldCfg()
	{
		astDCopyCfgs = new DCopyCfg[32];
		for (int i = 0; i < 32; i++)
		{
			astDCopyCfgs[i] = new DCopyCfg();
		}
		stEliteStationCfg = new DStationCfg();
		stNormalStationCfg = new DStationCfg();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// construct resets only the two station configs; bCopyNum, dwVersion and the copy configs
		// are left as they are.
		iRet = stEliteStationCfg.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stNormalStationCfg.construct();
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

		// Wire order is count, copy configs, dwVersion, elite station, normal station. Swapping
		// the two station configs would go undetected, since they share a type.
		iRet = destBuf.writeUInt8(bCopyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bCopyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bCopyNum; i++)
		{
			iRet = astDCopyCfgs[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwVersion);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stEliteStationCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stNormalStationCfg.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt8(ref bCopyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bCopyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bCopyNum; i++)
		{
			// Entries at or beyond bCopyNum keep their earlier contents after unpack.
			iRet = astDCopyCfgs[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwVersion);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stEliteStationCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stNormalStationCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
