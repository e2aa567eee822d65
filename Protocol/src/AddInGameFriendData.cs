using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record AddInGameFriendData.</summary>
public class AddInGameFriendData
{
	/// <summary>
	/// All three sub-records are always packed, in this order; nothing on the wire marks which one
	/// is in use.
	/// </summary>
	public InviteJoinGuild stInviteJoinGuild;
	public ReqAddFriendInfo stReqAddFriendInfo;
	public ResAddFriendDisplayInfo stResAddFriendDisplayInfo;

	public AddInGameFriendData()
	{
		stInviteJoinGuild = new InviteJoinGuild();
		stReqAddFriendInfo = new ReqAddFriendInfo();
		stResAddFriendDisplayInfo = new ResAddFriendDisplayInfo();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Constructs each sub-record in turn and stops at the first error, leaving the later ones
	/// untouched.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stInviteJoinGuild.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stReqAddFriendInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stResAddFriendDisplayInfo.construct();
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

		// The sub-records are laid end to end with no length prefixes, so unpack must read them in
		// this same order.
		iRet = stInviteJoinGuild.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stReqAddFriendInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stResAddFriendDisplayInfo.pack(ref destBuf, cutVer);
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

		iRet = stInviteJoinGuild.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stReqAddFriendInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stResAddFriendDisplayInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
