using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request Punch, client to server.
    public class CSReqPunchPara
    {
        /// <summary>
        /// Layout is dwVehicleID, bJewelHoleType, dwItemIDForPunch, dwItemValueForPunch: 4 + 1 + 4
        /// + 4 = 13 bytes, with no padding written after the single byte.
        /// </summary>
        public uint dwVehicleID;
        /// <summary>
        /// One byte on the wire, so hole types above 255 cannot be represented.
        /// </summary>
        public byte bJewelHoleType;
        public uint dwItemIDForPunch;
        public uint dwItemValueForPunch;

        public CSReqPunchPara()
        {
        }

        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            // Resets every field to 0, so a reused instance does not carry values from an earlier
            // request.
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVehicleID = 0;
            bJewelHoleType = 0;
            dwItemIDForPunch = 0;
            dwItemValueForPunch = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or any value above 714, means 714. Anything from 170 to 714 is
            // accepted and produces the same 13 bytes.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Each write returns on failure, so the fields after a failed write are never
                // written.
                ret = destBuf.writeUInt32(dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bJewelHoleType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwItemIDForPunch);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwItemValueForPunch);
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
                // Must read in exactly the order pack writes. Reading the byte field as four bytes
                // would shift every later field.
                ret = srcBuf.readUInt32(ref dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bJewelHoleType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwItemIDForPunch);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwItemValueForPunch);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
