using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetFriendList, server to client.
    public class CSResGetFriendListPara
    {
        public PromptInfo stResultInfo;
        public DataVersion stNewVersion;
        public byte bByIncrement;
        public ushort wAddNum;
        public FriendDetailInfo[] astAddInfo;
        public ushort wUpdateNum;
        public FriendDetailInfo[] astUpdateInfo;
        public ushort wDelNum;
        /// <summary>
        /// Holds up to 100 ids, and only the first wDelNum are sent.
        /// </summary>
        public uint[] DelUID;
        public uint dwTimeToClear;
        public byte bNeedWeekSummary;
        public ushort wLastWeekRank;
        public ushort wDFLastWeekRank;
        public ushort wStarLastWeekRank;
        public ushort wRelayLastWeekRank;
        public ushort wRemainFriendFundNum;
        public ushort wMaxFriendFundNum;
        public uint dwMinFriendFundScore;

        /// <summary>
        /// The add and update arrays hold 32 entries each and DelUID holds 100. These sizes bound
        /// wAddNum, wUpdateNum and wDelNum.
        /// </summary>
        public CSResGetFriendListPara()
        {
            stResultInfo = new PromptInfo();
            stNewVersion = new DataVersion();
            astAddInfo = new FriendDetailInfo[32];
            for (int i = 0; i < 32; i++) astAddInfo[i] = new FriendDetailInfo();
            astUpdateInfo = new FriendDetailInfo[32];
            for (int i = 0; i < 32; i++) astUpdateInfo[i] = new FriendDetailInfo();
            // A uint array starts zeroed, so it needs no per-element allocation.
            DelUID = new uint[100];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A failure here returns before any count or list below is reset.
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stNewVersion.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bByIncrement = 0;
            wAddNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astAddInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            wUpdateNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astUpdateInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            wDelNum = 0;
            // Zeroes all 100 ids, not only the first wDelNum.
            Array.Clear(DelUID, 0, DelUID.Length);
            dwTimeToClear = 0;
            bNeedWeekSummary = 0;
            wLastWeekRank = 0;
            wDFLastWeekRank = 0;
            wStarLastWeekRank = 0;
            wRelayLastWeekRank = 0;
            wRemainFriendFundNum = 0;
            wMaxFriendFundNum = 0;
            dwMinFriendFundScore = 0;
            return ret;
        }

        /// <summary>
        /// Layout is prompt, version, increment flag, three count-prefixed lists (adds, updates,
        /// deleted ids), then a 21-byte tail of 4 + 1 + 6×2 + 4. For example, 3 adds, 0 updates and
        /// 2 deletes give three add entries, a zero count, and 8 id bytes. unpack reads the same
        /// sequence.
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
                ret = stNewVersion.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bByIncrement);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wAddNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // wAddNum is 16-bit, so up to 65535 encodes, but only 0 to 32 pass. A larger value
                // stops packing after its count is written.
                if (32 < wAddNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wAddNum; i++)
                {
                    ret = astAddInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt16(wUpdateNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The same 32 limit applies to updates and is checked separately from adds.
                if (32 < wUpdateNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wUpdateNum; i++)
                {
                    ret = astUpdateInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt16(wDelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Ids go out as 4 bytes each, so 100 ids add 400 bytes plus the 2-byte count.
                if (100 < wDelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wDelNum; i++)
                {
                    ret = destBuf.writeUInt32(DelUID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // The fixed tail starts here. Its widths and order must match unpack exactly.
                ret = destBuf.writeUInt32(dwTimeToClear);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedWeekSummary);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wDFLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wStarLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wRelayLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wRemainFriendFundNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wMaxFriendFundNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwMinFriendFundScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // BASEVERSION is 1, so only the clamp above has any effect.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stNewVersion.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bByIncrement);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wAddNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Each count is checked before its loop, so indexing stays inside the 32-entry
                // array.
                if (32 < wAddNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wAddNum; i++)
                {
                    // Entries at wAddNum and above keep whatever they held.
                    ret = astAddInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt16(ref wUpdateNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < wUpdateNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wUpdateNum; i++)
                {
                    ret = astUpdateInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt16(ref wDelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count over 100 fails with the add and update lists already read into this
                // object.
                if (100 < wDelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wDelNum; i++)
                {
                    // Reads into DelUID in place, and ids past wDelNum are left unchanged.
                    ret = srcBuf.readUInt32(ref DelUID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // The tail reads must follow the id list in the same widths pack used.
                ret = srcBuf.readUInt32(ref dwTimeToClear);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedWeekSummary);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wDFLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wStarLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wRelayLastWeekRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wRemainFriendFundNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wMaxFriendFundNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwMinFriendFundScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
