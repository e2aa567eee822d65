using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record RelayBaseCondCfg, nested in protocol messages.
    public class RelayBaseCondCfg
    {
        /// <summary>
        /// A fixed 8-byte record: four single bytes, then one 32-bit value, in this field order for
        /// both pack and unpack.
        /// </summary>
        public byte bCarMaxNum;
        public byte bMasterCarPara;
        public byte bCarMinNum;
        public byte bCarLowRate;
        public uint dwCarLowCombatValue;

        public RelayBaseCondCfg()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // construct sets every field to 0, the same as a newly built instance.
            bCarMaxNum = 0;
            bMasterCarPara = 0;
            bCarMinNum = 0;
            bCarLowRate = 0;
            dwCarLowCombatValue = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // 0 or a version above CURRVERSION selects CURRVERSION. Every field is written
            // whatever the version.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Each write returns at the first error, so a failure leaves destBuf holding only
                // the earlier fields.
                ret = destBuf.writeUInt8(bCarMaxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bMasterCarPara);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCarMinNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCarLowRate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCarLowCombatValue);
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
                // Reads must follow the pack order exactly. Reordering either side shifts every
                // later field.
                ret = srcBuf.readUInt8(ref bCarMaxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bMasterCarPara);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCarMinNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCarLowRate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCarLowCombatValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
