using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetRecommendFriends, server to client.
    public class CSResGetRecommendFriendsPara
    {
        public PromptInfo stResultInfo;
        public byte bUIDNum;
        /// <summary>
        /// Fixed capacity of 100. Only the first bUIDNum entries are sent or read.
        /// </summary>
        public RecommendFriendInfo[] astUIDList;

        public CSResGetRecommendFriendsPara()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are allocated so the loops never hit a null entry.
            astUIDList = new RecommendFriendInfo[100];
            for (int i = 0; i < 100; i++) astUIDList[i] = new RecommendFriendInfo();
        }

        public static readonly uint BASEVERSION = 698;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The count is reset, but all 100 slots are still constructed.
            bUIDNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astUIDList[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above 714, becomes 714. Below 698 the next line fails
            // with nothing written.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bUIDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255, beyond the 100 slots, and this check prevents an
                // index error. The count byte is already in destBuf when it fails.
                if (100 < bUIDNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUIDNum; i++)
                {
                    ret = astUIDList[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bUIDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A wire count above 100 is rejected before indexing. Slots at or past the count
                // keep their previous contents.
                if (100 < bUIDNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUIDNum; i++)
                {
                    ret = astUIDList[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
