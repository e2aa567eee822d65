using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetTaskList, client to server.
    public class CSReqGetTaskListPara
    {
        public byte bClientTaskInfoNum;
        /// <summary>
        /// There are always 100 slots, filled in the constructor. Only the first bClientTaskInfoNum
        /// entries are sent or read.
        /// </summary>
        public ClientTaskInfo[] astClientTaskInfo;

        public CSReqGetTaskListPara()
        {
            astClientTaskInfo = new ClientTaskInfo[100];
            for (int i = 0; i < 100; i++) astClientTaskInfo[i] = new ClientTaskInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bClientTaskInfoNum = 0;
            // This resets all 100 entries, not just the counted ones, and stops at the first entry
            // whose construct fails.
            for (int i = 0; i < 100; i++)
            {
                ret = astClientTaskInfo[i].construct();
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
                ret = destBuf.writeUInt8(bClientTaskInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count byte can reach 255 but the array holds 100, so larger counts are
                // refused before indexing past the end.
                if (100 < bClientTaskInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bClientTaskInfoNum; i++)
                {
                    // Each entry gets the clamped cutVer, so nested entries see 714 when the
                    // caller passed 0.
                    ret = astClientTaskInfo[i].pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bClientTaskInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is already stored when this check fails, so bClientTaskInfoNum can
                // exceed 100 afterwards. Slots past the count keep whatever an earlier unpack left
                // there.
                if (100 < bClientTaskInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bClientTaskInfoNum; i++)
                {
                    ret = astClientTaskInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
