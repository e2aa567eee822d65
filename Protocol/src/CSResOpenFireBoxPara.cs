using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response OpenFireBox, server to client.
    public class CSResOpenFireBoxPara
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// Number of leading astAwardArray entries in use. Only these are sent or read.
        /// </summary>
        public byte bAwardNum;
        public AwardInfo[] astAwardArray;
        public FireBoxComInfo stFireBoxComInfo;

        public CSResOpenFireBoxPara()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are created up front so unpack can fill them in place.
            astAwardArray = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astAwardArray[i] = new AwardInfo();
            stFireBoxComInfo = new FireBoxComInfo();
        }

        /// <summary>
        /// pack and unpack fail for any cutVer below 563.
        /// </summary>
        public static readonly uint BASEVERSION = 563;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes bAwardNum and constructs all 100 awards, returning the first member error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bAwardNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astAwardArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stFireBoxComInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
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
                ret = destBuf.writeUInt8(bAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bAwardNum is a byte and can reach 255, but only 100 slots exist. The count is
                // already in destBuf when this check fails.
                if (100 < bAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAwardNum; i++)
                {
                    ret = astAwardArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stFireBoxComInfo.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked before the loop so a count from the wire never indexes past the 100
                // slots. Entries beyond the count keep their old contents.
                if (100 < bAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAwardNum; i++)
                {
                    ret = astAwardArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stFireBoxComInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
