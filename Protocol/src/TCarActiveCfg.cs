using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record TCarActiveCfg, nested in protocol messages.
    public class TCarActiveCfg
    {
        /// <summary>
        /// Wire layout is bCondNum, that many condition entries, dwConsumeTrophy, then dwTCarID.
        /// </summary>
        public byte bCondNum;
        public TCarActiveCondCfg[] astTCarActiveCondCfg;
        public uint dwConsumeTrophy;
        public uint dwTCarID;

        public TCarActiveCfg()
        {
            // 32 condition slots are allocated up front, and bCondNum may not exceed 32.
            astTCarActiveCondCfg = new TCarActiveCondCfg[32];
            for (int i = 0; i < 32; i++) astTCarActiveCondCfg[i] = new TCarActiveCondCfg();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bCondNum = 0;
            // All 32 slots are reset, not only the ones in use.
            for (int i = 0; i < 32; i++)
            {
                ret = astTCarActiveCondCfg[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwConsumeTrophy = 0;
            dwTCarID = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bCondNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count byte is already written when this check fails. With 3 conditions,
                // three entries follow the count byte, then the two uint32 fields.
                if (32 < bCondNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bCondNum; i++)
                {
                    ret = astTCarActiveCondCfg[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTCarID);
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
                ret = srcBuf.readUInt8(ref bCondNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This stops before indexing past 32. Entries past bCondNum keep their earlier
                // contents.
                if (32 < bCondNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bCondNum; i++)
                {
                    ret = astTCarActiveCondCfg[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTCarID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
