using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification GuildMsg, server to client.
    public class CSNtyGuildMsg
    {
        public byte bMsgNum;
        public GuildNtyMsg[] astGuildNtyMsg;

        /// <summary>
        /// All 32 slots are allocated up front, so pack and unpack can index them without null
        /// checks.
        /// </summary>
        public CSNtyGuildMsg()
        {
            astGuildNtyMsg = new GuildNtyMsg[32];
            for (int i = 0; i < 32; i++) astGuildNtyMsg[i] = new GuildNtyMsg();
        }

        public static readonly uint BASEVERSION = 500;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bMsgNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astGuildNtyMsg[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The count byte is written before the bound check below. A count above 32
                // therefore returns TDR_ERR_REFER_SURPASS_COUNT after one byte has already gone
                // into destBuf.
                ret = destBuf.writeUInt8(bMsgNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < bMsgNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bMsgNum entries are packed. A count of 0 sends just the count
                // byte.
                for (int i = 0; i < (int)bMsgNum; i++)
                {
                    ret = astGuildNtyMsg[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bMsgNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (32 < bMsgNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots at or beyond the received count keep whatever they held before. unpack
                // does not reset them.
                for (int i = 0; i < (int)bMsgNum; i++)
                {
                    ret = astGuildNtyMsg[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
