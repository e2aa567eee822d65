using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetTaskList, server to client.
    public class CSResGetTaskListPara
    {
        public PromptInfo stResultInfo;
        public byte bTaskNum;
        /// <summary>
        /// 32 slots. bTaskNum is a byte, so values from 33 to 255 are representable but rejected.
        /// </summary>
        public TaskInfoForClient[] astTaskInfoForClient;

        public CSResGetTaskListPara()
        {
            stResultInfo = new PromptInfo();
            astTaskInfoForClient = new TaskInfoForClient[32];
            // All 32 slots are allocated here because construct, pack and unpack use them by
            // index.
            for (int i = 0; i < 32; i++) astTaskInfoForClient[i] = new TaskInfoForClient();
        }

        /// <summary>
        /// With a base of 1 the too-small check never fails; a cutVer of 0 is clamped to 714 first.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bTaskNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astTaskInfoForClient[i].construct();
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
                ret = destBuf.writeUInt8(bTaskNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked before the loop, so a count above 32 fails instead of reading past the
                // array.
                if (32 < bTaskNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bTaskNum; i++)
                {
                    ret = astTaskInfoForClient[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bTaskNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The received count is bounded the same way. Entries beyond bTaskNum are not read
                // and keep whatever they held, so call construct to clear them.
                if (32 < bTaskNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bTaskNum; i++)
                {
                    ret = astTaskInfoForClient[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
