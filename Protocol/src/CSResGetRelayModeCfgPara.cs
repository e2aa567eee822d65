using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetRelayModeCfg, server to client.
    public class CSResGetRelayModeCfgPara
    {
        public PromptInfo stResultInfo;
        public byte bNeedUpdate;
        public RelayModeCfg stRelayModeCfg;
        /// <summary>
        /// dwCurVersion is a plain payload field and plays no part in the cutVer checks.
        /// </summary>
        public uint dwCurVersion;

        public CSResGetRelayModeCfgPara()
        {
            stResultInfo = new PromptInfo();
            // stRelayModeCfg is allocated here so construct, pack and unpack never meet a null.
            stRelayModeCfg = new RelayModeCfg();
        }

        public static readonly uint BASEVERSION = 235;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdate = 0;
            ret = stRelayModeCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurVersion = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above 714, becomes 714. Below 235 the next line fails
            // before writing.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The wire order is flag byte, config struct, then a 4-byte version, and unpack
                // must follow the same order.
                ret = destBuf.writeUInt8(bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The config is always packed, whatever bNeedUpdate holds. The flag never shortens
                // the message.
                ret = stRelayModeCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurVersion);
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
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdate);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is always read, even when bNeedUpdate is 0, matching pack.
                ret = stRelayModeCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
