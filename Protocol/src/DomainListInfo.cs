using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DomainListInfo.</summary>
public class DomainListInfo
{
	/// <summary>
	/// Number of astWorldDomainListInfo entries in use. A byte can hold up to 255, but only 16
	/// slots exist.
	/// </summary>
	public byte bWorldNum;
	public WorldDomainListInfo[] astWorldDomainListInfo;

	public DomainListInfo()
	{
		astWorldDomainListInfo = new WorldDomainListInfo[16];
		for (int i = 0; i < 16; i++)
		{
			astWorldDomainListInfo[i] = new WorldDomainListInfo();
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

		// Wire layout is one count byte, then that many world entries back to back with no
		// per-entry length.
		iRet = destBuf.writeUInt8(bWorldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (16 < bWorldNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bWorldNum; i++)
		{
			iRet = astWorldDomainListInfo[i].pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt8(ref bWorldNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Counts from 17 to 255 are rejected here, before the loop indexes the 16-slot array.
		// Entries at or above the count are left as they were.
		if (16 < bWorldNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bWorldNum; i++)
		{
			iRet = astWorldDomainListInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
