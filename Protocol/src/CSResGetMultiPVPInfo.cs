using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetMultiPVPInfo, server to client.
    public class CSResGetMultiPVPInfo
    {
        public PromptInfo stResultInfo;
        public MultiPVPInfo stMultiPVPInfo;
        public uint dwPVPTicket;

        public CSResGetMultiPVPInfo()
        {
            stResultInfo = new PromptInfo();
            stMultiPVPInfo = new MultiPVPInfo();
        }

        /// <summary>
        /// This message exists from version 284. A cutVer from 1 to 283 makes pack and unpack fail
        /// before the buffer is touched.
        /// </summary>
        public static readonly uint BASEVERSION = 284;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets the nested result info and PVP info before the ticket. The first nested error is
        /// returned, and later fields are left as they were.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stMultiPVPInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwPVPTicket = 0;
            return ret;
        }

        /// <summary>
        /// The layout is result info, then the nested PVP info, then a 32-bit ticket. Both nested
        /// records receive the same clamped cutVer.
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
                ret = stMultiPVPInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPVPTicket);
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
                ret = stMultiPVPInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPVPTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
