using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>
/// One push message: a type byte, two length-prefixed C strings (content, then title) each held in
/// a 1024-byte buffer, then an open flag.
/// </summary>
public class XgPushContent
{
	public byte bMessageType;
	public byte[] szMessageContent;
	public byte[] szMessageTitle;
	public byte bIsOpen;
	public XgPushContent()
	{
		szMessageContent = new byte[1024];
		szMessageTitle = new byte[1024];
	}
	public static readonly uint BASEVERSION = 708;
	public static readonly uint CURRVERSION = 708;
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
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = destBuf.writeUInt8((byte)(bMessageType));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		// Remember where the 4-byte length goes. The space is reserved now and filled in once the
		// encoded string length is known.
		int iMessageContentSizeInfoPos_szMessageContent = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		int iMessageContentVarDataBegin_szMessageContent = destBuf.getUsedSize();
		int size_szMessageContent = TdrTypeUtil.cstrlen(szMessageContent);
		// The terminator needs one byte of the 1024, so the text itself may be at most 1023 bytes.
		if ( size_szMessageContent >= sizeof(byte) * 1024)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szMessageContent, size_szMessageContent);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		// The trailing zero is written explicitly and counted in the length prefix, so "hello"
		// gives a prefix of 6.
		iRet = destBuf.writeUInt8((byte)0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int iMessageContentVarDataLen_szMessageContent = destBuf.getUsedSize() -  iMessageContentVarDataBegin_szMessageContent;
		// Writes the measured length into the slot reserved before the string.
		iRet = destBuf.writeUInt32((uint)iMessageContentVarDataLen_szMessageContent,  iMessageContentSizeInfoPos_szMessageContent);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		int iMessageTitleSizeInfoPos_szMessageTitle = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		int iMessageTitleVarDataBegin_szMessageTitle = destBuf.getUsedSize();
		int size_szMessageTitle = TdrTypeUtil.cstrlen(szMessageTitle);
		if ( size_szMessageTitle >= sizeof(byte) * 1024)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szMessageTitle, size_szMessageTitle);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = destBuf.writeUInt8((byte)0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int iMessageTitleVarDataLen_szMessageTitle = destBuf.getUsedSize() -  iMessageTitleVarDataBegin_szMessageTitle;
		iRet = destBuf.writeUInt32((uint)iMessageTitleVarDataLen_szMessageTitle,  iMessageTitleSizeInfoPos_szMessageTitle);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	  	iRet = destBuf.writeUInt8((byte)(bIsOpen));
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
		
	  	iRet = srcBuf.readUInt8(ref bMessageType);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		uint dwIndexszMessageContent = 0;
		iRet = srcBuf.readUInt32(ref dwIndexszMessageContent);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The prefix is checked against the remaining input and the destination array before any
		// copy, so an oversized length fails here instead of overrunning.
		if ((int)dwIndexszMessageContent > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)dwIndexszMessageContent > szMessageContent.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		// A prefix of zero is rejected because even an empty string carries its terminator.
		if (1 > dwIndexszMessageContent)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szMessageContent, (int)dwIndexszMessageContent);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		// The last byte must be the terminator and no earlier zero may appear. cstrlen plus one
		// must equal the prefix, so a prefix of 6 needs exactly 5 non-zero bytes.
		if (szMessageContent[((int)dwIndexszMessageContent - 1)] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		else
		{
			int  iLenFor__szMessageContent = TdrTypeUtil.cstrlen(szMessageContent);
			if ((ulong)dwIndexszMessageContent != (ulong)(iLenFor__szMessageContent+1))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}

		/* read member szMessageTitle -- cstring */
		uint dwIndexszMessageTitle = 0;
		iRet = srcBuf.readUInt32(ref dwIndexszMessageTitle);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if ((int)dwIndexszMessageTitle > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)dwIndexszMessageTitle > szMessageTitle.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		if (1 > dwIndexszMessageTitle)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szMessageTitle, (int)dwIndexszMessageTitle);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (szMessageTitle[((int)dwIndexszMessageTitle - 1)] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		else
		{
			int  iLenFor__szMessageTitle = TdrTypeUtil.cstrlen(szMessageTitle);
			if ((ulong)dwIndexszMessageTitle != (ulong)(iLenFor__szMessageTitle+1))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}

	  	iRet = srcBuf.readUInt8(ref bIsOpen);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}

}

/// <summary>
/// Push settings: an id, a sign key string of up to 127 bytes plus terminator, and up to 128
/// message entries. All 128 entries are created in the constructor so unpack can fill them in
/// place.
/// </summary>
public class XgPushCfg
{
	public uint dwAccessId;
	public byte[] szSignKey;
	public uint dwCfgNum;
	public XgPushContent[] astXgPushContentArray;
	public XgPushCfg()
	{
		szSignKey = new byte[128];
		astXgPushContentArray = new XgPushContent[128];
		for( int i = 0; i < 128; ++i)
		{
			astXgPushContentArray[i] = new XgPushContent();
		}
	}
	public static readonly uint BASEVERSION = 708;
	public static readonly uint CURRVERSION = 708;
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
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = destBuf.writeUInt32(dwAccessId);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		int iSignKeySizeInfoPos_szSignKey = destBuf.getUsedSize();
		iRet = destBuf.reserve(sizeof(uint));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		int iSignKeyVarDataBegin_szSignKey = destBuf.getUsedSize();
		int size_szSignKey = TdrTypeUtil.cstrlen(szSignKey);
		// Same rule as the other strings: the 128-byte buffer leaves room for 127 bytes of text.
		if ( size_szSignKey >= sizeof(byte) * 128)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		iRet = destBuf.writeCString(szSignKey, size_szSignKey);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}		
		iRet = destBuf.writeUInt8((byte)0);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		int iSignKeyVarDataLen_szSignKey = destBuf.getUsedSize() -  iSignKeyVarDataBegin_szSignKey;
		iRet = destBuf.writeUInt32((uint)iSignKeyVarDataLen_szSignKey,  iSignKeySizeInfoPos_szSignKey);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwCfgNum);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		// A dwCfgNum above 128 is rejected because only 128 entries exist. Otherwise only the
		// first dwCfgNum entries are written.
		if (128 < dwCfgNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwCfgNum; ++i)
		{
		  	// Every nested entry is packed with the same cutVer as this message.
		  	iRet = astXgPushContentArray[i].pack(ref destBuf, cutVer);
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}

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
		
	  	iRet = srcBuf.readUInt32(ref dwAccessId);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		uint dwIndexszSignKey = 0;
		iRet = srcBuf.readUInt32(ref dwIndexszSignKey);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if ((int)dwIndexszSignKey > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		if ((int)dwIndexszSignKey > szSignKey.GetLength(0))
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
		}
		if (1 > dwIndexszSignKey)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
		}

		iRet = srcBuf.readCString(ref szSignKey, (int)dwIndexszSignKey);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (szSignKey[((int)dwIndexszSignKey - 1)] != 0)
		{
			return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
		}
		else
		{
			int  iLenFor__szSignKey = TdrTypeUtil.cstrlen(szSignKey);
			if ((ulong)dwIndexszSignKey != (ulong)(iLenFor__szSignKey+1))
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
	  	iRet = srcBuf.readUInt32(ref dwCfgNum);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		// Checked before the loop so a large count read from input cannot index past the 128
		// preallocated entries.
		if (128 < dwCfgNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwCfgNum; ++i)
		{
		  	// Entries beyond dwCfgNum keep whatever they held before, because unpack does not
		  	// clear them.
		  	iRet = astXgPushContentArray[i].unpack(ref srcBuf, cutVer);
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}

		}

		return iRet;
	}

}

}
