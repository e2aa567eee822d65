using tsf4g_tdr_csharp;

namespace Protocol
{
/// <summary>Protocol record PVPShopCfg.</summary>
public class PVPShopCfg
{
	public byte bRefreshNum;
	/// <summary>
	/// Holds 128 entries, but only the first bRefreshNum entries go on the wire.
	/// </summary>
	public uint[] RefreshCost;
	public byte bShopSpaceNum;
	public uint[] ShopSpaceCost;

	public PVPShopCfg()
	{
		RefreshCost = new uint[128];
		ShopSpaceCost = new uint[128];
	}

	public static readonly uint BASEVERSION = 1;
	public static readonly uint CURRVERSION = 714;

	public TdrError.ErrorType construct()
	{
		TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
		return iRet;
	}

	/// <summary>
	/// The size is 2 + 4 × (bRefreshNum + bShopSpaceNum) bytes. For example, 3 refresh costs and 2
	/// space costs give 22 bytes.
	/// </summary>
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

		iRet = destBuf.writeUInt8(bRefreshNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// This check runs after the count byte is written, so destBuf already holds that byte when
		// it fails.
		if (128 < bRefreshNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bRefreshNum; i++)
		{
			iRet = destBuf.writeUInt32(RefreshCost[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = destBuf.writeUInt8(bShopSpaceNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bShopSpaceNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bShopSpaceNum; i++)
		{
			iRet = destBuf.writeUInt32(ShopSpaceCost[i]);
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

		iRet = srcBuf.readUInt8(ref bRefreshNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		// Checked before the loop, so a count of up to 255 can never index past the 128-entry
		// array.
		if (128 < bRefreshNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		// Entries past the count keep whatever earlier data left in them.
		for (int i = 0; i < bRefreshNum; i++)
		{
			iRet = srcBuf.readUInt32(ref RefreshCost[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}

		iRet = srcBuf.readUInt8(ref bShopSpaceNum);
		if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
		{
			return iRet;
		}

		if (128 < bShopSpaceNum)
		{
			return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
		}
		for (int i = 0; i < bShopSpaceNum; i++)
		{
			iRet = srcBuf.readUInt32(ref ShopSpaceCost[i]);
			if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
			{
				return iRet;
			}
		}
		return iRet;
	}
}
}
