using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response TCarSkillUpgrade, server to client.
    public class CSResTCarSkillUpgradePara
    {
        /// <summary>
        /// Fields go on the wire in declaration order: the prompt info, then 4, 2, 1, 4 and 4
        /// bytes, so 15 bytes follow the prompt info.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwVehicleID;
        public ushort wSkillID;
        public byte bSkillLv;
        public uint dwCurGold;
        public uint dwCurVehiclePart;

        public CSResTCarSkillUpgradePara()
        {
            stResultInfo = new PromptInfo();
        }

        /// <summary>
        /// A cutVer below BASEVERSION is refused. A cutVer of 0, or one above CURRVERSION, is
        /// treated as CURRVERSION.
        /// </summary>
        public static readonly uint BASEVERSION = 553;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets every field to zero, starting with the nested prompt info. If that step fails,
        /// the other fields keep their old values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwVehicleID = 0;
            wSkillID = 0;
            bSkillLv = 0;
            dwCurGold = 0;
            dwCurVehiclePart = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: cutVer 0 or 900 becomes 714, cutVer 600 stays 600, and cutVer 500 fails
            // with TDR_ERR_CUTVER_TOO_SMALL.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The nested block gets the normalized cutVer, not the caller's value.
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wSkillID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bSkillLv);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurVehiclePart);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads in the same order and widths that pack writes; changing one without the other
        /// shifts every later field. A failure returns at once, so fields read so far are updated
        /// and the rest are unchanged.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wSkillID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bSkillLv);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurVehiclePart);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
