using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request ResetAndLockJewelAttri, client to server.
    public class CSReqResetAndLockJewelAttriPara
    {
        /// <summary>
        /// Wire layout follows declaration order: 8 + 4*4 + 8 + 1 + 1 = 34 bytes per message.
        /// </summary>
        public ulong ullInstanceID;
        public uint dwJewelID;
        public uint dwVersion;
        public uint dwConsumeGold;
        public uint dwConsumeTrophy;
        public ulong ullConsumeJewelInsID;
        public byte bLockAttriFlag;
        public byte bResetAttriFlag;

        /// <summary>
        /// There are no arrays or nested structs, so the constructor has nothing to allocate;
        /// construct does the reset.
        /// </summary>
        public CSReqResetAndLockJewelAttriPara()
        {
        }

        /// <summary>
        /// Only cutVer 0 or 170 through 714 is accepted; 0 and values above 714 become 714.
        /// </summary>
        public static readonly uint BASEVERSION = 170;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ullInstanceID = 0;
            dwJewelID = 0;
            dwVersion = 0;
            dwConsumeGold = 0;
            dwConsumeTrophy = 0;
            ullConsumeJewelInsID = 0;
            bLockAttriFlag = 0;
            bResetAttriFlag = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // Each write ends the method at the first error, and later fields are not written.
                ret = destBuf.writeUInt64(ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwJewelID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullConsumeJewelInsID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bLockAttriFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bResetAttriFlag);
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
                // Reads must keep the order and widths of pack; swapping an 8-byte field with a
                // 4-byte one would misplace every value after it.
                ret = srcBuf.readUInt64(ref ullInstanceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwJewelID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumeTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullConsumeJewelInsID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The two flags are single bytes; only their low 8 bits exist on the wire.
                ret = srcBuf.readUInt8(ref bLockAttriFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bResetAttriFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
