using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DCopyCfg.</summary>
public class DCopyCfg
{
	/// <summary>
	/// Fields are packed in declaration order, and unpack reads them in the same order. Reordering
	/// one side alone corrupts every later field.
	/// </summary>
	public ushort wLevelNum;
	public CopyLevelCfg[] astCopyLevelCfgs;
	public byte bAwardRatio;
	public byte bUnlockLevel;
	public ChallBuyCfg stChallBuyCfg;
	public byte[] szOpenDay;
	public byte[] szTitle;
	public ushort wChallNum;
	public ushort wGroupID;
	public ushort wNeedFuel;
	public ushort wPictureID;

	public DCopyCfg()
	{
		// The array has a fixed capacity of 64, allocated once, and wLevelNum says how many
		// entries are on the wire. unpack reuses these objects, so entries past wLevelNum keep
		// whatever they held before.
		astCopyLevelCfgs = new CopyLevelCfg[64];
		for (int i = 0; i < 64; i++)
		{
			astCopyLevelCfgs[i] = new CopyLevelCfg();
		}
		stChallBuyCfg = new ChallBuyCfg();
		szOpenDay = new byte[128];
		szTitle = new byte[128];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// construct reaches only stChallBuyCfg. It does not reset the level array or the strings.
		iRet = stChallBuyCfg.construct();
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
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

		iRet = destBuf.writeUInt16(wLevelNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count has already been written when this check runs. If the check fails, destBuf
		// holds the count but none of the entries.
		if (64 < wLevelNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wLevelNum; i++)
		{
			iRet = astCopyLevelCfgs[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bAwardRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bUnlockLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stChallBuyCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			// This is a length-prefixed string. A 4-byte placeholder is reserved, the text and a
			// zero terminator follow, and then the placeholder is overwritten with the number of
			// bytes after it.
			int countInfoOff = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			int iBegin = destBuf.getUsedSize();
			int iCount = TdrTypeUtil.cstrlen(szOpenDay);
			// At most 127 characters are allowed, so with the terminator the string fits the
			// 128-byte array on the reading side.
			if (iCount >= 128)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
			}
			iRet = destBuf.writeCString(szOpenDay, iCount);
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

		{
			int countInfoOff = destBuf.getUsedSize();
			iRet = destBuf.reserve(4);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			int iBegin = destBuf.getUsedSize();
			int iCount = TdrTypeUtil.cstrlen(szTitle);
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

		iRet = destBuf.writeUInt16(wChallNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wGroupID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wNeedFuel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wPictureID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// Any error returns at once. Fields read up to that point keep their new values, and later
	/// fields keep their old ones.
	/// </summary>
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

		iRet = srcBuf.readUInt16(ref wLevelNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Counts above 64 are rejected before the loop, which keeps every index inside the
		// 64-entry array.
		if (64 < wLevelNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wLevelNum; i++)
		{
			iRet = astCopyLevelCfgs[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bAwardRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bUnlockLevel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stChallBuyCfg.unpack(ref srcBuf, cutVer);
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
			// A length above int.MaxValue turns negative in this cast and passes this check. The
			// 128 limit below still rejects it.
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
			// The target is reallocated at 128 bytes if a caller replaced or shrank it, because
			// readCString copies szUsedSize bytes, and that can be as many as 128.
			if (szOpenDay == null || szOpenDay.Length < 128)
			{
				szOpenDay = new byte[128];
			}
			iRet = srcBuf.readCString(ref szOpenDay, (int)szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			// The terminator must be the final byte, and cstrlen must stop there. An embedded zero
			// makes the two disagree: for example, the 4 bytes "a\0b\0" give a cstrlen of 1, not
			// 3.
			if (szOpenDay[szUsedSize - 1] != (byte)0)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
			if (szUsedSize != TdrTypeUtil.cstrlen(szOpenDay) + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}

		{
			uint szUsedSize = 0;
			iRet = srcBuf.readUInt32(ref szUsedSize);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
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
			if (szUsedSize != TdrTypeUtil.cstrlen(szTitle) + 1)
			{
				return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
			}
		}

		iRet = srcBuf.readUInt16(ref wChallNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wGroupID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wNeedFuel);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wPictureID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
