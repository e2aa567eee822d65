using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request TCarSkillUpgrade, client to server.
    public class CSReqTCarSkillUpgradePara
    {
        /// <summary>
        /// Layout: a 2-byte wSkillID, then four 4-byte fields, 18 bytes in all. The 2-byte field
        /// comes first, so each later field sits at offset 2 + 4·n. Changing wSkillID's width
        /// shifts all of them.
        /// </summary>
        public ushort wSkillID;
        public uint dwVehicleID;
        public uint dwPaidGold;
        public uint dwPaidVehiclePart;
        public uint dwCDNCfgVersion;

        public CSReqTCarSkillUpgradePara()
        {
        }

        /// <summary>
        /// A cutVer from 553 to 714 is accepted, and 0 or larger values become 714. Anything from 1
        /// to 552 is refused before any byte moves.
        /// </summary>
        public static readonly uint BASEVERSION = 553;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            wSkillID = 0;
            dwVehicleID = 0;
            dwPaidGold = 0;
            dwPaidVehiclePart = 0;
            dwCDNCfgVersion = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Writes stop at the first error, leaving the bytes already written in destBuf.
                ret = destBuf.writeUInt16(wSkillID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPaidGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPaidVehiclePart);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCDNCfgVersion);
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
                // After a failed read, the fields that follow are not assigned by this call.
                ret = srcBuf.readUInt16(ref wSkillID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPaidGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPaidVehiclePart);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCDNCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
