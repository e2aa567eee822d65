using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request MulMatching, client to server.
    public class CSReqMulMatchingPara
    {
        public uint dwUID;
        public uint dwVehicleID;
        public uint dwRacerID;
        public uint dwRivalNum;
        public byte bClientNetworkType;

        public CSReqMulMatchingPara()
        {
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets all five fields to zero.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwUID = 0;
            dwVehicleID = 0;
            dwRacerID = 0;
            dwRivalNum = 0;
            bClientNetworkType = 0;
            return ret;
        }

        /// <summary>
        /// Fixed 17-byte body: four 32-bit values (UID, vehicle, racer, rival count), then the
        /// network-type byte.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above 714, selects 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Valid from version 265 on; a cutVer of 264 fails with nothing written.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRacerID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // dwRivalNum is sent as a plain 32-bit value, and no range is checked here.
                ret = destBuf.writeUInt32(dwRivalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bClientNetworkType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads in pack order. The first failed read returns its error, and the later fields stay
        /// unchanged.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRacerID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRivalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bClientNetworkType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
