using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response Login, server to client.
    public class CSResLoginPara
    {
        public PromptInfo stResultInfo;
        public byte bNeedUpdateIPList;
        public IPListInfo stIPListInfo;
        public DomainListInfo stDomainListInfo;
        /// <summary>
        /// Zero-terminated text held in a 256-byte buffer, so at most 255 bytes come before the
        /// terminator.
        /// </summary>
        public byte[] szSvrInfo;
        public PlayerID stPlayerID;
        public uint dwClientCloseTag;
        public uint dwLoginCount;
        public uint dwFlag;
        public byte bLanguage;
        public byte bCountry;
        public uint dwLatestVersionMajor;
        public uint dwLatestVersionMinor;
        public ulong ullServerTime;
        /// <summary>
        /// Sent as a plain byte. stLoginSpecifiedWorldInfo is packed and unpacked whatever this
        /// flag holds.
        /// </summary>
        public byte bHasLoginSpecifiedWorldInfo;
        public IPListInfo stLoginSpecifiedWorldInfo;
        public byte bNeedUpdateCDNFileNum;
        /// <summary>
        /// Capacity is 32. Only the first bNeedUpdateCDNFileNum entries go on the wire.
        /// </summary>
        public CDNFileInfo[] astCDNFileInfo;

        /// <summary>
        /// Buffers and arrays are allocated at full size here, so construct and unpack only ever
        /// fill them in place.
        /// </summary>
        public CSResLoginPara()
        {
            stResultInfo = new PromptInfo();
            stIPListInfo = new IPListInfo();
            stDomainListInfo = new DomainListInfo();
            szSvrInfo = new byte[256];
            stPlayerID = new PlayerID();
            stLoginSpecifiedWorldInfo = new IPListInfo();
            astCDNFileInfo = new CDNFileInfo[32];
            for (int i = 0; i < 32; i++) astCDNFileInfo[i] = new CDNFileInfo();
        }

        /// <summary>
        /// A base of 1 means the too-small check never fires, since 0 becomes 714 before it.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Clears szSvrInfo in place rather than replacing it, so no stale text survives. All 32
        /// CDN entries are reset whatever the count holds.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateIPList = 0;
            ret = stIPListInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stDomainListInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            Array.Clear(szSvrInfo, 0, szSvrInfo.Length);
            ret = stPlayerID.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwClientCloseTag = 0;
            dwLoginCount = 0;
            dwFlag = 0;
            bLanguage = 0;
            bCountry = 0;
            dwLatestVersionMajor = 0;
            dwLatestVersionMinor = 0;
            ullServerTime = 0;
            bHasLoginSpecifiedWorldInfo = 0;
            ret = stLoginSpecifiedWorldInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateCDNFileNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astCDNFileInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// The order below is the wire layout and must match unpack field for field. On failure,
        /// bytes already written stay in the buffer.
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
                ret = destBuf.writeUInt8(bNeedUpdateIPList);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stIPListInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDomainListInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Reserve 4 bytes for the length prefix now and remember where they are. They are
                // filled in once the string's size is known.
                int countOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                int begin = destBuf.getUsedSize();
                int len = TdrTypeUtil.cstrlen(szSvrInfo);
                // 256 bytes of text would leave no room for the terminator when read back. 255
                // bytes gives a prefix of 256, the largest unpack accepts.
                if (len >= 256) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                ret = destBuf.writeCString(szSvrInfo, len);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The terminator counts toward the prefix, so the prefix is the text length plus
                // 1. For example, "abc" gives 4.
                ret = destBuf.writeUInt8((byte)0);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // Writes into the reserved slot at countOff, not at the end of the buffer.
                ret = destBuf.writeUInt32((uint)(destBuf.getUsedSize() - begin), countOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPlayerID.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwClientCloseTag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwLoginCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCountry);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwLatestVersionMajor);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwLatestVersionMinor);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullServerTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bHasLoginSpecifiedWorldInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stLoginSpecifiedWorldInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateCDNFileNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A byte count can reach 255 but the array holds 32. The count is already written
                // when this fails.
                if (32 < bNeedUpdateCDNFileNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bNeedUpdateCDNFileNum; i++)
                {
                    ret = astCDNFileInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads in exactly the order pack writes. A failure partway leaves earlier fields
        /// overwritten and later ones unchanged.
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
                ret = srcBuf.readUInt8(ref bNeedUpdateIPList);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stIPListInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDomainListInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The prefix must fit the remaining input and the 256-byte buffer, and must cover
                // at least the terminator. All of this is checked before any bytes are copied.
                uint size = 0;
                ret = srcBuf.readUInt32(ref size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                if ((int)size > srcBuf.getLeftSize()) return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
                if ((int)size > szSvrInfo.GetLength(0)) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                if (size < 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                ret = srcBuf.readCString(ref szSvrInfo, (int)size);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                // The last byte must be the terminator, and no earlier zero byte may cut the text
                // short. For example, prefix 4 with "ab" plus two zero bytes is rejected.
                if (szSvrInfo[size - 1] != (byte)0) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                if (size != TdrTypeUtil.cstrlen(szSvrInfo) + 1) return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            {
                ret = stPlayerID.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwClientCloseTag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwLoginCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCountry);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwLatestVersionMajor);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwLatestVersionMinor);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullServerTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasLoginSpecifiedWorldInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stLoginSpecifiedWorldInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateCDNFileNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Counts above 32 are refused before indexing. bNeedUpdateCDNFileNum keeps the
                // value just read.
                if (32 < bNeedUpdateCDNFileNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bNeedUpdateCDNFileNum; i++)
                {
                    // Entries at or past the count keep their previous contents.
                    ret = astCDNFileInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
