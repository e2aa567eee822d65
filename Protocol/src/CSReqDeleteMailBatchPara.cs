using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request DeleteMailBatch, client to server.
    public class CSReqDeleteMailBatchPara
    {
        public byte bType;
        public ushort wNum;
        /// <summary>
        /// All 100 entries exist from construction, but only the first wNum are packed or unpacked,
        /// and wNum must not exceed 100.
        /// </summary>
        public DataVersion[] astMailVersion;

        public CSReqDeleteMailBatchPara()
        {
            astMailVersion = new DataVersion[100];
            for (int i = 0; i < 100; i++) astMailVersion[i] = new DataVersion();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bType = 0;
            wNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astMailVersion[i].construct();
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
                ret = destBuf.writeUInt8(bType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // wNum is written before it is checked. A count above 100 returns
                // TDR_ERR_REFER_SURPASS_COUNT after bType and wNum are already in destBuf.
                ret = destBuf.writeUInt16(wNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // For example, with wNum 3, three DataVersion entries follow the 3-byte header (1
                // byte of type, 2 bytes of count).
                for (int i = 0; i < (int)wNum; i++)
                {
                    ret = astMailVersion[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This check runs before astMailVersion is indexed, so a received count over 100
                // returns an error instead of indexing past the array. Entries past wNum keep
                // whatever they held before.
                if (100 < wNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wNum; i++)
                {
                    ret = astMailVersion[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
