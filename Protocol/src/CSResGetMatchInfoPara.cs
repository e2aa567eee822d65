using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetMatchInfo, server to client.
    public class CSResGetMatchInfoPara
    {
        public PromptInfo stResultInfo;
        public byte bMatchNum;
        public MatchDetailInfo[] astMatchDetailInfo;

        public CSResGetMatchInfoPara()
        {
            stResultInfo = new PromptInfo();
            // The capacity here is 10, not 32. The bMatchNum checks in pack and unpack use the
            // same 10.
            astMatchDetailInfo = new MatchDetailInfo[10];
            for (int i = 0; i < 10; i++) astMatchDetailInfo[i] = new MatchDetailInfo();
        }

        /// <summary>
        /// This message exists only from version 24 on.
        /// </summary>
        public static readonly uint BASEVERSION = 24;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bMatchNum = 0;
            for (int i = 0; i < 10; i++)
            {
                ret = astMatchDetailInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // cutVer is clamped first, so 0 or anything above 714 becomes 714. Only an explicit
            // value from 1 to 23 reaches this check, and it fails with nothing written.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bMatchNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (10 < bMatchNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMatchNum; i++)
                {
                    ret = astMatchDetailInfo[i].pack(ref destBuf, cutVer);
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
                // bMatchNum can hold up to 255. Any value above 10 is refused before the loop
                // indexes the array.
                if (10 < bMatchNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMatchNum; i++)
                {
                    ret = astMatchDetailInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
