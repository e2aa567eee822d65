using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetMonAccLoginAwardImpl, client to server.
    public class CSReqGetMonAccLoginAwardImplPara
    {
        public byte bCruMonth;
        public byte bCurAwardId;
        public AwardInfo stCurAwardInfo;

        /// <summary>
        /// Wire layout is bCruMonth (one byte), bCurAwardId (one byte), then the nested AwardInfo.
        /// The nested object is created here so the other methods never see null.
        /// </summary>
        public CSReqGetMonAccLoginAwardImplPara()
        {
            stCurAwardInfo = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 338;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bCruMonth = 0;
            bCurAwardId = 0;
            // Runs after the byte fields are zeroed, so a failure here still leaves them reset.
            ret = stCurAwardInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Versions below 338 are rejected before any byte is written, e.g. cutVer 300 fails
            // and 400 passes.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bCruMonth);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCurAwardId);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The nested struct gets the normalized cutVer, so both use the same version.
                ret = stCurAwardInfo.pack(ref destBuf, cutVer);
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
                // The order must match pack exactly. A read that fails partway leaves the fields
                // read before it already overwritten.
                ret = srcBuf.readUInt8(ref bCruMonth);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCurAwardId);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stCurAwardInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
