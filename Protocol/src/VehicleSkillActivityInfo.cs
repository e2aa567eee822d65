using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record VehicleSkillActivityInfo.</summary>
public class VehicleSkillActivityInfo
{
	public byte bVehicleNum;
	public ActivityVehicleSkillInfo[] astActivityVehicleSkillInfo;
	public uint dwBeginDateTime;
	public uint dwEndDateTime;

	/// <summary>
	/// All 32 entries exist from construction, matching the count limit checked in pack and unpack.
	/// </summary>
	public VehicleSkillActivityInfo()
	{
		astActivityVehicleSkillInfo = new ActivityVehicleSkillInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astActivityVehicleSkillInfo[i] = new ActivityVehicleSkillInfo();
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

		// The count is a single byte, so values above the 32-entry limit (up to 255) can occur and
		// are rejected below.
		iRet = destBuf.writeUInt8(bVehicleNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bVehicleNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bVehicleNum; i++)
		{
			iRet = astActivityVehicleSkillInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// The date fields follow the variable-length list, so their offset depends on bVehicleNum.
		iRet = destBuf.writeUInt32(dwBeginDateTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwEndDateTime);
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

		iRet = srcBuf.readUInt8(ref bVehicleNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bVehicleNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Only bVehicleNum entries are read; slots past it keep their earlier contents.
		for (int i = 0; i < bVehicleNum; i++)
		{
			iRet = astActivityVehicleSkillInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwBeginDateTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwEndDateTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
