using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request MatchFriendLastWorldRank, client to server.
    public class CSReqMatchFriendLastWorldRankPara
    {
        public uint dwTimestamp;
        public ushort wFriendNum;
        /// <summary>
        /// Fixed capacity of 100 entries; only the first wFriendNum entries go on the wire.
        /// </summary>
        public uint[] FriendUID;

        public CSReqMatchFriendLastWorldRankPara()
        {
            FriendUID = new uint[100];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwTimestamp = 0;
            wFriendNum = 0;
            Array.Clear(FriendUID, 0, FriendUID.Length);
            return ret;
        }

        /// <summary>
        /// Layout is a 4-byte timestamp, a 2-byte count, then one 4-byte UID per friend; 3 friends
        /// give 4+2+12 = 18 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwTimestamp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wFriendNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is checked against the 100-entry array before the loop indexes
                // FriendUID.
                if (100 < wFriendNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wFriendNum; i++)
                {
                    ret = destBuf.writeUInt32(FriendUID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwTimestamp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wFriendNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A received count above 100 is rejected before any UID is read, so FriendUID is
                // never written past its end.
                if (100 < wFriendNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Entries beyond wFriendNum keep whatever they held before this call.
                for (int i = 0; i < (int)wFriendNum; i++)
                {
                    ret = srcBuf.readUInt32(ref FriendUID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
