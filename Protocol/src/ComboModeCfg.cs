using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record ComboModeCfg.</summary>
public class ComboModeCfg
{
	public uint dwAddPowerValueComboNum;
	public AddPowerComboInfo[] astAddPowerComboArray;
	public uint dwAddPowerValueDestroyCar;
	public uint dwAddPowerValueEachGold;
	public uint dwCliNeedLargerTime;
	public uint dwConsumePowerValueCrashCar;
	public uint dwFirstLvlPowerThreshold;
	public uint dwLargerTime;
	public uint dwSecondLvlPowerThreshold;

	public ComboModeCfg()
	{
		// There are 64 fixed slots, all allocated here. Only the first dwAddPowerValueComboNum are
		// packed.
		astAddPowerComboArray = new AddPowerComboInfo[64];
		for (int i = 0; i < 64; i++)
		{
			astAddPowerComboArray[i] = new AddPowerComboInfo();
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
	/// Wire order is the count, that many AddPowerComboInfo entries, then seven UInt32 fields in
	/// declaration order. unpack reads the same sequence, so any reorder must be made in both.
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

		iRet = destBuf.writeUInt32(dwAddPowerValueComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Counts above the fixed 64-slot array are rejected. The count itself is already in
		// destBuf when this check fails.
		if (64 < dwAddPowerValueComboNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwAddPowerValueComboNum; i++)
		{
			iRet = astAddPowerComboArray[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwAddPowerValueDestroyCar);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwAddPowerValueEachGold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwCliNeedLargerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwConsumePowerValueCrashCar);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwFirstLvlPowerThreshold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwLargerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwSecondLvlPowerThreshold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Fields are overwritten in place as they are read. On an error, the fields read so far
	/// already hold new values and the rest keep old ones.
	/// </summary>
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

		iRet = srcBuf.readUInt32(ref dwAddPowerValueComboNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count is checked before the loop, so a count from the input cannot index past the 64
		// slots. Slots beyond the count keep their earlier contents.
		if (64 < dwAddPowerValueComboNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwAddPowerValueComboNum; i++)
		{
			iRet = astAddPowerComboArray[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwAddPowerValueDestroyCar);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwAddPowerValueEachGold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwCliNeedLargerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwConsumePowerValueCrashCar);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwFirstLvlPowerThreshold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwLargerTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwSecondLvlPowerThreshold);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
