using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetBatchNamePortrait, server to client.
    public class CSResGetBatchNamePortrait
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// Number of leading astUserNamePortrait entries on the wire. It must be at most 32.
        /// </summary>
        public byte bUIDNum;
        public UserNamePortrait[] astUserNamePortrait;

        public CSResGetBatchNamePortrait()
        {
            stResultInfo = new PromptInfo();
            astUserNamePortrait = new UserNamePortrait[32];
            for (int i = 0; i < 32; i++) astUserNamePortrait[i] = new UserNamePortrait();
        }

        /// <summary>
        /// Version floor is 500. A clamped cutVer below it makes pack and unpack return
        /// TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 500;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bUIDNum = 0;
            // Resets all 32 slots whatever bUIDNum is.
            for (int i = 0; i < 32; i++)
            {
                ret = astUserNamePortrait[i].construct();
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
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bUIDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count of 33 or more fails before any entry is packed. Otherwise entries 0 to
                // bUIDNum-1 are written in index order.
                if (32 < bUIDNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUIDNum; i++)
                {
                    ret = astUserNamePortrait[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bUIDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Refuses a wire count over 32 before indexing. Slots past the count keep their
                // earlier contents.
                if (32 < bUIDNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUIDNum; i++)
                {
                    ret = astUserNamePortrait[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
