using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request DriftStartRound, client to server.
    public class CSReqDriftStartRound
    {
        /// <summary>
        /// Layout: two bytes, a ushort, the count byte bMyCarNum, that many ulongs, then
        /// dwSequence. With 3 cars, pack writes 1+1+2+1+3*8+4 = 33 bytes.
        /// </summary>
        public byte bRoundType;
        public byte bRoundSubType;
        public ushort wRoundID;
        public byte bMyCarNum;
        public ulong[] MyCarInstanceID;
        public uint dwSequence;

        public CSReqDriftStartRound()
        {
            // Fixed capacity of 100. The count checks in pack and unpack depend on this size.
            MyCarInstanceID = new ulong[100];
        }

        public static readonly uint BASEVERSION = 600;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bRoundType = 0;
            bRoundSubType = 0;
            wRoundID = 0;
            bMyCarNum = 0;
            // Clears the existing array in place rather than reallocating it.
            Array.Clear(MyCarInstanceID, 0, MyCarInstanceID.Length);
            dwSequence = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bRoundType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bRoundSubType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wRoundID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bMyCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A count above 100 is rejected here. The count byte is already in destBuf by
                // then, so the buffer holds a partial message.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only the first bMyCarNum entries go on the wire. A count of 0 writes no IDs at
                // all.
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = destBuf.writeUInt64(MyCarInstanceID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwSequence);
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
                ret = srcBuf.readUInt8(ref bRoundType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bRoundSubType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wRoundID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bMyCarNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked before any ID is read, so a count from the peer can never index past the
                // 100 slots.
                if (100 < bMyCarNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots from bMyCarNum onward keep whatever they held before. Call construct first
                // if stale IDs matter.
                for (int i = 0; i < (int)bMyCarNum; i++)
                {
                    ret = srcBuf.readUInt64(ref MyCarInstanceID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwSequence);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
