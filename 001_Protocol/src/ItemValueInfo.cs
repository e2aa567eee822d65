using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record ItemValueInfo.</summary>
public class ItemValueInfo
{
	public byte bItemType;
	public uint dwItemID;
	public int iExtraPara1;
	public int iExtraPara2;
	public int iItemValue;

	public ItemValueInfo()
	{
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

		iRet = destBuf.writeUInt8(bItemType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iExtraPara1));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iExtraPara2));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iItemValue));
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

		iRet = srcBuf.readUInt8(ref bItemType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			uint tmpiExtraPara1 = 0;
			iRet = srcBuf.readUInt32(ref tmpiExtraPara1);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iExtraPara1 = (int)tmpiExtraPara1;
		}

		{
			uint tmpiExtraPara2 = 0;
			iRet = srcBuf.readUInt32(ref tmpiExtraPara2);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iExtraPara2 = (int)tmpiExtraPara2;
		}

		{
			uint tmpiItemValue = 0;
			iRet = srcBuf.readUInt32(ref tmpiItemValue);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iItemValue = (int)tmpiItemValue;
		}
		return iRet;
	}
}
}
