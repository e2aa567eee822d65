using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DriftWorldInfo.</summary>
public class DriftWorldInfo
{
	public DCopyInfo[] astCopyInfo;
	public byte bMaxOpenPos;
	public DStationInfo stEliteStationInfo;
	public DStationInfo stNormalStationInfo;

	public DriftWorldInfo()
	{
		// Exactly 16 copy entries are packed and unpacked, with no count on the wire, so the array
		// needs at least 16 slots.
		astCopyInfo = new DCopyInfo[16];
		for (int i = 0; i < 16; i++)
		{
			astCopyInfo[i] = new DCopyInfo();
		}
		stEliteStationInfo = new DStationInfo();
		stNormalStationInfo = new DStationInfo();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Only the two station records are constructed here. The copy entries and bMaxOpenPos are left
	/// as they are.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stEliteStationInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stNormalStationInfo.construct();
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

		// All 16 entries are always sent, whether or not they are in use. The record's size
		// therefore does not depend on bMaxOpenPos.
		for (int i = 0; i < 16; i++)
		{
			iRet = astCopyInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bMaxOpenPos);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The elite station is packed before the normal one. unpack reads them in the same order,
		// and swapping either side would cross the two.
		iRet = stEliteStationInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stNormalStationInfo.pack(ref destBuf, cutVer);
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

		for (int i = 0; i < 16; i++)
		{
			iRet = astCopyInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bMaxOpenPos);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stEliteStationInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stNormalStationInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
