using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DStationInfo.</summary>
public class DStationInfo
{
	/// <summary>
	/// This is the number of leading astStaionInfo entries that go on the wire. It must stay at or
	/// below 64, the array length.
	/// </summary>
	public ushort wStationNum;
	public OneDStationInfo[] astStaionInfo;
	public uint dwLastPlayTime;
	public ushort wCurStation;

	public DStationInfo()
	{
		// All 64 slots are filled up front so that pack and unpack can index any slot below the
		// count without a null check.
		astStaionInfo = new OneDStationInfo[64];
		for (int i = 0; i < 64; i++)
		{
			astStaionInfo[i] = new OneDStationInfo();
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
		// cutVer 0 or anything above 714 becomes 714, and 500 passes through unchanged. The
		// resulting value is passed to every station entry.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt16(wStationNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// This check runs after the count is already written, so returning this error leaves the
		// two count bytes in destBuf.
		if (64 < wStationNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wStationNum; i++)
		{
			iRet = astStaionInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwLastPlayTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wCurStation);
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

		iRet = srcBuf.readUInt16(ref wStationNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// This check guards the 64-slot array: a read count of 65 returns here instead of indexing
		// past the end. Slots at or above the count keep their earlier values.
		if (64 < wStationNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wStationNum; i++)
		{
			iRet = astStaionInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwLastPlayTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wCurStation);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
