using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record LBSPlayerDetail.</summary>
public class LBSPlayerDetail
{
	public byte bRemainSendMsgNum;
	public LBSPlayerPos stLBSPlayerPos;
	public PlayerVisibleBaseInfoForLbsList stPlayerVisibleBaseInfoForLbsList;

	/// <summary>
	/// The nested records are allocated here so that construct and unpack can work on them without
	/// null checks.
	/// </summary>
	public LBSPlayerDetail()
	{
		stLBSPlayerPos = new LBSPlayerPos();
		stPlayerVisibleBaseInfoForLbsList = new PlayerVisibleBaseInfoForLbsList();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Delegates to both nested records and returns at the first failure, leaving the second one
	/// untouched.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stLBSPlayerPos.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stPlayerVisibleBaseInfoForLbsList.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// The order is the remaining-message byte, the position record, then the visible info. Unpack
	/// must follow it because the nested records carry no length prefix.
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

		iRet = destBuf.writeUInt8(bRemainSendMsgNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Nested records receive the clamped cutVer, not the caller's raw value.
		iRet = stLBSPlayerPos.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stPlayerVisibleBaseInfoForLbsList.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt8(ref bRemainSendMsgNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stLBSPlayerPos.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stPlayerVisibleBaseInfoForLbsList.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
