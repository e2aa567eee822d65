using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response ExploreFireFrag, server to client.
    public class CSResExploreFireFragPara
    {
        public PromptInfo stResultInfo;
        public byte bCritCnt;
        public byte bAwardNum;
        /// <summary>
        /// Fixed capacity of 100 entries, allocated once by the constructor. Only the first
        /// bAwardNum of them travel on the wire.
        /// </summary>
        public AwardInfo[] astAwardArray;
        public byte bCurPlaceID;
        public MoneyUseInfo stExplorePointUseInfo;
        public FireBoxComInfo stFireBoxComInfo;

        public CSResExploreFireFragPara()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are filled up front, so construct, pack and unpack can index any entry
            // without a null check.
            astAwardArray = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astAwardArray[i] = new AwardInfo();
            stExplorePointUseInfo = new MoneyUseInfo();
            stFireBoxComInfo = new FireBoxComInfo();
        }

        /// <summary>
        /// Any cutVer from 1 to 547 is rejected with TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 548;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bCritCnt = 0;
            bAwardNum = 0;
            // Resets all 100 entries, not just the first bAwardNum, so an old award cannot
            // reappear under a later count.
            for (int i = 0; i < 100; i++)
            {
                ret = astAwardArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bCurPlaceID = 0;
            ret = stExplorePointUseInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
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
                ret = destBuf.writeUInt8(bCritCnt);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count goes out before the entries so that unpack knows how many awards to
                // read.
                ret = destBuf.writeUInt8(bAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bAwardNum is a byte and may reach 255, but the array holds only 100. Counts of
                // 101 and up would overrun it, so they are refused here. The count byte has
                // already been written by this point.
                if (100 < bAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAwardNum; i++)
                {
                    ret = astAwardArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bCurPlaceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stExplorePointUseInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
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
                ret = srcBuf.readUInt8(ref bCritCnt);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 100 read from the stream is refused before any entry is touched,
                // and bAwardNum keeps the out-of-range value. Entries past a valid count keep
                // whatever they held before.
                if (100 < bAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bAwardNum; i++)
                {
                    ret = astAwardArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bCurPlaceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stExplorePointUseInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stFireBoxComInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
