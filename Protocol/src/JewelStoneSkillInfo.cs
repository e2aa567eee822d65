using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record JewelStoneSkillInfo.</summary>
public class JewelStoneSkillInfo
{
	public byte bStoneSkillNum;
	public StoneSkill[] astStoneSkill;

	/// <summary>
	/// There is room for 32 skills, and bStoneSkillNum says how many are in use.
	/// </summary>
	public JewelStoneSkillInfo()
	{
		astStoneSkill = new StoneSkill[32];
		for (int i = 0; i < 32; i++)
		{
			astStoneSkill[i] = new StoneSkill();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Resets nothing, so the count and all 32 entries keep their values.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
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

		iRet = destBuf.writeUInt8(bStoneSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Checked after the count byte is written, so on failure that byte is already in destBuf.
		if (32 < bStoneSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bStoneSkillNum; i++)
		{
			iRet = astStoneSkill[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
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

		iRet = srcBuf.readUInt8(ref bStoneSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// A count above 32 from the wire would index past astStoneSkill. Entries past the count
		// keep earlier contents.
		if (32 < bStoneSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bStoneSkillNum; i++)
		{
			iRet = astStoneSkill[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
