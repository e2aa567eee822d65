using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetFireExplorePoint, server to client.
    public class CSResGetFireExplorePointPara
    {
        public PromptInfo stResultInfo;
        public MoneyUseInfo stTrophyUseInfo;
        public uint dwLeftFreeExplorePointCnt;
        public uint dwNextGetTrophyCost;
        public uint dwCurTotalNum;
        public uint dwCurGold;
        public byte bCritType;
        public uint dwGetBaseNum;
        public byte bGetRatio;

        /// <summary>
        /// Only the two nested objects need allocation; the numeric fields start at 0 by default.
        /// </summary>
        public CSResGetFireExplorePointPara()
        {
            stResultInfo = new PromptInfo();
            stTrophyUseInfo = new MoneyUseInfo();
        }

        /// <summary>
        /// With BASEVERSION 548, a cutVer of 500 fails, while 0 and 900 both become 714.
        /// </summary>
        public static readonly uint BASEVERSION = 548;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // If this fails, the numeric fields below are not reset.
            ret = stTrophyUseInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwLeftFreeExplorePointCnt = 0;
            dwNextGetTrophyCost = 0;
            dwCurTotalNum = 0;
            dwCurGold = 0;
            bCritType = 0;
            dwGetBaseNum = 0;
            bGetRatio = 0;
            return ret;
        }

        /// <summary>
        /// Layout is prompt, trophy use info, then a fixed 22-byte tail: four 4-byte values, one
        /// byte, one 4-byte value, one byte. unpack reads in the same order.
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
                ret = stTrophyUseInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwLeftFreeExplorePointCnt);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwNextGetTrophyCost);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTotalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bCritType is a single byte between 4-byte fields. Changing its width or position
                // shifts every later field for the reader.
                ret = destBuf.writeUInt8(bCritType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwGetBaseNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The last byte of the tail. Adding a field after it needs the matching read at
                // the end of unpack.
                ret = destBuf.writeUInt8(bGetRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Each step stops at the first error, and fields after that point keep their earlier
        /// values.
        /// </summary>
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
                ret = stTrophyUseInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwLeftFreeExplorePointCnt);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNextGetTrophyCost);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurTotalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Must be read as one byte to match writeUInt8 in pack.
                ret = srcBuf.readUInt8(ref bCritType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwGetBaseNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bGetRatio);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
