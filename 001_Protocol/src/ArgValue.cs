using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record ArgValue.</summary>
public class ArgValue
{
	public uint dwUintValue;
	public float fFloatValue;
	public int iIntValue;
	public ArgStringValue stStringValue;

	public ArgValue()
	{
		stStringValue = new ArgStringValue();
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		iRet = stStringValue.construct();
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

		iRet = destBuf.writeUInt32(dwUintValue);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32(BitConverter.SingleToUInt32Bits(fFloatValue));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = destBuf.writeUInt32((uint)(iIntValue));
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		iRet = stStringValue.pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt32(ref dwUintValue);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		{
			uint tmpfFloatValue = 0;
			iRet = srcBuf.readUInt32(ref tmpfFloatValue);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			fFloatValue = BitConverter.UInt32BitsToSingle(tmpfFloatValue);
		}

		{
			uint tmpiIntValue = 0;
			iRet = srcBuf.readUInt32(ref tmpiIntValue);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
			iIntValue = (int)tmpiIntValue;
		}

		iRet = stStringValue.unpack(ref srcBuf, cutVer);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}
		return iRet;
	}
}
}
