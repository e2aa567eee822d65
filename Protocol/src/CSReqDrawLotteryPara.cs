using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request DrawLottery, client to server.
    public class CSReqDrawLotteryPara
    {
        /// <summary>
        /// Wire order follows declaration: 4-byte dwVersion, 1-byte bType, stDrawInfo, two 1-byte
        /// fields, then 4-byte dwClientTotalRedDiamond. That is 11 bytes plus stDrawInfo.
        /// </summary>
        public uint dwVersion;
        public byte bType;
        public LotteryDrawInfo stDrawInfo;
        public byte bVipLevel;
        /// <summary>
        /// Stored as a byte, and pack writes whatever value it holds, not only 0 or 1.
        /// </summary>
        public byte bIsFreeJewelLottery;
        public uint dwClientTotalRedDiamond;

        public CSReqDrawLotteryPara()
        {
            // Allocated here so construct, pack and unpack can call into stDrawInfo without a null
            // check.
            stDrawInfo = new LotteryDrawInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// If stDrawInfo.construct fails, the fields after it keep their previous values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVersion = 0;
            bType = 0;
            ret = stDrawInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bVipLevel = 0;
            bIsFreeJewelLottery = 0;
            dwClientTotalRedDiamond = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Gets the clamped cutVer. A failure inside stDrawInfo stops packing before
                // bVipLevel is written.
                ret = stDrawInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bVipLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsFreeJewelLottery);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwClientTotalRedDiamond);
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
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Read between bType and bVipLevel, so any change in the size of LotteryDrawInfo
                // shifts every later field.
                ret = stDrawInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bVipLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bIsFreeJewelLottery);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwClientTotalRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
