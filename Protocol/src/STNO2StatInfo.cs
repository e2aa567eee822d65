using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record STNO2StatInfo, nested in protocol messages.
    public class STNO2StatInfo
    {
        /// <summary>
        /// Twenty-nine uint32 fields, 116 bytes on the wire, in declaration order. Offsets: the
        /// three use counters at 0 to 11, the four Small, Perfect, Super and Ordinary groups at 12
        /// to 75, the bottle fields at 76 to 87, the overtake fields at 88 to 99 and the energy
        /// fields at 100 to 115.
        /// </summary>
        public uint dwNO2UseCount;
        public uint dwPerfectNO2UseCount;
        public uint dwSuperNO2UseCount;
        /// <summary>
        /// The Small, Perfect, Super and Ordinary groups each hold four fields in the order Count,
        /// Effect, TimeMax, TotalTime. Each group spans 16 bytes, so Small starts at 12, Perfect at
        /// 28, Super at 44 and Ordinary at 60.
        /// </summary>
        public uint dwSmallNO2Count;
        public uint dwSmallNO2Effect;
        public uint dwSmallNO2TimeMax;
        public uint dwSmallNO2TotalTime;
        public uint dwPerfectNO2Count;
        public uint dwPerfectNO2Effect;
        public uint dwPerfectNO2TimeMax;
        public uint dwPerfectNO2TotalTime;
        public uint dwSuperNO2Count;
        public uint dwSuperNO2Effect;
        public uint dwSuperNO2TimeMax;
        public uint dwSuperNO2TotalTime;
        public uint dwOrdinaryNO2Count;
        public uint dwOrdinaryNO2Effect;
        public uint dwOrdinaryNO2TimeMax;
        public uint dwOrdinaryNO2TotalTime;
        /// <summary>
        /// The three bottle fields follow the Ordinary group at offset 76.
        /// </summary>
        public uint dwNO2BottleNum;
        public uint dwNO2BottleAddEnergyValue;
        public uint dwTotalNO2BottleValue;
        /// <summary>
        /// The three overtake fields start at offset 88.
        /// </summary>
        public uint dwOvertakCount;
        public uint dwOvertakeAddEnergyMax;
        public uint dwOvertakAddEnergyTotal;
        /// <summary>
        /// The energy fields start at offset 100, and dwEnergyCountTotal ends the record at 116.
        /// </summary>
        public uint dwEnergyCostMax;
        public uint dwEnergyCostMin;
        public uint dwEnergyCostTotal;
        public uint dwEnergyCountTotal;

        public STNO2StatInfo()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes all 29 fields. An instance reused without this call would carry over its earlier
        /// values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwNO2UseCount = 0;
            dwPerfectNO2UseCount = 0;
            dwSuperNO2UseCount = 0;
            dwSmallNO2Count = 0;
            dwSmallNO2Effect = 0;
            dwSmallNO2TimeMax = 0;
            dwSmallNO2TotalTime = 0;
            dwPerfectNO2Count = 0;
            dwPerfectNO2Effect = 0;
            dwPerfectNO2TimeMax = 0;
            dwPerfectNO2TotalTime = 0;
            dwSuperNO2Count = 0;
            dwSuperNO2Effect = 0;
            dwSuperNO2TimeMax = 0;
            dwSuperNO2TotalTime = 0;
            dwOrdinaryNO2Count = 0;
            dwOrdinaryNO2Effect = 0;
            dwOrdinaryNO2TimeMax = 0;
            dwOrdinaryNO2TotalTime = 0;
            dwNO2BottleNum = 0;
            dwNO2BottleAddEnergyValue = 0;
            dwTotalNO2BottleValue = 0;
            dwOvertakCount = 0;
            dwOvertakeAddEnergyMax = 0;
            dwOvertakAddEnergyTotal = 0;
            dwEnergyCostMax = 0;
            dwEnergyCostMin = 0;
            dwEnergyCostTotal = 0;
            dwEnergyCountTotal = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 means 714. No field is version-gated, so the 116 bytes
            // are identical for every accepted cutVer.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Each write stops at its first error, leaving destBuf with only the fields before
                // the failing one. For example, a failure at dwPerfectNO2Count leaves 28 bytes.
                ret = destBuf.writeUInt32(dwNO2UseCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPerfectNO2UseCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSuperNO2UseCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSmallNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSmallNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSmallNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSmallNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPerfectNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPerfectNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPerfectNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPerfectNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSuperNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSuperNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSuperNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSuperNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOrdinaryNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOrdinaryNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOrdinaryNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOrdinaryNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwNO2BottleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwNO2BottleAddEnergyValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTotalNO2BottleValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOvertakCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOvertakeAddEnergyMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwOvertakAddEnergyTotal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwEnergyCostMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwEnergyCostMin);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwEnergyCostTotal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is the last field, at offset 112. A new field has to be appended here and
                // after the matching read in unpack, or every later value lands in the wrong
                // place.
                ret = destBuf.writeUInt32(dwEnergyCountTotal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Same clamp as pack, so a record packed with cutVer 0 unpacks correctly with cutVer
            // 0.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The reads follow exactly the order pack writes. Any mismatch puts each later
                // value into the wrong field without raising an error.
                ret = srcBuf.readUInt32(ref dwNO2UseCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPerfectNO2UseCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSuperNO2UseCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSmallNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSmallNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSmallNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSmallNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPerfectNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPerfectNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPerfectNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPerfectNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSuperNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSuperNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSuperNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSuperNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOrdinaryNO2Count);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOrdinaryNO2Effect);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOrdinaryNO2TimeMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOrdinaryNO2TotalTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNO2BottleNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNO2BottleAddEnergyValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTotalNO2BottleValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOvertakCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOvertakeAddEnergyMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwOvertakAddEnergyTotal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwEnergyCostMax);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwEnergyCostMin);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwEnergyCostTotal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A short buffer ends the read early. Fields read before the failure hold new
                // values, and the remaining ones keep what they held before.
                ret = srcBuf.readUInt32(ref dwEnergyCountTotal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
