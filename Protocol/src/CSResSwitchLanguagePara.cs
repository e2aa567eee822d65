using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response SwitchLanguage, server to client.
    public class CSResSwitchLanguagePara
    {
        public PromptInfo stResultInfo;
        public byte bNeedUpdateCfg;
        public CSCDNFileInfo stCDNFileInfo;
        public byte bCurLanguage;

        public CSResSwitchLanguagePara()
        {
            stResultInfo = new PromptInfo();
            stCDNFileInfo = new CSCDNFileInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateCfg = 0;
            // Resetting stops at the first failure, so bCurLanguage is cleared only when
            // stCDNFileInfo resets.
            ret = stCDNFileInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bCurLanguage = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // 0 or any cutVer above 714 means the current layout; that same value reaches both
            // nested structs.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // stCDNFileInfo is always written, whatever bNeedUpdateCfg holds, so the layout
                // never depends on that flag.
                ret = stCDNFileInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCurLanguage);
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
                ret = srcBuf.readUInt8(ref bNeedUpdateCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Read unconditionally, as in pack; bCurLanguage sits after it, so any mismatch in
                // its encoding misplaces the language byte.
                ret = stCDNFileInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCurLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
