using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetAccLoginTaskInfo, server to client.
    public class CSResGetAccLoginTaskInfoPara
    {
        public PromptInfo stResultInfo;
        public byte bCurAwardIdx;
        public byte bDayNum;
        public uint[] DayAwardGold;
        public byte bQQVipGlodAward;
        public uint dwCurTotalGold;

        public CSResGetAccLoginTaskInfoPara()
        {
            stResultInfo = new PromptInfo();
            // Fixed capacity of 100. Only the first bDayNum entries are ever packed or unpacked.
            DayAwardGold = new uint[100];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bCurAwardIdx = 0;
            bDayNum = 0;
            // Clears all 100 slots, not just the first bDayNum.
            Array.Clear(DayAwardGold, 0, DayAwardGold.Length);
            bQQVipGlodAward = 0;
            dwCurTotalGold = 0;
            return ret;
        }

        /// <summary>
        /// Variable length after the result info: 1+1 bytes, 4 bytes per day, then 1+4 bytes. With
        /// bDayNum 3 that is 2+12+5 = 19 bytes.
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
                ret = destBuf.writeUInt8(bCurAwardIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bDayNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 100 fails with TDR_ERR_REFER_SURPASS_COUNT before any entry is
                // written.
                if (100 < bDayNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bDayNum; i++)
                {
                    ret = destBuf.writeUInt32(DayAwardGold[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bQQVipGlodAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTotalGold);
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
                ret = srcBuf.readUInt8(ref bCurAwardIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bDayNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This check must come before the loop. Otherwise a wire count above 100 would
                // index past the array.
                if (100 < bDayNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots at index bDayNum and beyond are not touched and keep their earlier
                // contents.
                for (int i = 0; i < (int)bDayNum; i++)
                {
                    ret = srcBuf.readUInt32(ref DayAwardGold[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bQQVipGlodAward);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Its offset depends on bDayNum, because it follows the variable-length list.
                ret = srcBuf.readUInt32(ref dwCurTotalGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
