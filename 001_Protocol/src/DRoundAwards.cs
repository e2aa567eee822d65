using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DRoundAwards.</summary>
public class DRoundAwards
{
	public DAwardGroup[] astDAwardGroup;
	public byte bGroupNum;

	public DRoundAwards()
	{
		astDAwardGroup = new DAwardGroup[16];
		for (int i = 0; i < 16; i++)
		{
			astDAwardGroup[i] = new DAwardGroup();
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
			iRet = astDAwardGroup[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bGroupNum);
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
			iRet = astDAwardGroup[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bGroupNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
