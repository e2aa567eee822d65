using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record MultiPVPInfo.</summary>
public class MultiPVPInfo
{
	public byte bPVPShopNum;
	public PVPShopInfo[] astPVPShopInfo;
	public byte bPVPSkillNum;
	public PVPSkillInfo[] astPVPSkillInfo;
	public byte bRefreshPVPNum;
	public ushort wAttendNum;

	/// <summary>
	/// Both arrays are fully populated so that pack and unpack can index them without null checks.
	/// </summary>
	public MultiPVPInfo()
	{
		astPVPShopInfo = new PVPShopInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astPVPShopInfo[i] = new PVPShopInfo();
		}
		astPVPSkillInfo = new PVPSkillInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astPVPSkillInfo[i] = new PVPSkillInfo();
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
	/// The layout is two counted lists in a row: bPVPShopNum and its shops, then bPVPSkillNum and
	/// its skills. After them come bRefreshPVPNum and the 16-bit wAttendNum. Each count precedes
	/// its entries, and unpack must read in the same order.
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

		iRet = destBuf.writeUInt8(bPVPShopNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Each list is capped at 32, the size of its array. When this fails, the count byte is
		// already in destBuf.
		if (32 < bPVPShopNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPVPShopNum; i++)
		{
			iRet = astPVPShopInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bPVPSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPVPSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPVPSkillNum; i++)
		{
			iRet = astPVPSkillInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bRefreshPVPNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wAttendNum);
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

		iRet = srcBuf.readUInt8(ref bPVPShopNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Validated before indexing. A failure here leaves the skill fields and everything after
		// them unchanged from before the call.
		if (32 < bPVPShopNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPVPShopNum; i++)
		{
			iRet = astPVPShopInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPVPSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bPVPSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPVPSkillNum; i++)
		{
			iRet = astPVPSkillInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bRefreshPVPNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wAttendNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
