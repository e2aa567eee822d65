using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record RelayModeRecord.</summary>
public class RelayModeRecord
{
	/// <summary>
	/// A fixed 24-byte record: two 32-bit values followed by two 64-bit values (4 + 4 + 8 + 8).
	/// </summary>
	public uint dwMaxScoreVehicleLastWeek;
	public uint dwMaxScoreVehicleThisWeek;
	public ulong ullEnlareMaxScoreValueLastWeek;
	public ulong ullEnlareMaxScoreValueThisWeek;

	public RelayModeRecord()
	{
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
		// 0 or a version above CURRVERSION becomes CURRVERSION.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt32(dwMaxScoreVehicleLastWeek);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMaxScoreVehicleThisWeek);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The 64-bit fields follow both 32-bit ones, and pack and unpack must keep this order.
		iRet = destBuf.writeUInt64(ullEnlareMaxScoreValueLastWeek);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt64(ullEnlareMaxScoreValueThisWeek);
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

		// A failed read returns at once, so later fields keep their earlier values.
		iRet = srcBuf.readUInt32(ref dwMaxScoreVehicleLastWeek);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMaxScoreVehicleThisWeek);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt64(ref ullEnlareMaxScoreValueLastWeek);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt64(ref ullEnlareMaxScoreValueThisWeek);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
