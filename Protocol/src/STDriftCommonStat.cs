using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record STDriftCommonStat, nested in protocol messages.
    public class STDriftCommonStat
    {
        /// <summary>
        /// Nine uint32 fields, 36 bytes on the wire, in declaration order.
        /// </summary>
        public uint dwSpeedMax;
        public uint dwNormalSpeedMax;
        public uint dwRaceLength;
        public uint dwRoadLength;
        public uint dwGameLastTime;
        public uint dwEnergyInit;
        public uint dwEnergyEnd;
        public uint dwAccelerationMax;
        public uint dwNormalAccelerationMax;

        public STDriftCommonStat()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Unlike the records whose construct is empty, this one zeroes every field, so a reused
        /// instance packs all zeros.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwSpeedMax = 0;
            dwNormalSpeedMax = 0;
            dwRaceLength = 0;
            dwRoadLength = 0;
            dwGameLastTime = 0;
            dwEnergyInit = 0;
            dwEnergyEnd = 0;
            dwAccelerationMax = 0;
            dwNormalAccelerationMax = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION (714) selects 714. No field is version-gated, so
            // every accepted cutVer yields the same 36 bytes.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Each write returns on its first error. destBuf then holds only the fields before
                // the failing one; for example, a failure at dwRoadLength leaves 12 bytes.
                ret = destBuf.writeUInt32(dwSpeedMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwNormalSpeedMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRaceLength);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRoadLength);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwGameLastTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwEnergyInit);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwEnergyEnd);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwAccelerationMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is the last field, at offset 32. A new field must go at the same position
                // in both pack and unpack, or peers misread the rest.
                ret = destBuf.writeUInt32(dwNormalAccelerationMax);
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
                // The reads mirror pack field for field. If a read fails, the later fields keep
                // their previous values.
                ret = srcBuf.readUInt32(ref dwSpeedMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNormalSpeedMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRaceLength);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRoadLength);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwGameLastTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwEnergyInit);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwEnergyEnd);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwAccelerationMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNormalAccelerationMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
