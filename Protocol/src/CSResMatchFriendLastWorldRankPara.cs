using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response MatchFriendLastWorldRank, server to client.
    public class CSResMatchFriendLastWorldRankPara
    {
        public PromptInfo stResultInfo;
        public uint dwTimestamp;
        public ushort wFriendNum;
        public FriendWRData[] astFriendWRData;

        public CSResMatchFriendLastWorldRankPara()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are allocated up front so unpack can fill them in place. Only the
            // first wFriendNum slots are sent.
            astFriendWRData = new FriendWRData[100];
            for (int i = 0; i < 100; i++) astFriendWRData[i] = new FriendWRData();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwTimestamp = 0;
            wFriendNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astFriendWRData[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Field order is the wire layout and must match unpack exactly, since no field tags are
        /// sent.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTimestamp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count comes before the entries: two friends go out as the uint16 2 followed
                // by two FriendWRData records.
                ret = destBuf.writeUInt16(wFriendNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // wFriendNum is a ushort but is capped at 100, the array size. The count is
                // already in destBuf when this check fails, so the buffer holds a partial message.
                if (100 < wFriendNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wFriendNum; i++)
                {
                    ret = astFriendWRData[i].pack(ref destBuf, cutVer);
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
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTimestamp);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wFriendNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This check runs before any entry is read, so a count above 100 never indexes
                // past the array. Slots beyond wFriendNum are not reset and keep their earlier
                // contents.
                if (100 < wFriendNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wFriendNum; i++)
                {
                    ret = astFriendWRData[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
