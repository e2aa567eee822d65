using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request SendOpenPlatTips, client to server.
    public class CSReqSendOpenPlatTipsPara
    {
        /// <summary>
        /// The wire format carries no field tags, so pack and unpack must keep the same field
        /// order.
        /// </summary>
        public ushort wID;
        public uint dwFriendUID;
        public byte bIsBroadcast;
        public byte[] szFriendName;
        public byte bFriendLanguage;
        public uint dwCarID;
        public uint dwWeaponID;

        public CSReqSendOpenPlatTipsPara()
        {
            // This fixed 256-byte buffer holds a NUL-terminated name, so at most 255 characters
            // fit.
            szFriendName = new byte[256];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes every field and clears the whole name buffer, which is kept rather than
        /// reallocated.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            wID = 0;
            dwFriendUID = 0;
            bIsBroadcast = 0;
            Array.Clear(szFriendName, 0, szFriendName.Length);
            bFriendLanguage = 0;
            dwCarID = 0;
            dwWeaponID = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or one above CURRVERSION, is taken as 714, so 0 and 900 behave alike.
            // Only the BASEVERSION check can reject it, and no field here depends on the version.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt16(wID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsBroadcast);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The name goes out as a 4-byte length placeholder, the name bytes and a NUL,
                // after which the length is written back at countOff. For "Ann" that length is 3 +
                // 1 = 4, so the field takes 8 bytes.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szFriendName);
                // A length of 256 would leave no room for the terminator in a 256-byte buffer on
                // the reading side.
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szFriendName, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bFriendLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCarID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwWeaponID);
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
                ret = srcBuf.readUInt16(ref wID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bIsBroadcast);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The declared size is checked against the remaining input and the 256-byte buffer
                // before anything is copied. A size of 0 is rejected because even an empty name
                // carries its NUL.
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szFriendName.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szFriendName, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The last byte must be the NUL and no earlier NUL may appear, so size must equal
                // the string length plus one. "Ann" needs size 4, and a size of 6 with a NUL
                // inside fails.
                if (szFriendName[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szFriendName) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                ret = srcBuf.readUInt8(ref bFriendLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCarID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwWeaponID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
