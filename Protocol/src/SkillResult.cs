using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record SkillResult.</summary>
public class SkillResult
{
	/// <summary>
	/// This is the count of valid astSkillEffect entries, 0..32.
	/// </summary>
	public byte bEffectNum;
	public SkillEffect[] astSkillEffect;
	public uint dwSkillID;

	public SkillResult()
	{
		// All 32 slots are allocated up front so unpack can fill any of them without allocating.
		astSkillEffect = new SkillEffect[32];
		for (int i = 0; i < 32; i++)
		{
			astSkillEffect[i] = new SkillEffect();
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
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt8(bEffectNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count is checked against the array capacity of 32. Size example: 3 effects give 1 +
		// 3×5 + 4 = 20 bytes.
		if (32 < bEffectNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bEffectNum; i++)
		{
			iRet = astSkillEffect[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// dwSkillID follows the variable-length array, so a reader must decode bEffectNum and
		// every effect before reaching it.
		iRet = destBuf.writeUInt32(dwSkillID);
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

		iRet = srcBuf.readUInt8(ref bEffectNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bEffectNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Slots from bEffectNum onward keep their values from earlier unpacks.
		for (int i = 0; i < bEffectNum; i++)
		{
			iRet = astSkillEffect[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwSkillID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
