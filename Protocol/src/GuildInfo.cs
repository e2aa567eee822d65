using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record GuildInfo.</summary>
public class GuildInfo
{
	/// <summary>
	/// Layout is three lists, each a 1-byte count followed by that many entries. Then come the join
	/// fields, the total, the nested brief info and the notice.
	/// </summary>
	public byte bApplyNum;
	public GuildApplyItem[] astApplyList;
	public byte bLogNum;
	public GuildLog[] astGuildLog;
	public byte bMemberNum;
	public GuildMember[] astMember;
	public byte bJoinFalg;
	public byte bJoinLevel;
	public uint dwJoinScore;
	public uint dwTotalMilage;
	public GuildBriefInfo stBriefInfo;
	public byte[] szNotice;

	/// <summary>
	/// Every list gets 32 slots up front. unpack writes into them and never grows them.
	/// </summary>
	public GuildInfo()
	{
		astApplyList = new GuildApplyItem[32];
		for (int i = 0; i < 32; i++)
		{
			astApplyList[i] = new GuildApplyItem();
		}
		astGuildLog = new GuildLog[32];
		for (int i = 0; i < 32; i++)
		{
			astGuildLog[i] = new GuildLog();
		}
		astMember = new GuildMember[32];
		for (int i = 0; i < 32; i++)
		{
			astMember[i] = new GuildMember();
		}
		stBriefInfo = new GuildBriefInfo();
		szNotice = new byte[128];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Delegates only to stBriefInfo. List entries are not constructed here.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stBriefInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// A cutVer of 0 or above CURRVERSION packs at CURRVERSION, and the same value goes to every
	/// nested record. On an error return, bytes already written stay in destBuf.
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

		iRet = destBuf.writeUInt8(bApplyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A byte count can reach 255, but only 32 slots exist.
		if (32 < bApplyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Entries past the count are not sent.
		for (int i = 0; i < bApplyNum; i++)
		{
			iRet = astApplyList[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bLogNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The log list has the same 32-slot cap.
		if (32 < bLogNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bLogNum; i++)
		{
			iRet = astGuildLog[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bMemberNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The member list has the same 32-slot cap.
		if (32 < bMemberNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bMemberNum; i++)
		{
			iRet = astMember[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bJoinFalg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bJoinLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwJoinScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Brief info is written inline and carries its own length-prefixed name.
		iRet = stBriefInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			// The notice uses the 4-byte length prefix, so at most 127 characters fit.
			int countInfoOff = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			int iBegin = destBuf.getUsedSize();
			int iCount = TdrTypeUtil.cstrlen(szNotice);
			if (iCount >= 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szNotice, iCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8((byte)0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - iBegin), countInfoOff);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}

	/// <summary>
	/// Reads the layout pack writes. Fields and list entries read before a failure keep their new
	/// values.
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

		iRet = srcBuf.readUInt8(ref bApplyNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Checked before the loop, so a count over 32 never indexes past the array.
		if (32 < bApplyNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bApplyNum; i++)
		{
			iRet = astApplyList[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bLogNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bLogNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bLogNum; i++)
		{
			iRet = astGuildLog[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bMemberNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bMemberNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Member slots at or past bMemberNum keep their previous contents.
		for (int i = 0; i < bMemberNum; i++)
		{
			iRet = astMember[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bJoinFalg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bJoinLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwJoinScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalMilage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stBriefInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			uint szUsedSize = 0;
			iRet = srcBuf.readUInt32(ref szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// A length above int.MaxValue turns negative and passes here. The 128 bound below
			// rejects it.
			if ((int)szUsedSize > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szUsedSize > 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (szUsedSize < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// The buffer is replaced only when missing or too short; otherwise the existing array
			// is reused.
			if (szNotice == null || szNotice.Length < 128)
			{
				szNotice = new byte[128];
			}
			iRet = srcBuf.readCString(ref szNotice, (int)szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szNotice[szUsedSize - 1] != (byte)0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// The length must be cstrlen plus 1, so the notice may hold no zero before its end.
			if (szUsedSize != TdrTypeUtil.cstrlen(szNotice) + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		return iRet;
	}
}
}
