using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record LotteryInfo.</summary>
public class LotteryInfo
{
	/// <summary>
	/// Fields go on the wire in the order pack writes them, which is declaration order. Unpack
	/// reads the same order, so a change to one must be made to the other.
	/// </summary>
	public byte bDisplayAwardNum;
	public AwardInfo[] astDisplayAwardInfo;
	public byte bDrawInfoNum;
	public LotteryDrawInfo[] astDrawInfo;
	public byte bHasExtraLotteryCfg;
	public byte bIsOpen;
	public byte bRedDiamondLotteryIsOpen;
	public byte bSilverFreeNum;
	public byte bSilverLotteryIsOpen;
	public byte bType;
	public uint dwDiscount;
	public ExtraJewelLotteryCfg stExtraJewelLotteryCfg;
	public LotteryDrawInfo stLotteryDrawInfo;
	public byte[] szTitle;

	public LotteryInfo()
	{
		// Both arrays are filled to all 32 slots up front so unpack can decode into existing
		// entries. Slots past the count byte keep whatever they held before.
		astDisplayAwardInfo = new AwardInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astDisplayAwardInfo[i] = new AwardInfo();
		}
		astDrawInfo = new LotteryDrawInfo[32];
		for (int i = 0; i < 32; i++)
		{
			astDrawInfo[i] = new LotteryDrawInfo();
		}
		stExtraJewelLotteryCfg = new ExtraJewelLotteryCfg();
		stLotteryDrawInfo = new LotteryDrawInfo();
		// 128 bytes holds at most 127 characters plus the terminating zero byte that pack and
		// unpack both require.
		szTitle = new byte[128];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	/// <summary>
	/// Calls construct on the two nested records only and stops at the first error. Scalars, arrays
	/// and szTitle are left untouched.
	/// </summary>
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stExtraJewelLotteryCfg.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		iRet = stLotteryDrawInfo.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// A cutVer of 0, or one newer than CURRVERSION, means pack at CURRVERSION. The clamped
		// value is passed down to every nested record.
		if (0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}

		iRet = destBuf.writeUInt8(bDisplayAwardNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is already in destBuf when this check fails, so on error the buffer holds
		// a partial record.
		if (32 < bDisplayAwardNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bDisplayAwardNum; i++)
		{
			iRet = astDisplayAwardInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bDrawInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bDrawInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bDrawInfoNum; i++)
		{
			iRet = astDrawInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bHasExtraLotteryCfg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bIsOpen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bRedDiamondLotteryIsOpen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bSilverFreeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bSilverLotteryIsOpen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDiscount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stExtraJewelLotteryCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stLotteryDrawInfo.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			// The title goes out as a 4-byte length, the characters and a zero byte. The length
			// slot is reserved first and filled once the size is known: "abc" writes length 4,
			// eight bytes in all.
			int countInfoOff = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			int iBegin = destBuf.getUsedSize();
			int iCount = TdrTypeUtil.cstrlen(szTitle);
			// 127 characters is the most that leaves room for the terminator within the 128-byte
			// field unpack accepts.
			if (iCount >= 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szTitle, iCount);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt8((byte)0);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iRet = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - iBegin), countInfoOff);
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

		iRet = srcBuf.readUInt8(ref bDisplayAwardNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// This is checked before any entry is read, so a count over 32 never indexes past the
		// arrays.
		if (32 < bDisplayAwardNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bDisplayAwardNum; i++)
		{
			iRet = astDisplayAwardInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bDrawInfoNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bDrawInfoNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bDrawInfoNum; i++)
		{
			iRet = astDrawInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bHasExtraLotteryCfg);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bIsOpen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bRedDiamondLotteryIsOpen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bSilverFreeNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bSilverLotteryIsOpen);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bType);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDiscount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stExtraJewelLotteryCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stLotteryDrawInfo.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			uint szUsedSize = 0;
			iRet = srcBuf.readUInt32(ref szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The remaining-size check comes first, then the 1..128 range. A length that would
			// read past the buffer therefore reports a short buffer.
			if ((int)szUsedSize > srcBuf.getLeftSize())
			{
				return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			}
			if (szUsedSize > 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			if (szUsedSize < 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
			}
			// The array is replaced only when it is missing or too short to hold the largest
			// accepted string.
			if (szTitle == null || szTitle.Length < 128)
			{
				szTitle = new byte[128];
			}
			iRet = srcBuf.readCString(ref szTitle, (int)szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			if (szTitle[szUsedSize - 1] != (byte)0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			// Rejects a zero byte inside the string, since the first zero must be the last byte
			// counted. "ab\0c\0" with length 5 fails here.
			if (szUsedSize != TdrTypeUtil.cstrlen(szTitle) + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}
		return iRet;
	}
}
}
