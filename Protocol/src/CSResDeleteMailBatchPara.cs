using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response DeleteMailBatch, server to client.
    public class CSResDeleteMailBatchPara
    {
        public PromptInfo stResultInfo;
        public byte bAttachAwardNum;
        public AwardInfo[] astAttachAward;
        public byte bType;

        public CSResDeleteMailBatchPara()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are allocated up front, so pack and unpack can index any slot below
            // the count without a null check. construct resets these instances in place rather
            // than replacing them.
            astAttachAward = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astAttachAward[i] = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bAttachAwardNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astAttachAward[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bType = 0;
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
                ret = destBuf.writeUInt8(bAttachAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is a byte and can hold up to 255, but the array has only 100 slots.
                // Values from 101 to 255 fail here instead of indexing past the end. The count
                // byte was already written, so destBuf is left partly filled, as it is after any
                // error return.
                if (100 < bAttachAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bAttachAwardNum entries go on the wire. A count of 3 sends three
                // AwardInfo and nothing for slots 3 to 99.
                for (int i = 0; i < (int)bAttachAwardNum; i++)
                {
                    ret = astAttachAward[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // In this message bType follows the awards. CSResDeleteMailPara puts it before the
                // count, so the two layouts cannot be read with each other's code.
                ret = destBuf.writeUInt8(bType);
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
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bAttachAwardNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bAttachAwardNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots at or past the count keep whatever they held before. Call construct first
                // when reusing an instance.
                for (int i = 0; i < (int)bAttachAwardNum; i++)
                {
                    ret = astAttachAward[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
