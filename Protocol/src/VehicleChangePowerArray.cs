using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record VehicleChangePowerArray.</summary>
public class VehicleChangePowerArray
{
	public ushort wPowerLvlNum;
	public VehicleOnePowerLvl[] astVehiclePowerLvlCfg;
	public uint dwVersion;
	public DataVersion stClientVersion;

	/// <summary>
	/// All 64 level slots and the version record are created here, so unpack never meets a null
	/// element.
	/// </summary>
	public VehicleChangePowerArray()
	{
		astVehiclePowerLvlCfg = new VehicleOnePowerLvl[64];
		for (int i = 0; i < 64; i++)
		{
			astVehiclePowerLvlCfg[i] = new VehicleOnePowerLvl();
		}
		stClientVersion = new DataVersion();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Only stClientVersion is reinitialised. The count, the level entries and dwVersion keep
	/// whatever values they had.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stClientVersion.construct();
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

		iRet = destBuf.writeUInt16(wPowerLvlNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The 16-bit count is already written when this fails. The limit matches the 64
		// preallocated slots.
		if (64 < wPowerLvlNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wPowerLvlNum; i++)
		{
			iRet = astVehiclePowerLvlCfg[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// dwVersion comes after a variable number of entries, so its offset depends on
		// wPowerLvlNum. unpack must read the entries before it.
		iRet = destBuf.writeUInt32(dwVersion);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stClientVersion.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt16(ref wPowerLvlNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Counts above 64 would index past the array, so they are rejected before the loop.
		if (64 < wPowerLvlNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wPowerLvlNum; i++)
		{
			iRet = astVehiclePowerLvlCfg[i].unpack(ref srcBuf, cutVer);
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

		iRet = stClientVersion.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
