using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetBatchNamePortrait, client to server.
    public class CSReqGetBatchNamePortrait
    {
        public byte bUIDNum;
        public uint[] UIDList;

        public CSReqGetBatchNamePortrait()
        {
            // Capacity is fixed at 100 entries; bUIDNum says how many are in use.
            UIDList = new uint[100];
        }

        public static readonly uint BASEVERSION = 500;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bUIDNum = 0;
            Array.Clear(UIDList, 0, UIDList.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bUIDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is a byte and can reach 255, so it is checked against the 100-entry
                // array before indexing.
                if (100 < bUIDNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bUIDNum entries go on the wire, so 3 ids give 1 + 3*4 = 13 bytes.
                for (int i = 0; i < (int)bUIDNum; i++)
                {
                    ret = destBuf.writeUInt32(UIDList[i]);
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
                ret = srcBuf.readUInt8(ref bUIDNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This bound must come before the loop, or a count above 100 would index past
                // UIDList.
                if (100 < bUIDNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots at or past the new count are not touched and keep their earlier values.
                for (int i = 0; i < (int)bUIDNum; i++)
                {
                    ret = srcBuf.readUInt32(ref UIDList[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
