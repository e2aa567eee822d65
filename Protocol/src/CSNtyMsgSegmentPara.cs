using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification MsgSegment, server to client.
    public class CSNtyMsgSegmentPara
    {
        /// <summary>
        /// The header is dwSequenceID, bCurIdx, bTotalNum, dwDataLen: 4 + 1 + 1 + 4 = 10 bytes,
        /// followed by dwDataLen raw bytes of szData. A 300-byte payload therefore packs to 310
        /// bytes.
        /// </summary>
        public uint dwSequenceID;
        public byte bCurIdx;
        public byte bTotalNum;
        public uint dwDataLen;
        public byte[] szData;

        public CSNtyMsgSegmentPara()
        {
            // 51200 is the payload ceiling checked against dwDataLen in both directions.
            szData = new byte[51200];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwSequenceID = 0;
            bCurIdx = 0;
            bTotalNum = 0;
            dwDataLen = 0;
            Array.Clear(szData, 0, szData.Length);
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwSequenceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bCurIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bTotalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwDataLen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The length field is already written when this check fails. bCurIdx and bTotalNum
                // are carried without any check of one against the other.
                if (51200 < dwDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwDataLen; i++)
                {
                    ret = destBuf.writeUInt8(szData[i]);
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
                ret = srcBuf.readUInt32(ref dwSequenceID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bCurIdx);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bTotalNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDataLen);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Bytes past dwDataLen keep their previous contents. szData is not cleared here
                // and carries no terminator.
                if (51200 < dwDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwDataLen; i++)
                {
                    ret = srcBuf.readUInt8(ref szData[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
