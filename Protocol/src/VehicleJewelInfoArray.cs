using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record VehicleJewelInfoArray.</summary>
public class VehicleJewelInfoArray
{
	public ushort wVehicleJewelNum;
	public VehicleJewelInfo[] astVehicleJewelInfo;

	/// <summary>
	/// All 64 slots are prebuilt, and each VehicleJewelInfo builds 32 entries of its own: 64 × 32 =
	/// 2048 JewelVisibleInfo objects per array.
	/// </summary>
	public VehicleJewelInfoArray()
	{
		astVehicleJewelInfo = new VehicleJewelInfo[64];
		for (int i = 0; i < 64; i++)
		{
			astVehicleJewelInfo[i] = new VehicleJewelInfo();
		}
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

		// The count is a uint16, so it can carry up to 65535, but only 64 are accepted.
		iRet = destBuf.writeUInt16(wVehicleJewelNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// 64 is the array length. The check comes before the loop so that no index runs past it.
		if (64 < wVehicleJewelNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wVehicleJewelNum; i++)
		{
			// Each element is packed with the already-clamped cutVer.
			iRet = astVehicleJewelInfo[i].pack(ref destBuf, cutVer);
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

		iRet = srcBuf.readUInt16(ref wVehicleJewelNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (64 < wVehicleJewelNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < wVehicleJewelNum; i++)
		{
			// Elements past wVehicleJewelNum are not touched and keep the contents of any earlier
			// unpack.
			iRet = astVehicleJewelInfo[i].unpack(ref srcBuf, cutVer);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
