using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record ContinuedLoginAwardInfo, nested in protocol messages.
    public class ContinuedLoginAwardInfo
    {
        public byte bAlreadyTakenAwardToday;
        public byte bDayNum;
        public AwardInfo[] astAwardInfo;
        public byte bCurAwardIdx;

        public ContinuedLoginAwardInfo()
        {
            // Allocates 100 entries; bDayNum says how many of them are on the wire.
            astAwardInfo = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astAwardInfo[i] = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Unlike the constructor, this resets the scalars to 0 and constructs all 100 entries, not
        /// just the first bDayNum. It stops at the first entry that returns an error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bAlreadyTakenAwardToday = 0;
            bDayNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astAwardInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bCurAwardIdx = 0;
            return ret;
        }

        /// <summary>
        /// Wire layout is the taken flag byte, the day count byte, bDayNum awards, then the
        /// bCurAwardIdx byte. bCurAwardIdx is not checked against bDayNum.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bAlreadyTakenAwardToday);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bDayNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bDayNum is a byte, so it can reach 255. Any value over the 100 slots is
                // rejected, after the count has already been written.
                if (100 < bDayNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bDayNum; i++)
                {
                    ret = astAwardInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bCurAwardIdx);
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
                ret = srcBuf.readUInt8(ref bAlreadyTakenAwardToday);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bDayNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is checked before indexing, so a count of 101 to 255 returns
                // TDR_ERR_REFER_SURPASS_COUNT. Entries past bDayNum keep their earlier contents.
                if (100 < bDayNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bDayNum; i++)
                {
                    ret = astAwardInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bCurAwardIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
