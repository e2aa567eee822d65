using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request TakeOffJewel, client to server.
    public class CSReqTakeOffJewelPara
    {
        /// <summary>
        /// Wire layout, 13 bytes: an 8-byte ullInstanceID, a 4-byte dwVehicleID and a 1-byte
        /// bJewelHoleType. The widths differ, so if pack and unpack disagree on the order, every
        /// value is misread and the message's end moves.
        /// </summary>
        public ulong ullInstanceID;
        public uint dwVehicleID;
        public byte bJewelHoleType;

        public CSReqTakeOffJewelPara()
        {
        }

        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ullInstanceID = 0;
            dwVehicleID = 0;
            bJewelHoleType = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // cutVer 0 or above 714 becomes 714, and 170 to 714 passes. Lower values return
            // TDR_ERR_CUTVER_TOO_SMALL with nothing written.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt64(ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bJewelHoleType);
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
                // A failed read returns at once, and dwVehicleID and bJewelHoleType are then not
                // assigned by this call.
                ret = srcBuf.readUInt64(ref ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bJewelHoleType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
