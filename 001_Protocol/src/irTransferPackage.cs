using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record irTransferPackage.</summary>
public class irTransferPackage
{
	public byte bPlayersNum;
	public uint[] LastReceivedTimeArray;
	public uint dwTimeStamp;
	public int iPosX;
	public int iPosY;
	public int iPosZ;
	public int iVecX;
	public int iVecZ;
	public ushort wRacerState;

	public irTransferPackage()
	{
		LastReceivedTimeArray = new uint[64];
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

		iRet = destBuf.writeUInt8(bPlayersNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < bPlayersNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPlayersNum; i++)
		{
			iRet = destBuf.writeUInt32(LastReceivedTimeArray[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwTimeStamp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iPosX));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iPosY));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iPosZ));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iVecX));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iVecZ));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wRacerState);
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

		iRet = srcBuf.readUInt8(ref bPlayersNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < bPlayersNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bPlayersNum; i++)
		{
			iRet = srcBuf.readUInt32(ref LastReceivedTimeArray[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwTimeStamp);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			uint tmpiPosX = 0;
			iRet = srcBuf.readUInt32(ref tmpiPosX);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iPosX = (int)tmpiPosX;
		}

		{
			uint tmpiPosY = 0;
			iRet = srcBuf.readUInt32(ref tmpiPosY);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iPosY = (int)tmpiPosY;
		}

		{
			uint tmpiPosZ = 0;
			iRet = srcBuf.readUInt32(ref tmpiPosZ);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iPosZ = (int)tmpiPosZ;
		}

		{
			uint tmpiVecX = 0;
			iRet = srcBuf.readUInt32(ref tmpiVecX);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iVecX = (int)tmpiVecX;
		}

		{
			uint tmpiVecZ = 0;
			iRet = srcBuf.readUInt32(ref tmpiVecZ);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iVecZ = (int)tmpiVecZ;
		}

		iRet = srcBuf.readUInt16(ref wRacerState);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
