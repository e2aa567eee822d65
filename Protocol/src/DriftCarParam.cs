using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DriftCarParam.</summary>
public class DriftCarParam
{
	/// <summary>
	/// Number of valid astSkillResult entries, 0 to 32. The byte can carry up to 255, so larger
	/// values fail with TDR_ERR_REFER_SURPASS_COUNT.
	/// </summary>
	public byte bCarSkillNum;
	public SkillResult[] astSkillResult;
	public uint dwAIFactor;
	public DriCarBaseParam stDriCarBaseParam;

	public DriftCarParam()
	{
		astSkillResult = new SkillResult[32];
		for (int i = 0; i < 32; i++)
		{
			astSkillResult[i] = new SkillResult();
		}
		// stDriCarBaseParam is always present on the wire, unlike the counted skill array.
		stDriCarBaseParam = new DriCarBaseParam();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Only the nested base param is reset here; the count, dwAIFactor and skill entries keep
		// their values.
		iRet = stDriCarBaseParam.construct();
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

		// Wire order is count, skill entries, dwAIFactor, base param; unpack must read in the same
		// order.
		iRet = destBuf.writeUInt8(bCarSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bCarSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bCarSkillNum; i++)
		{
			iRet = astSkillResult[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwAIFactor);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stDriCarBaseParam.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt8(ref bCarSkillNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// On this error bCarSkillNum already holds the out-of-range value read from srcBuf.
		if (32 < bCarSkillNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bCarSkillNum; i++)
		{
			iRet = astSkillResult[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwAIFactor);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stDriCarBaseParam.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
