using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SweepStation, client to server.
    public class CSReqSweepStationPara
    {
        /// <summary>
        /// Wire layout, in this order: 2 + 1 + 4 + 1 + 4 = 12 bytes. pack and unpack must list the
        /// fields in the same sequence, or every field after the first mismatch is read from the
        /// wrong offset.
        /// </summary>
        public ushort wStartStationID;
        public byte bStartRateID;
        public uint dwStationCfgVersion;
        public byte bStationType;
        public uint dwConsumeSweepTicket;

        public CSReqSweepStationPara()
        {
        }

        /// <summary>
        /// A cutVer from 1 to 272 is refused before anything is written or read. No field depends
        /// on cutVer, so every accepted value produces the same bytes.
        /// </summary>
        public static readonly uint BASEVERSION = 273;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            wStartStationID = 0;
            bStartRateID = 0;
            dwStationCfgVersion = 0;
            bStationType = 0;
            dwConsumeSweepTicket = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // 0 or anything above CURRVERSION means current: 0 becomes 714, 900 becomes 714, and
            // 300 stays 300.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt16(wStartStationID);
                // Writes stop at the first error, leaving the fields already written in destBuf.
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bStartRateID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwStationCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bStationType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeSweepTicket);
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
                ret = srcBuf.readUInt16(ref wStartStationID);
                // An early return leaves the later fields unassigned by this call, so the object
                // can hold a mix of new and old values.
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bStartRateID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwStationCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bStationType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeSweepTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
