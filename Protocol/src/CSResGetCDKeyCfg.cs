using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetCDKeyCfg, server to client.
    public class CSResGetCDKeyCfg
    {
        public PromptInfo stResultInfo;
        public byte bIsOpen;
        public byte bSpecialKeyNum;
        public SpecialKey[] astSpecialKey;

        public CSResGetCDKeyCfg()
        {
            stResultInfo = new PromptInfo();
            // Fixed capacity of 32. bSpecialKeyNum selects how many leading entries are used.
            astSpecialKey = new SpecialKey[32];
            for (int i = 0; i < 32; i++) astSpecialKey[i] = new SpecialKey();
        }

        /// <summary>
        /// Version floor is 702, so an explicit cutVer from 1 to 701 is rejected. A cutVer of 0
        /// still works because it becomes 714.
        /// </summary>
        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Resets the flag, the count and all 32 entries. It stops at the first entry whose
            // construct fails.
            bIsOpen = 0;
            bSpecialKeyNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astSpecialKey[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Order: result info, flag byte, count byte, then bSpecialKeyNum entries. With no keys the
        /// body after the result info is exactly 2 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsOpen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bSpecialKeyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 32 fails before any entry is written.
                if (32 < bSpecialKeyNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSpecialKeyNum; i++)
                {
                    ret = astSpecialKey[i].pack(ref destBuf, cutVer);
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
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bIsOpen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bSpecialKeyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Rejects a wire count above 32 before indexing into astSpecialKey.
                if (32 < bSpecialKeyNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSpecialKeyNum; i++)
                {
                    ret = astSpecialKey[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
