using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>
/// Fixed 13-byte record: a one-byte id, then three unsigned 32-bit parameters. There are no
/// optional fields, since BASEVERSION equals CURRVERSION.
/// </summary>
public class PropParam
{
	public byte bPropID;
	public uint dwPara1;
	public uint dwPara2;
	public uint dwPara3;
	public PropParam()
	{
	}
	public static readonly uint BASEVERSION = 278;
	public static readonly uint CURRVERSION = 278;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	
	public TdrError.ErrorType 	pack(
		ref TdrWriteBuf destBuf,  
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Any cutVer of 278 or more, or zero, packs the same layout. Only values 1 to 277 are
		// refused.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = destBuf.writeUInt8((byte)(bPropID));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwPara1);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwPara2);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwPara3);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}


	public TdrError.ErrorType	unpack(
		ref TdrReadBuf srcBuf, 
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = srcBuf.readUInt8(ref bPropID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwPara1);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwPara2);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwPara3);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}

}

}
