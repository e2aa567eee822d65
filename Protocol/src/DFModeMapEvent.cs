using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DFModeMapEvent.</summary>
public class DFModeMapEvent
{
	/// <summary>
	/// dwMapBlockNum counts the valid entries in astMapBlockEvent, which can hold at most 64.
	/// </summary>
	public uint dwMapBlockNum;
	public MapBlockEvent[] astMapBlockEvent;
	public uint dwBeginLoopDistance;

	public DFModeMapEvent()
	{
		astMapBlockEvent = new MapBlockEvent[64];
		for (int i = 0; i < 64; i++)
		{
			astMapBlockEvent[i] = new MapBlockEvent();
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

		iRet = destBuf.writeUInt32(dwMapBlockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count is already in destBuf when this check fails, so on error the buffer holds a
		// partial record.
		if (64 < dwMapBlockNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwMapBlockNum; i++)
		{
			iRet = astMapBlockEvent[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// dwBeginLoopDistance comes after the last block entry, so its offset depends on
		// dwMapBlockNum.
		iRet = destBuf.writeUInt32(dwBeginLoopDistance);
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

		iRet = srcBuf.readUInt32(ref dwMapBlockNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwMapBlockNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Entries past dwMapBlockNum are not read and keep their previous contents.
		for (int i = 0; i < dwMapBlockNum; i++)
		{
			iRet = astMapBlockEvent[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwBeginLoopDistance);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
