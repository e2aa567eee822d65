using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification ItemOverdue, server to client.
    public class CSNtyItemOverduePara
    {
        /// <summary>
        /// Number of valid leading entries in ItemID, at most 100.
        /// </summary>
        public ushort wItemNum;
        public uint[] ItemID;

        public CSNtyItemOverduePara()
        {
            ItemID = new uint[100];
        }

        public static readonly uint BASEVERSION = 21;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            wItemNum = 0;
            Array.Clear(ItemID, 0, ItemID.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt16(wItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is checked after the count is written. Wire size is 2 + 4 × wItemNum bytes:
                // three items take 14 bytes, and the full 100 take 402.
                if (100 < wItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wItemNum; i++)
                {
                    ret = destBuf.writeUInt32(ItemID[i]);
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
                ret = srcBuf.readUInt16(ref wItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Entries past the received count keep their earlier values, because unpack does
                // not clear them.
                for (int i = 0; i < (int)wItemNum; i++)
                {
                    ret = srcBuf.readUInt32(ref ItemID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
