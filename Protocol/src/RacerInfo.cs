using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record RacerInfo.</summary>
public class RacerInfo
{
	public byte bDFSkillInfoNum;
	public RacerDFSkillInfo[] astRacerDFSkillInfo;
	public byte bSkillInfoNum;
	public RacerSkillInfo[] astRacerSkillInfo;
	public byte bIsOwnNpcToOilSkill;
	public byte bIsOwnRandomSkill;
	public byte bLevel;
	public uint dwID;
	public RacerNpcToOilSkillInfo stRacerNpcToOilSkillInfo;
	public RacerRandomSkillInfo stRacerRandomSkillInfo;

	public RacerInfo()
	{
		// Every slot is allocated up front, 16 DF skill entries and 32 skill entries. Pack and
		// unpack index any slot below the count without null checks, so the arrays must keep at
		// least these lengths.
		astRacerDFSkillInfo = new RacerDFSkillInfo[16];
		for (int i = 0; i < 16; i++)
		{
			astRacerDFSkillInfo[i] = new RacerDFSkillInfo();
		}
		astRacerSkillInfo = new RacerSkillInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astRacerSkillInfo[i] = new RacerSkillInfo();
		}
		stRacerNpcToOilSkillInfo = new RacerNpcToOilSkillInfo();
		stRacerRandomSkillInfo = new RacerRandomSkillInfo();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Only the two nested records are constructed. Counts, flags, level, id and array entries
		// keep their values.
		iRet = stRacerNpcToOilSkillInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stRacerRandomSkillInfo.construct();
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

		iRet = destBuf.writeUInt8(bDFSkillInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is already written when this check fails, so the buffer holds a partial
		// record. Only 0 to 16 is accepted, and just the first bDFSkillInfoNum entries are sent.
		if (16 < bDFSkillInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bDFSkillInfoNum; i++)
		{
			iRet = astRacerDFSkillInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bSkillInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Skills follow the same rule: at most 32, although a byte could hold up to 255.
		if (32 < bSkillInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bSkillInfoNum; i++)
		{
			iRet = astRacerSkillInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// Example: 2 DF skills at 13 bytes each, 3 skills at 14 bytes each and no random skills
		// give 1+26+1+42+1+1+1+4+20+5 = 102 bytes.
		iRet = destBuf.writeUInt8(bIsOwnNpcToOilSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bIsOwnRandomSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRacerNpcToOilSkillInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRacerRandomSkillInfo.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt8(ref bDFSkillInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The rejected count is already stored in bDFSkillInfoNum when this returns, so the record
		// cannot be relied on after an error.
		if (16 < bDFSkillInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bDFSkillInfoNum; i++)
		{
			iRet = astRacerDFSkillInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bSkillInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bSkillInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Entries beyond the received count keep whatever they held before.
		for (int i = 0; i < bSkillInfoNum; i++)
		{
			iRet = astRacerSkillInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bIsOwnNpcToOilSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bIsOwnRandomSkill);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRacerNpcToOilSkillInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stRacerRandomSkillInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
