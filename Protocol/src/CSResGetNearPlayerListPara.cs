using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetNearPlayerList, server to client.
    public class CSResGetNearPlayerListPara
    {
        public PromptInfo stResultInfo;
        public byte bPlayerNum;
        /// <summary>
        /// Fixed capacity of 32. Only the first bPlayerNum entries are sent or read.
        /// </summary>
        public LBSPlayerDetail[] astLBSPlayerDetail;

        public CSResGetNearPlayerListPara()
        {
            stResultInfo = new PromptInfo();
            // Every slot is allocated up front, so the loops below never index a null entry.
            astLBSPlayerDetail = new LBSPlayerDetail[32];
            for (int i = 0; i < 32; i++) astLBSPlayerDetail[i] = new LBSPlayerDetail();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The count is reset to zero, but all 32 slots are still constructed, not just the
            // used ones.
            bPlayerNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astLBSPlayerDetail[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // With BASEVERSION 1, the adjusted cutVer is always at least 1, so the next check
            // cannot fail here.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count goes out before the entries so unpack knows how many to read.
                ret = destBuf.writeUInt8(bPlayerNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255, beyond the 32 slots. This check prevents an
                // out-of-range index. When it fails, the count byte is already in destBuf.
                if (32 < bPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bPlayerNum; i++)
                {
                    ret = astLBSPlayerDetail[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bPlayerNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count comes from the wire, so values above 32 are rejected before indexing.
                // Slots at or past the count keep their previous contents.
                if (32 < bPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bPlayerNum; i++)
                {
                    ret = astLBSPlayerDetail[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
