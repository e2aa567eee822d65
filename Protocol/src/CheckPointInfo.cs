using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record CheckPointInfo, nested in protocol messages.
    public class CheckPointInfo
    {
        public byte bAwardStatus;
        public uint dwMileage;
        public uint dwAwardNum;
        public AwardInfo[] astAwardInfo;
        public uint dwID;

        public CheckPointInfo()
        {
            // All 100 slots exist from the start. dwAwardNum, not the array length, says how many
            // are live, and unpack fills the slots in place.
            astAwardInfo = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astAwardInfo[i] = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets every slot, live or not. The first failing slot returns at once and leaves dwID
        /// as it was.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bAwardStatus = 0;
            dwMileage = 0;
            dwAwardNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astAwardInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwID = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714, so 900 packs as 714. The clamped value is
            // passed to each AwardInfo.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bAwardStatus);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwMileage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 100 returns TDR_ERR_REFER_SURPASS_COUNT only after status, mileage
                // and the count have been written, so destBuf keeps those bytes.
                if (100 < dwAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwAwardNum; i++)
                {
                    ret = astAwardInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwID);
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
                ret = srcBuf.readUInt8(ref bAwardStatus);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwMileage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is checked before any slot is touched, so a count above 100 read from the
                // buffer never indexes past astAwardInfo. The three fields already read stay
                // overwritten.
                if (100 < dwAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwAwardNum; i++)
                {
                    ret = astAwardInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
