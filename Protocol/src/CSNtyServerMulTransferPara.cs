using tsf4g_tdr_csharp;

namespace Protocol
{
    // Racer sync relayed through the server: sender, target UIDs, then wDataLen bytes of a packed irTransferPackage.
    public class CSNtyServerMulTransferPara
    {
        public uint dwSrcUID;
        public byte bPlayerNum;
        public uint[] UID;
        public ushort wDataLen;
        public byte[] szTransData;

        /// <summary>
        /// UID holds at most 64 targets and szTransData 512 bytes; bPlayerNum and wDataLen must
        /// stay within these sizes.
        /// </summary>
        public CSNtyServerMulTransferPara()
        {
            UID = new uint[64];
            szTransData = new byte[512];
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets nothing: every field keeps its current value, unlike the message types whose
        /// construct zeroes their fields.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeUInt32(dwSrcUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = destBuf.writeUInt8(bPlayerNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Only the first bPlayerNum UID entries are sent, so UID may be shorter than 64 but
            // never shorter than the count; a count of zero needs no array.
            if (64 < bPlayerNum || (0 < bPlayerNum && (UID == null || UID.Length < bPlayerNum))) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            for (int i = 0; i < bPlayerNum; i++)
            {
                ret = destBuf.writeUInt32(UID[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = destBuf.writeUInt16(wDataLen); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The length travels as 16 bits, but may not exceed the 512-byte buffer.
            if (512 < wDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            ret = destBuf.writeCString(szTransData, wDataLen); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readUInt32(ref dwSrcUID); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = srcBuf.readUInt8(ref bPlayerNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            if (64 < bPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // Replaces a missing or short array, so indices up to 63 are valid before the count
            // read from the wire is used.
            if (UID == null || UID.Length < 64) UID = new uint[64];
            for (int i = 0; i < bPlayerNum; i++)
            {
                ret = srcBuf.readUInt32(ref UID[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = srcBuf.readUInt16(ref wDataLen); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            if (512 < wDataLen) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            ret = srcBuf.readCString(ref szTransData, wDataLen); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }
    }
}
