using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification DriftLevelUp, server to client.
    public class CSNtyDriftLevelUpPara
    {
        /// <summary>
        /// Wire order is wLevel, dwCurPhysicalPoint, wPreLevel: 2 + 4 + 2 = 8 bytes. Nothing on the
        /// wire names the fields, so pack and unpack must keep this order in step.
        /// </summary>
        public ushort wLevel;
        public uint dwCurPhysicalPoint;
        public ushort wPreLevel;

        public CSNtyDriftLevelUpPara()
        {
        }

        /// <summary>
        /// A cutVer from 1 to 608 is rejected, so this struct is never sent at versions before 609.
        /// </summary>
        public static readonly uint BASEVERSION = 609;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            wLevel = 0;
            dwCurPhysicalPoint = 0;
            wPreLevel = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt16(wLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurPhysicalPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wPreLevel);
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
                // A read error returns at once, leaving earlier fields updated and later ones
                // unchanged.
                ret = srcBuf.readUInt16(ref wLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurPhysicalPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wPreLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
