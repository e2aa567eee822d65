using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetGuildList, server to client.
    public class CSResGetGuildList
    {
        public PromptInfo stResultInfo;
        public byte bListType;
        public byte bGuildNum;
        public GuildBriefInfo[] astBriefInfo;
        public GuildBriefInfo stMyInfo;
        public uint dwMyRank;

        public CSResGetGuildList()
        {
            stResultInfo = new PromptInfo();
            // The capacity of 32 caps how many entries can be packed or unpacked. bGuildNum is a
            // byte and can hold up to 255, so it is checked against 32 separately.
            astBriefInfo = new GuildBriefInfo[32];
            for (int i = 0; i < 32; i++) astBriefInfo[i] = new GuildBriefInfo();
            stMyInfo = new GuildBriefInfo();
        }

        /// <summary>
        /// pack and unpack reject a cutVer below 500. A cutVer of 0, or anything above 714, becomes
        /// 714.
        /// </summary>
        public static readonly uint BASEVERSION = 500;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bListType = 0;
            bGuildNum = 0;
            // Resets all 32 slots, not just the first bGuildNum, so no entry keeps stale data.
            for (int i = 0; i < 32; i++)
            {
                ret = astBriefInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stMyInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwMyRank = 0;
            return ret;
        }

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
                ret = destBuf.writeUInt8(bListType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bGuildNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Only the first bGuildNum entries go on the wire. A count of 33 or more returns
                // an error instead of indexing past the array.
                if (32 < bGuildNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bGuildNum; i++)
                {
                    ret = astBriefInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stMyInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwMyRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads fields in the order pack writes them. On any error it returns at once, so earlier
        /// fields are set and later ones keep their old values.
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
                ret = srcBuf.readUInt8(ref bListType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bGuildNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < bGuildNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Entries at index bGuildNum and above keep whatever they held before this call.
                for (int i = 0; i < (int)bGuildNum; i++)
                {
                    ret = astBriefInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stMyInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwMyRank);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
