using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record AwardStageInfo.</summary>
public class AwardStageInfo
{
	/// <summary>
	/// Wire layout is the count byte, then that many Int32 conditions, then three UInt16 fields.
	/// That is 7 + 4 × count bytes: 3 conditions take 19 bytes and 128 take 519.
	/// </summary>
	public byte bEnterAwardStageCondNum;
	public int[] EnterAwardStageCondArray;
	public ushort wAwardStageConTime;
	public ushort wBigCoinScore;
	public ushort wSmallCoinScore;

	public AwardStageInfo()
	{
		// The capacity of 128 matches the count limit checked in pack and unpack. Unpack fills
		// this array in place and does not allocate.
		EnterAwardStageCondArray = new int[128];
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

		iRet = destBuf.writeUInt8(bEnterAwardStageCondNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is already in destBuf when this error returns, so a failed pack leaves a
		// partial record. Entries past the count are never written.
		if (128 < bEnterAwardStageCondNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bEnterAwardStageCondNum; i++)
		{
			iRet = destBuf.writeInt32(EnterAwardStageCondArray[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt16(wAwardStageConTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wBigCoinScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wSmallCoinScore);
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

		iRet = srcBuf.readUInt8(ref bEnterAwardStageCondNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count is checked before the loop, so a received count above 128 cannot index past
		// the array. Entries past the count keep their previous values.
		if (128 < bEnterAwardStageCondNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bEnterAwardStageCondNum; i++)
		{
			iRet = srcBuf.readInt32(ref EnterAwardStageCondArray[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt16(ref wAwardStageConTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wBigCoinScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wSmallCoinScore);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
