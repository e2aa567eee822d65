using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record PVPCfg.</summary>
public class PVPCfg
{
	public byte bPVPNumRefreshNum;
	/// <summary>
	/// Raw uints rather than records, with a capacity of 128. Only the first bPVPNumRefreshNum are
	/// packed.
	/// </summary>
	public uint[] PVPNumRefreshCost;
	public byte bGradeNum;
	public SingleGrade[] astGradeCfg;
	public byte bPVPShopNum;
	public PVPShopCfg[] astPVPShopCfg;
	public byte bPVPNumPerDay;
	public byte bPVPTypeFlag;
	public uint dwDisableBeginTime;
	public uint dwDisableEndTime;
	public uint dwInitPVPScore;
	public uint dwMaxGradeScore;
	public uint dwVersion;

	/// <summary>
	/// The array sizes 128, 32 and 32 are the limits that pack and unpack check each count against.
	/// </summary>
	public PVPCfg()
	{
		PVPNumRefreshCost = new uint[128];
		astGradeCfg = new SingleGrade[32];
		for (int i = 0; i < 32; i++)
		{
			astGradeCfg[i] = new SingleGrade();
		}
		astPVPShopCfg = new PVPShopCfg[32];
		for (int i = 0; i < 32; i++)
		{
			astPVPShopCfg[i] = new PVPShopCfg();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Leaves all counts, arrays and scalars unchanged and never fails.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// The layout is three counted arrays, each preceded by its count byte, then 2 bytes and 5
	/// uints. For example, 2 refresh costs, 0 grades and 0 shops give 1+8+1+1+2+20 = 33 bytes.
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

		iRet = destBuf.writeUInt8(bPVPNumRefreshNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A byte count can reach 255, so anything above the array capacity of 128 is refused. The
		// count byte has already been written by then.
		if (128 < bPVPNumRefreshNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPVPNumRefreshNum; i++)
		{
			iRet = destBuf.writeUInt32(PVPNumRefreshCost[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bGradeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Same rule for grades: the limit is 32 and the count is written before the check.
		if (32 < bGradeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bGradeNum; i++)
		{
			iRet = astGradeCfg[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bPVPShopNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPVPShopNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPVPShopNum; i++)
		{
			iRet = astPVPShopCfg[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bPVPNumPerDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bPVPTypeFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDisableBeginTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDisableEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwInitPVPScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMaxGradeScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwVersion);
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

		iRet = srcBuf.readUInt8(ref bPVPNumRefreshNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Rejected before indexing, so a bad count from the wire cannot overrun PVPNumRefreshCost.
		if (128 < bPVPNumRefreshNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Costs past the count are not read and keep their previous values.
		for (int i = 0; i < bPVPNumRefreshNum; i++)
		{
			iRet = srcBuf.readUInt32(ref PVPNumRefreshCost[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bGradeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Both this check and the shop check below must run before their loops, or the 32-entry
		// arrays could be indexed out of range.
		if (32 < bGradeNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bGradeNum; i++)
		{
			iRet = astGradeCfg[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPVPShopNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPVPShopNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPVPShopNum; i++)
		{
			iRet = astPVPShopCfg[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPVPNumPerDay);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bPVPTypeFlag);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDisableBeginTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDisableEndTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwInitPVPScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMaxGradeScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwVersion);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
