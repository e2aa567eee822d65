using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record FirePlaceCostOutEntry.</summary>
public class FirePlaceCostOutEntry
{
	/// <summary>
	/// Number of used slots in astFragOutEntryArray, from 0 to 32. Slots past it are neither packed
	/// nor read.
	/// </summary>
	public byte bFragOutEntryNum;
	public FireFragOutEntry[] astFragOutEntryArray;
	public byte bPlaceID;
	public uint dwPointCost;

	public FirePlaceCostOutEntry()
	{
		// All 32 slots are created up front, so unpack fills them in place.
		astFragOutEntryArray = new FireFragOutEntry[32];
		for (int i = 0; i < 32; i++)
		{
			astFragOutEntryArray[i] = new FireFragOutEntry();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Leaves the count and the slots untouched.
	/// </summary>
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

		// Layout is the count byte, then count entries of 4 bytes each, then the place byte, then
		// a 4-byte cost. With 3 entries that is 1 + 12 + 1 + 4 = 18 bytes.
		iRet = destBuf.writeUInt8(bFragOutEntryNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is already written when this check runs. A count over 32 returns before
		// any entry is written.
		if (32 < bFragOutEntryNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bFragOutEntryNum; i++)
		{
			iRet = astFragOutEntryArray[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bPlaceID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwPointCost);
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

		iRet = srcBuf.readUInt8(ref bFragOutEntryNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// An out-of-range count stays in bFragOutEntryNum after this error returns, and no entry
		// is read.
		if (32 < bFragOutEntryNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bFragOutEntryNum; i++)
		{
			iRet = astFragOutEntryArray[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bPlaceID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwPointCost);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
