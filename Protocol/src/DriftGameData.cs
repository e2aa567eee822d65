using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DriftGameData.</summary>
public class DriftGameData
{
	/// <summary>
	/// Two counted arrays of car params, each with capacity 32, followed by the round count, NPC
	/// formation ID and racing track ID.
	/// </summary>
	public byte bMyCarNum;
	public DriftCarParam[] astMyCarParam;
	public byte bRivalCarNum;
	public DriftCarParam[] astRivalCarParam;
	public byte bRoundNum;
	public uint dwNPCFormationID;
	public uint dwRacingTrackID;

	public DriftGameData()
	{
		// Each DriftCarParam allocates its own 32 skill results, so constructing this record
		// builds 64 params and 2048 skill results.
		astMyCarParam = new DriftCarParam[32];
		for (int i = 0; i < 32; i++)
		{
			astMyCarParam[i] = new DriftCarParam();
		}
		astRivalCarParam = new DriftCarParam[32];
		for (int i = 0; i < 32; i++)
		{
			astRivalCarParam[i] = new DriftCarParam();
		}
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		// construct resets nothing here; counts, IDs and array entries keep their values.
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

		iRet = destBuf.writeUInt8(bMyCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count byte is written before this limit check, so a failed pack leaves it in
		// destBuf.
		if (32 < bMyCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bMyCarNum; i++)
		{
			// cutVer passes through to each DriftCarParam, which applies the same clamping.
			iRet = astMyCarParam[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bRivalCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRivalCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRivalCarNum; i++)
		{
			iRet = astRivalCarParam[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		// bRoundNum follows both arrays, so its offset depends on both counts.
		iRet = destBuf.writeUInt8(bRoundNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwNPCFormationID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwRacingTrackID);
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

		iRet = srcBuf.readUInt8(ref bMyCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bMyCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Only the first bMyCarNum slots are refreshed; later slots keep earlier contents.
		for (int i = 0; i < bMyCarNum; i++)
		{
			iRet = astMyCarParam[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bRivalCarNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bRivalCarNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRivalCarNum; i++)
		{
			iRet = astRivalCarParam[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bRoundNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwNPCFormationID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwRacingTrackID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
