using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>
/// Fixed 5-byte record: an attribute type byte and a 32-bit value.
/// </summary>
public class SkillAttr
{
	public byte bAttrType;
	public uint dwAttrValue;
	public SkillAttr()
	{
	}
	public static readonly uint BASEVERSION = 285;
	public static readonly uint CURRVERSION = 285;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	
	public TdrError.ErrorType 	pack(
		ref TdrWriteBuf destBuf,  
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = destBuf.writeUInt8((byte)(bAttrType));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwAttrValue);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}


	public TdrError.ErrorType	unpack(
		ref TdrReadBuf srcBuf, 
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = srcBuf.readUInt8(ref bAttrType);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwAttrValue);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}

		return iRet;
	}

}

/// <summary>
/// PVP skill: an id, an attribute count, that many SkillAttr entries (at most 8, all preallocated),
/// then a level byte that is present only from version 328.
/// </summary>
public class PVPSkill
{
	public byte bPVPSkillID;
	public byte bAttrNum;
	public SkillAttr[] astSkillAttr;
	public byte bPVPSkillLv;
	public PVPSkill()
	{
		astSkillAttr = new SkillAttr[8];
		for( int i = 0; i < 8; ++i)
		{
			astSkillAttr[i] = new SkillAttr();
		}
	}
	public static readonly uint BASEVERSION = 285;
	public static readonly uint CURRVERSION = 328;
	public static readonly uint VERSION_bPVPSkillLv = 328;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	
	public TdrError.ErrorType 	pack(
		ref TdrWriteBuf destBuf,  
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = destBuf.writeUInt8((byte)(bPVPSkillID));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt8((byte)(bAttrNum));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		// A count above 8 fails. Only the first bAttrNum of the 8 slots go on the wire, so a count
		// of 3 writes 3×5 = 15 bytes of attributes.
		if (8 < bAttrNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bAttrNum; ++i)
		{
		  	iRet = astSkillAttr[i].pack(ref destBuf, cutVer);
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}

		}
		// The level byte is appended only when cutVer is 328 or more. With cutVer 300 it is left
		// out, so the receiver must unpack with the same cutVer to stay aligned.
		if (VERSION_bPVPSkillLv <= cutVer)
		{
		  	iRet = destBuf.writeUInt8((byte)(bPVPSkillLv));
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}
		}

		return iRet;
	}


	public TdrError.ErrorType	unpack(
		ref TdrReadBuf srcBuf, 
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = srcBuf.readUInt8(ref bPVPSkillID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt8(ref bAttrNum);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		// Checked before the loop so a count read from input cannot index past the eight slots.
		if (8 < bAttrNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bAttrNum; ++i)
		{
		  	iRet = astSkillAttr[i].unpack(ref srcBuf, cutVer);
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}

		}
		if (VERSION_bPVPSkillLv <= cutVer)
		{
		  	iRet = srcBuf.readUInt8(ref bPVPSkillLv);
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}
		}
		else
		{
			// Older versions carry no level, so it is reset to 0 rather than keeping a value from
			// an earlier unpack.
			bPVPSkillLv = 0;

		}

		return iRet;
	}

}

/// <summary>
/// Vehicle tuning: a curve id byte and seven 32-bit values, plus dwAntiSlowdown from version 295
/// on. That gives 29 bytes at version 289 and 33 bytes at 295.
/// </summary>
public class PVPMulGameVehicleParam
{
	public byte bAccelerationCurveID;
	public uint dwMaxSpeed;
	public uint dwDamping;
	public uint dwAccelCoef;
	public uint dwMaxCrossSpeed;
	public uint dwMaxCrossModelAngle;
	public uint dwCrossModelAngleLerp;
	public uint dwMaxSpeedFactorLimit;
	public uint dwAntiSlowdown;
	public PVPMulGameVehicleParam()
	{
	}
	public static readonly uint BASEVERSION = 289;
	public static readonly uint CURRVERSION = 295;
	public static readonly uint VERSION_dwAntiSlowdown = 295;
	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}
	
	public TdrError.ErrorType 	pack(
		ref TdrWriteBuf destBuf,  
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = destBuf.writeUInt8((byte)(bAccelerationCurveID));
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwMaxSpeed);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwDamping);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwAccelCoef);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwMaxCrossSpeed);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwMaxCrossModelAngle);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwCrossModelAngleLerp);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = destBuf.writeUInt32(dwMaxSpeedFactorLimit);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		// Versions 289 to 294 leave this field out, so pack and unpack must use the same cutVer.
		if (VERSION_dwAntiSlowdown <= cutVer)
		{
		  	iRet = destBuf.writeUInt32(dwAntiSlowdown);
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}
		}

		return iRet;
	}


	public TdrError.ErrorType	unpack(
		ref TdrReadBuf srcBuf, 
		uint cutVer
		)
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		if(0 == cutVer || CURRVERSION < cutVer)
		{
			cutVer = CURRVERSION;
		}
		if (BASEVERSION > cutVer)
		{
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
		
	  	iRet = srcBuf.readUInt8(ref bAccelerationCurveID);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwMaxSpeed);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwDamping);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwAccelCoef);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwMaxCrossSpeed);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwMaxCrossModelAngle);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwCrossModelAngleLerp);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
	  	iRet = srcBuf.readUInt32(ref dwMaxSpeedFactorLimit);
	  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
	  	{
		  	return iRet;
		}
		if (VERSION_dwAntiSlowdown <= cutVer)
		{
		  	iRet = srcBuf.readUInt32(ref dwAntiSlowdown);
		  	if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		  	{
			  	return iRet;
			}
		}
		else
		{
			// Zeroed when the field is absent, so messages in older versions do not keep a stale
			// value.
			dwAntiSlowdown = 0;

		}

		return iRet;
	}

}

}
