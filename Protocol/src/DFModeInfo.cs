using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record DFModeInfo.</summary>
public class DFModeInfo
{
	/// <summary>
	/// Each array is preceded by its count on the wire. Counts are capped at the allocated sizes:
	/// 64 for bosses, boss mechas and drop items, and 32 for weapons.
	/// </summary>
	public uint dwBossNum;
	public STBossInfo[] astBossInfo;
	public uint dwBossMechaNum;
	public BossMechaInfo[] astBossMechaInfo;
	public uint dwDropItemNum;
	public DropItemInfo[] astDropItemInfo;
	public byte bWeaponNum;
	public WeaponParam[] astWeaponParam;
	public byte bMaxHPRecoveryGenNum;
	public byte bMaxMissileGenNum;
	public uint dwDefeatBossHPRecoveryRatio;
	public uint dwHPRecoveryRatio;
	public uint dwNuclearBoomCDFlushTime;
	public uint dwOneMissileDamage;
	public DFModeMapEvent stDFModeMapEvent;

	public DFModeInfo()
	{
		// Every element is allocated once here and reused by unpack. Entries beyond the current
		// count keep stale values.
		astBossInfo = new STBossInfo[64];
		for (int i = 0; i < 64; i++)
		{
			astBossInfo[i] = new STBossInfo();
		}
		astBossMechaInfo = new BossMechaInfo[64];
		for (int i = 0; i < 64; i++)
		{
			astBossMechaInfo[i] = new BossMechaInfo();
		}
		astDropItemInfo = new DropItemInfo[64];
		for (int i = 0; i < 64; i++)
		{
			astDropItemInfo[i] = new DropItemInfo();
		}
		astWeaponParam = new WeaponParam[32];
		for (int i = 0; i < 32; i++)
		{
			astWeaponParam[i] = new WeaponParam();
		}
		stDFModeMapEvent = new DFModeMapEvent();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		// Only stDFModeMapEvent has setup to run here. The arrays and scalar fields are not reset.
		iRet = stDFModeMapEvent.construct();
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

		iRet = destBuf.writeUInt32(dwBossNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// dwBossNum has already been written when this check runs. If it fails, the count is in
		// destBuf but no entries follow it.
		if (64 < dwBossNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// i is an int compared with a uint count, and both widen to long. The cap above keeps i
		// inside the array.
		for (int i = 0; i < dwBossNum; i++)
		{
			iRet = astBossInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwBossMechaNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwBossMechaNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwBossMechaNum; i++)
		{
			iRet = astBossMechaInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt32(dwDropItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwDropItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwDropItemNum; i++)
		{
			iRet = astDropItemInfo[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bWeaponNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// bWeaponNum is a byte, so values up to 255 can occur, but astWeaponParam has only 32
		// slots.
		if (32 < bWeaponNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bWeaponNum; i++)
		{
			iRet = astWeaponParam[i].pack(ref destBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bMaxHPRecoveryGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt8(bMaxMissileGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDefeatBossHPRecoveryRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwHPRecoveryRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwNuclearBoomCDFlushTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwOneMissileDamage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The nested map event comes last and carries its own count and array.
		iRet = stDFModeMapEvent.pack(ref destBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}

	/// <summary>
	/// This method reads in exactly the order pack writes. A failure midway leaves earlier fields
	/// updated and later ones unchanged.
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

		iRet = srcBuf.readUInt32(ref dwBossNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// The count is checked before any element is read, so a bad count cannot index past
		// astBossInfo.
		if (64 < dwBossNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwBossNum; i++)
		{
			iRet = astBossInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwBossMechaNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwBossMechaNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwBossMechaNum; i++)
		{
			iRet = astBossMechaInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt32(ref dwDropItemNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < dwDropItemNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < dwDropItemNum; i++)
		{
			iRet = astDropItemInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bWeaponNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (32 < bWeaponNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bWeaponNum; i++)
		{
			iRet = astWeaponParam[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bMaxHPRecoveryGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt8(ref bMaxMissileGenNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDefeatBossHPRecoveryRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwHPRecoveryRatio);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwNuclearBoomCDFlushTime);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwOneMissileDamage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stDFModeMapEvent.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
