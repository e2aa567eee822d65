using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record VehicleExchangeInfo, nested in protocol messages.
    public class VehicleExchangeInfo
    {
        /// <summary>
        /// Fields are declared in the order pack and unpack use them, so reordering them changes
        /// the wire layout.
        /// </summary>
        public uint dwVehicleID;
        public uint dwReturnTrophyPerFrag;
        public byte bIsExchanged;
        public uint dwVehicleFragmentNum;
        public uint dwVersion;
        public uint dwFragmentGoal;

        public VehicleExchangeInfo()
        {
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes every field and always reports success; the other records in this set leave their
        /// fields untouched here.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwVehicleID = 0;
            dwReturnTrophyPerFrag = 0;
            bIsExchanged = 0;
            dwVehicleFragmentNum = 0;
            dwVersion = 0;
            dwFragmentGoal = 0;
            return ret;
        }

        /// <summary>
        /// Writes 21 bytes: uint32 ID, uint32 trophy, one byte flag, then three uint32. unpack must
        /// read in the same order.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above CURRVERSION, means the current version: 0 or 900 both
            // become 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwVehicleID);
                // On a failed write the method returns at once, and the fields written before it
                // stay in destBuf.
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwReturnTrophyPerFrag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsExchanged);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVehicleFragmentNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFragmentGoal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads the same 21 bytes in pack's order. On an error, fields already read keep their new
        /// values and the rest keep their old ones.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwReturnTrophyPerFrag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bIsExchanged takes one byte on the wire, not four.
                ret = srcBuf.readUInt8(ref bIsExchanged);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVehicleFragmentNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFragmentGoal);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
