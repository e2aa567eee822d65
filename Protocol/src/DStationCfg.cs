using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DStationCfg.</summary>
public class DStationCfg
{
	/// <summary>
	/// Two counted arrays follow one another: chapters (up to 32) and then stations (up to 64),
	/// each preceded by its count.
	/// </summary>
	public byte bChapterNum;
	public DChapterCfg[] astChapterCfg;
	public ushort wStationNum;
	public SingleDStationCfg[] astStationCfgs;
	public byte bSweepCount;
	public ChallBuyCfg stChallBuyCfg;
	public ushort wEffEnableSID;
	public ushort wUnlockLimit;

	public DStationCfg()
	{
		// Each chapter config holds its own 128-byte title buffer. All 32 are allocated here even
		// when fewer are sent.
		astChapterCfg = new DChapterCfg[32];
		for (int i = 0; i < 32; i++)
		{
			astChapterCfg[i] = new DChapterCfg();
		}
		astStationCfgs = new SingleDStationCfg[64];
		for (int i = 0; i < 64; i++)
		{
			astStationCfgs[i] = new SingleDStationCfg();
		}
		stChallBuyCfg = new ChallBuyCfg();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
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

		iRet = destBuf.writeUInt8(bChapterNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// For counts above 32, the count byte is already in destBuf when the error returns.
		if (32 < bChapterNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bChapterNum; i++)
		{
			iRet = astChapterCfg[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// The station count is written only after all the chapters, so its offset varies with the
		// chapter title lengths.
		iRet = destBuf.writeUInt16(wStationNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < wStationNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wStationNum; i++)
		{
			iRet = astStationCfgs[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bSweepCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// stChallBuyCfg is packed with the cutVer already normalised above.
		iRet = stChallBuyCfg.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wEffEnableSID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt16(wUnlockLimit);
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

		iRet = srcBuf.readUInt8(ref bChapterNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bChapterNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bChapterNum; i++)
		{
			// Each chapter checks its own title, and the first malformed one aborts the whole
			// unpack.
			iRet = astChapterCfg[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt16(ref wStationNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < wStationNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Stations past wStationNum are not read and keep stale values.
		for (int i = 0; i < wStationNum; i++)
		{
			iRet = astStationCfgs[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bSweepCount);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stChallBuyCfg.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wEffEnableSID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt16(ref wUnlockLimit);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
