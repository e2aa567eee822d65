using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record DriftEndGameData, nested in protocol messages.
    public class DriftEndGameData
    {
        /// <summary>
        /// Counted arrays. bMyCarNum selects how many of the 100 astMyDriftGameResult slots are
        /// serialized, and bRivalCarNum does the same for astRivalDriftGameResult.
        /// </summary>
        public byte bMyCarNum;
        public DriftEndGameResult[] astMyDriftGameResult;
        public byte bRivalCarNum;
        public DriftEndGameResult[] astRivalDriftGameResult;
        public DriftGameData stDriftGameData;
        public STNO2StatInfo stSTNO2StatInfo;
        public STDriftCommonStat stSTDriftCommonStat;
        public STDriftStatInfo stSTDriftStatInfo;

        public DriftEndGameData()
        {
            // Both arrays are pre-filled with 100 instances so construct, pack and unpack can
            // index any slot without null checks.
            astMyDriftGameResult = new DriftEndGameResult[100];
            for (int i = 0; i < 100; i++) astMyDriftGameResult[i] = new DriftEndGameResult();
            astRivalDriftGameResult = new DriftEndGameResult[100];
            for (int i = 0; i < 100; i++) astRivalDriftGameResult[i] = new DriftEndGameResult();
            stDriftGameData = new DriftGameData();
            stSTNO2StatInfo = new STNO2StatInfo();
            stSTDriftCommonStat = new STDriftCommonStat();
            stSTDriftStatInfo = new STDriftStatInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // construct resets both counts to 0 and calls construct on all 100 slots of each
            // array, not only the counted ones, then on the four nested records.
            bMyCarNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astMyDriftGameResult[i].construct();
                // Stops at the first failing slot; later slots and nested records stay
                // unconstructed.
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bRivalCarNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astRivalDriftGameResult[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stDriftGameData.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stSTNO2StatInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stSTDriftCommonStat.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stSTDriftStatInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // 0 or a version above 714 means 714, and the result is passed unchanged to every
            // nested pack.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Wire order is my count, my results, rival count, rival results, then the four
                // nested records; unpack reads in the same order.
                ret = destBuf.writeUInt8(bMyCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The limit is 100, the array length; the count byte is already in destBuf when
                // this fails.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = astMyDriftGameResult[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bRivalCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bRivalCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRivalCarNum; i++)
                {
                    ret = astRivalDriftGameResult[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stDriftGameData.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSTNO2StatInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSTDriftCommonStat.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSTDriftStatInfo.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bMyCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // After this error bMyCarNum holds the rejected value, outside the valid range for
                // its array, until it is reset.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    // Only the first bMyCarNum slots are overwritten; higher slots keep values
                    // from earlier use.
                    ret = astMyDriftGameResult[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bRivalCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bRivalCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRivalCarNum; i++)
                {
                    ret = astRivalDriftGameResult[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // Nested records are always present on the wire regardless of the counts.
                ret = stDriftGameData.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSTNO2StatInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSTDriftCommonStat.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSTDriftStatInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
