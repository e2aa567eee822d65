using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetPVPMatchInfo, server to client.
    public class CSResGetPVPMatchInfoPara
    {
        public PromptInfo stResultInfo;
        public byte bMatchNum;
        /// <summary>
        /// Fixed capacity of 32. Only the first bMatchNum entries go on the wire.
        /// </summary>
        public PVPMatchInfo[] astMatchInfo;

        public CSResGetPVPMatchInfoPara()
        {
            stResultInfo = new PromptInfo();
            // All 32 slots exist from the start, so pack and unpack never touch a null entry.
            astMatchInfo = new PVPMatchInfo[32];
            for (int i = 0; i < 32; i++) astMatchInfo[i] = new PVPMatchInfo();
        }

        public static readonly uint BASEVERSION = 42;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The count is zeroed, but every slot is still constructed.
            bMatchNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astMatchInfo[i].construct();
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
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count precedes the entries, so the reader knows how many follow.
                ret = destBuf.writeUInt8(bMatchNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bMatchNum can hold up to 255, but only 32 slots exist, and this stops an index
                // error. The count byte is already written if this fails.
                if (32 < bMatchNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMatchNum; i++)
                {
                    ret = astMatchInfo[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bMatchNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A wire count above 32 is rejected before any entry is read. Entries past the
                // count keep their earlier contents.
                if (32 < bMatchNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMatchNum; i++)
                {
                    ret = astMatchInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
