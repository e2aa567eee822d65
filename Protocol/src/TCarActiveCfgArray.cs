using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record TCarActiveCfgArray, nested in protocol messages.
    public class TCarActiveCfgArray
    {
        /// <summary>
        /// Wire layout is dwVersion as uint32 first, then bNum and that many TCarActiveCfg records.
        /// </summary>
        public uint dwVersion;
        public byte bNum;
        public TCarActiveCfg[] astTCarActiveCfg;

        public TCarActiveCfgArray()
        {
            // Each of the ten records holds its own 32 condition slots, so constructing one array
            // allocates 10 × 32 = 320 condition objects.
            astTCarActiveCfg = new TCarActiveCfg[10];
            for (int i = 0; i < 10; i++) astTCarActiveCfg[i] = new TCarActiveCfg();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVersion = 0;
            bNum = 0;
            // This resets all ten records, which in turn reset their condition slots.
            for (int i = 0; i < 10; i++)
            {
                ret = astTCarActiveCfg[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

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
                ret = destBuf.writeUInt8(bNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // At most 10 records are allowed. The count byte is already written when this
                // fails.
                if (10 < bNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bNum; i++)
                {
                    ret = astTCarActiveCfg[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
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
                ret = srcBuf.readUInt8(ref bNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Counts over 10 are rejected before any record is read. The same cutVer is handed
                // to each record.
                if (10 < bNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bNum; i++)
                {
                    ret = astTCarActiveCfg[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
