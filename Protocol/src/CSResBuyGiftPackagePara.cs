using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response BuyGiftPackage, server to client.
    public class CSResBuyGiftPackagePara
    {
        public PromptInfo stResultInfo;
        public uint dwGiftID;
        public byte bAwardInfoNum;
        /// <summary>
        /// Only the first bAwardInfoNum entries are meaningful.
        /// </summary>
        public AwardInfo[] astAwardInfoArray;
        public MoneyUseInfoArray stMoneyUseInfoArray;

        public CSResBuyGiftPackagePara()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are allocated up front so that unpack can fill them in place.
            astAwardInfoArray = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astAwardInfoArray[i] = new AwardInfo();
            stMoneyUseInfoArray = new MoneyUseInfoArray();
        }

        public static readonly uint BASEVERSION = 331;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwGiftID = 0;
            bAwardInfoNum = 0;
            // This resets all 100 slots regardless of bAwardInfoNum and stops at the first that
            // fails. The money array is then reset last.
            for (int i = 0; i < 100; i++)
            {
                ret = astAwardInfoArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stMoneyUseInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714. Anything under 331 returns
            // TDR_ERR_CUTVER_TOO_SMALL.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwGiftID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count precedes the entries so that the reader knows how many award records
                // follow.
                ret = destBuf.writeUInt8(bAwardInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count byte can hold up to 255, but only 100 slots exist, so larger counts
                // are refused after the count byte is already written.
                if (100 < bAwardInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // With a count of 2, only slots 0 and 1 are sent, and the money array follows
                // directly after them.
                for (int i = 0; i < (int)bAwardInfoNum; i++)
                {
                    ret = astAwardInfoArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stMoneyUseInfoArray.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt32(ref dwGiftID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bAwardInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // When this check fails, bAwardInfoNum already holds the out-of-range count read
                // from the buffer.
                if (100 < bAwardInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots at or past the count keep their previous contents.
                for (int i = 0; i < (int)bAwardInfoNum; i++)
                {
                    ret = astAwardInfoArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stMoneyUseInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
