using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request CombineReformMaterial, client to server.
    public class CSReqCombineReformMaterialPara
    {
        public uint dwVersion;
        public uint dwReformMaterialID;
        public uint dwUseSilverCoin;
        /// <summary>
        /// Allocated in the constructor. Its own pack and unpack decide how many entries go on the
        /// wire.
        /// </summary>
        public ItemUseInfoArray stItemUseInfoArray;

        public CSReqCombineReformMaterialPara()
        {
            stItemUseInfoArray = new ItemUseInfoArray();
        }

        public static readonly uint BASEVERSION = 609;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// The scalar fields are zeroed before the array, so they are already zero even if
        /// stItemUseInfoArray.construct fails.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVersion = 0;
            dwReformMaterialID = 0;
            dwUseSilverCoin = 0;
            ret = stItemUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        /// <summary>
        /// Wire layout is three 4-byte values (12 bytes) followed by the array, in this order.
        /// Unpack must read the same layout.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwReformMaterialID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwUseSilverCoin);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The array goes last and gets the clamped cutVer, so it works against the same
                // version as the enclosing message.
                ret = stItemUseInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwReformMaterialID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwUseSilverCoin);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stItemUseInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
