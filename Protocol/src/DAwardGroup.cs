using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DAwardGroup.</summary>
public class DAwardGroup
{
	public DAwardItem[] astAwardItem;

	public DAwardGroup()
	{
		// Always 16 entries, all allocated here.
		astAwardItem = new DAwardItem[16];
		for (int i = 0; i < 16; i++)
		{
			astAwardItem[i] = new DAwardItem();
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

		// No count goes on the wire. All 16 entries are always packed, so every DAwardGroup has
		// the same number of entries.
		for (int i = 0; i < 16; i++)
		{
			iRet = astAwardItem[i].pack(ref destBuf, cutVer);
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

		// Reads exactly 16 entries. Shorter input fails partway through, with the earlier entries
		// already overwritten.
		for (int i = 0; i < 16; i++)
		{
			iRet = astAwardItem[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
