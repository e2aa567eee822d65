using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record MulMatchMailInfo.</summary>
public class MulMatchMailInfo
{
	public MulMathResult[] astMulMathResult;
	public byte bPlayerNum;

	public MulMatchMailInfo()
	{
		astMulMathResult = new MulMathResult[16];
		for (int i = 0; i < 16; i++)
		{
			astMulMathResult[i] = new MulMathResult();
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

		for (int i = 0; i < 16; i++)
		{
			iRet = astMulMathResult[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bPlayerNum);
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

		for (int i = 0; i < 16; i++)
		{
			iRet = astMulMathResult[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPlayerNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
