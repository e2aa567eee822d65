using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>
/// Head of every client/server message: 16 bytes in field order. wMsgID selects the body member
/// (CSMSGIDS); wMsgSeq is 1..65535 for a request and its answer, 0 for a notification;
/// dwClientTime is the sender's clock in ms and is echoed by the answer.
/// </summary>
public class CSMsgHead
{
	public uint dwUID;
	public uint dwSessionID;
	public ushort wMsgID;
	public ushort wMsgSeq;
	public uint dwClientTime;
	public CSMsgHead()
	{
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 1;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		dwUID = 0;
		dwSessionID = 0;
		wMsgID = 0;
		wMsgSeq = 0;
		dwClientTime = 0;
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

	  	iRet = destBuf.writeUInt32(dwUID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwSessionID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt16(wMsgID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt16(wMsgSeq);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwClientTime);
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

	  	iRet = srcBuf.readUInt32(ref dwUID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwSessionID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt16(ref wMsgID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt16(ref wMsgSeq);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwClientTime);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}

}

/// <summary>
/// One framed message: a 4-byte network-order total length (counting itself), the head, then the
/// body member that stHead.wMsgID selects. The smallest message (an empty body) is 20 bytes, above
/// Network.kMinCSMsgLength (18). The network layer reads the length from the first 4 bytes.
/// </summary>
public class CSMsg
{
	public CSMsgHead stHead;
	public CSMsgPara stMsgPara;
	public CSMsg()
	{
		stHead = new CSMsgHead();
		stMsgPara = new CSMsgPara();
	}
	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stHead.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return stMsgPara.construct((long)stHead.wMsgID);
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

		// The total length is only known at the end; its 4 bytes are reserved and filled last.
		int lenOff = destBuf.getUsedSize();
		iRet = destBuf.reserve(4);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
	  	iRet = stHead.pack(ref destBuf, cutVer);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	long iMsgIDValue = stHead.wMsgID;
		iRet = stMsgPara.pack(iMsgIDValue, ref destBuf, cutVer);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - lenOff), lenOff);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		return iRet;
	}


	/// <summary>
	/// Reads one message. A length beyond the data is TDR_ERR_SHORT_BUF_FOR_READ, and so is a body
	/// that runs past the length; bytes the length covers beyond the known body (a newer peer) are
	/// skipped, so the reader ends at the message's end.
	/// </summary>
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

		int iBegin = srcBuf.getUsedSize();
		uint dwMsgLen = 0;
		iRet = srcBuf.readUInt32(ref dwMsgLen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		if (dwMsgLen < 4 || (long)dwMsgLen - 4 > srcBuf.getLeftSize())
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
	  	iRet = stHead.unpack(ref srcBuf, cutVer);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	long iMsgIDValue = stHead.wMsgID;
		iRet = stMsgPara.unpack(iMsgIDValue, ref srcBuf, cutVer);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		int usedLen = srcBuf.getUsedSize() - iBegin;
		if (usedLen > dwMsgLen)
		{
			return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
		}
		iRet = srcBuf.skipForward((int)dwMsgLen - usedLen);

		return iRet;
	}

}

}
