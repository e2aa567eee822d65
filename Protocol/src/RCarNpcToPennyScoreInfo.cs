using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record RCarNpcToPennyScoreInfo.</summary>
public class RCarNpcToPennyScoreInfo
{
	/// <summary>
	/// Protocol record; three counters are packed as 4-byte values in declaration order, 12 bytes
	/// in all.
	/// </summary>
	public uint dwRCarDurationTimeScore;
	public uint dwRCarGetNpcNum;
	public uint dwRCarToatlScoreEachCheckPoint;

	public RCarNpcToPennyScoreInfo()
	{
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Leaves all three fields as they are, so a reused instance keeps its old values.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0, or one above 714, means the current layout, so callers may pass 0.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// Unpack reads in this same order, so reordering these writes breaks the wire format.
		iRet = destBuf.writeUInt32(dwRCarDurationTimeScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarGetNpcNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRCarToatlScoreEachCheckPoint);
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

		// A failed read returns at once: fields read before it keep the new values, later ones
		// keep the old.
		iRet = srcBuf.readUInt32(ref dwRCarDurationTimeScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarGetNpcNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRCarToatlScoreEachCheckPoint);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
