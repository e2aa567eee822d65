using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request FriendRelayBind, client to server.
    public class CSReqFriendRelayBindPara
    {
        /// <summary>
        /// Wire layout is dwFriendUID (4 bytes), wMode (2), then wRelayTime (2), eight bytes total.
        /// Unpack must read in the same order.
        /// </summary>
        public uint dwFriendUID;
        public ushort wMode;
        /// <summary>
        /// Both fields are 16-bit, so mode and relay time are limited to 0..65535.
        /// </summary>
        public ushort wRelayTime;

        public CSReqFriendRelayBindPara()
        {
        }

        public static readonly uint BASEVERSION = 71;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwFriendUID = 0;
            wMode = 0;
            wRelayTime = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Peers with a cut version from 1 to 70 are refused. A 0 is treated as current, not as
            // old.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wRelayTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // If a later read fails, the fields read before it already hold the new input.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wRelayTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
