using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record BossMechaInfo.</summary>
public class BossMechaInfo
{
	public uint dwDropItemID;
	public uint dwDropItemNumber;
	public uint dwDropItemProbability;
	public uint dwHitDamage;
	public uint dwMechaHP;
	public uint dwMechaID;
	public int iAcceleration;
	public int iMaxDelayTime;
	public int iScore;
	public int iShootStateTime;
	public int iShootTime;
	public int iSpeed;
	public int iWeapon;

	public BossMechaInfo()
	{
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

		iRet = destBuf.writeUInt32(dwDropItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDropItemNumber);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwDropItemProbability);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwHitDamage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMechaHP);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(dwMechaID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iAcceleration));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iMaxDelayTime));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iScore));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iShootStateTime));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iShootTime));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iSpeed));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iWeapon));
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

		iRet = srcBuf.readUInt32(ref dwDropItemID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDropItemNumber);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwDropItemProbability);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwHitDamage);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMechaHP);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = srcBuf.readUInt32(ref dwMechaID);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			uint tmpiAcceleration = 0;
			iRet = srcBuf.readUInt32(ref tmpiAcceleration);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iAcceleration = (int)tmpiAcceleration;
		}

		{
			uint tmpiMaxDelayTime = 0;
			iRet = srcBuf.readUInt32(ref tmpiMaxDelayTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iMaxDelayTime = (int)tmpiMaxDelayTime;
		}

		{
			uint tmpiScore = 0;
			iRet = srcBuf.readUInt32(ref tmpiScore);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iScore = (int)tmpiScore;
		}

		{
			uint tmpiShootStateTime = 0;
			iRet = srcBuf.readUInt32(ref tmpiShootStateTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iShootStateTime = (int)tmpiShootStateTime;
		}

		{
			uint tmpiShootTime = 0;
			iRet = srcBuf.readUInt32(ref tmpiShootTime);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iShootTime = (int)tmpiShootTime;
		}

		{
			uint tmpiSpeed = 0;
			iRet = srcBuf.readUInt32(ref tmpiSpeed);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iSpeed = (int)tmpiSpeed;
		}

		{
			uint tmpiWeapon = 0;
			iRet = srcBuf.readUInt32(ref tmpiWeapon);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iWeapon = (int)tmpiWeapon;
		}
		return iRet;
	}
}
}
