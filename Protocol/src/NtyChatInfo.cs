using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>
/// Chat notification: two one-byte header fields, then a union whose layout is chosen by a selector
/// value passed to its pack and unpack.
/// </summary>
public class NtyChatInfo
{
	public byte bMsgType;
	public byte bChannel;
	public ChatInfoNtyUnion stChatInfo;
	public NtyChatInfo()
	{
		stChatInfo = new ChatInfoNtyUnion();
	}
	public static readonly uint BASEVERSION = 700;
	public static readonly uint CURRVERSION = 700;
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
		// A cutVer of zero or above CURRVERSION means "use the latest". After this clamp, the
		// BASEVERSION check rejects only versions that are actually too old.
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = destBuf.writeUInt8((byte)(bMsgType));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt8((byte)(bChannel));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	long iMsgTypeValue = bChannel;
		iRet = stChatInfo.pack(iMsgTypeValue , ref destBuf, cutVer);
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
		
	  	// Fields are read in the same order pack writes them. Reordering either side breaks the
	  	// wire format.
	  	iRet = srcBuf.readUInt8(ref bMsgType);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt8(ref bChannel);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	long iMsgTypeValue = bChannel;
		iRet = stChatInfo.unpack(iMsgTypeValue , ref srcBuf, cutVer);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}

}

}
