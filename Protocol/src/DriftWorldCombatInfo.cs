using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DriftWorldCombatInfo.</summary>
public class DriftWorldCombatInfo
{
	/// <summary>
	/// Number of live entries in astDriftCarRankInfoArray, at most 32. Only those entries are
	/// packed.
	/// </summary>
	public byte bDriftCarNum;
	public DriftCarRankInfo[] astDriftCarRankInfoArray;
	public uint dwTeamCombatAbility;
	public uint dwTotalCombatAbility;

	public DriftWorldCombatInfo()
	{
		// All 32 slots are created up front, so unpack fills existing entries in place.
		// bDriftCarNum, not the array length, says how many are in use.
		astDriftCarRankInfoArray = new DriftCarRankInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astDriftCarRankInfoArray[i] = new DriftCarRankInfo();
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
		// A cutVer of 0, or one above CURRVERSION, is taken as 714. The clamped value is then
		// passed to every nested record.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt8(bDriftCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is written before this check. A count of 33 returns here with that byte
		// already in destBuf.
		if (32 < bDriftCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bDriftCarNum; i++)
		{
			iRet = astDriftCarRankInfoArray[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwTeamCombatAbility);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwTotalCombatAbility);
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

		iRet = srcBuf.readUInt8(ref bDriftCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A byte count can reach 255, so 33 to 255 are rejected before the 32-slot array is
		// indexed.
		if (32 < bDriftCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Entries past bDriftCarNum keep whatever an earlier unpack left in them.
		for (int i = 0; i < bDriftCarNum; i++)
		{
			iRet = astDriftCarRankInfoArray[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwTeamCombatAbility);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwTotalCombatAbility);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
