using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record MailContentData.</summary>
public class MailContentData
{
	/// <summary>
	/// Every one of the eight records below is packed and unpacked on each call, in this order,
	/// whatever the mail type. The wire size is the sum of all eight.
	/// </summary>
	public AddInGameFriendInfo stAddInGameFriendInfo;
	public CDKeyMailInfo stCDKeyMailInfo;
	public DriftWorldMailInfo stDriftWorldMailInfo;
	public MatchResultInfo stMatchResultInfo;
	public MulMatchMailInfo stMulMatchMailInfo;
	public PVPMatchMailInfo stPVPMatchMailInfo;
	public STStrangerMsgInfo stSTStrangerMsgInfo;
	public STSystemMsgInfo stSTSystemMsgInfo;

	/// <summary>
	/// All eight records are created here so pack and unpack can call into each one without null
	/// checks.
	/// </summary>
	public MailContentData()
	{
		stAddInGameFriendInfo = new AddInGameFriendInfo();
		stCDKeyMailInfo = new CDKeyMailInfo();
		stDriftWorldMailInfo = new DriftWorldMailInfo();
		stMatchResultInfo = new MatchResultInfo();
		stMulMatchMailInfo = new MulMatchMailInfo();
		stPVPMatchMailInfo = new PVPMatchMailInfo();
		stSTStrangerMsgInfo = new STStrangerMsgInfo();
		stSTSystemMsgInfo = new STSystemMsgInfo();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Runs each nested construct in field order and returns the first error. Records after the
	/// failing one are not constructed.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stAddInGameFriendInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stCDKeyMailInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stDriftWorldMailInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stMatchResultInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stMulMatchMailInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stPVPMatchMailInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stSTStrangerMsgInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stSTSystemMsgInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// cutVer is clamped once here and the clamped value goes to each record, which clamps
		// again against its own limits.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		// The order must match unpack exactly. Reordering either side shifts the bytes of every
		// later record.
		iRet = stAddInGameFriendInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stCDKeyMailInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stDriftWorldMailInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stMatchResultInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stMulMatchMailInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stPVPMatchMailInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stSTStrangerMsgInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stSTSystemMsgInfo.pack(ref destBuf, cutVer);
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

		// A failure partway leaves earlier records already overwritten and later ones holding
		// their old values.
		iRet = stAddInGameFriendInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stCDKeyMailInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stDriftWorldMailInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stMatchResultInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stMulMatchMailInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stPVPMatchMailInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stSTStrangerMsgInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stSTSystemMsgInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
