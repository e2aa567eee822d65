using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record DrawInfo, nested in protocol messages.
    public class DrawInfo
    {
        public byte bDrawNum;
        public uint dwConsumeTrophy;
        public uint dwConsumeGold;
        public uint dwConsumeLuckPoint;
        public uint dwConsumeSilver;
        public uint dwConsumeRedDiamond;

        public DrawInfo()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bDrawNum = 0;
            dwConsumeTrophy = 0;
            dwConsumeGold = 0;
            dwConsumeLuckPoint = 0;
            dwConsumeSilver = 0;
            dwConsumeRedDiamond = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bDrawNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeLuckPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeRedDiamond);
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
                ret = srcBuf.readUInt8(ref bDrawNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeLuckPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeSilver);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeRedDiamond);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
