using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetNobleLevelInfo, server to client.
    public class CSResGetNobleLevelInfoPara
    {
        public PromptInfo stResultInfo;
        public byte bNobleLevel;
        /// <summary>
        /// The two level/value pairs are sent as byte, uint32, byte, uint32: 1 + 4 + 1 + 4 = 10
        /// bytes after the result info.
        /// </summary>
        public uint dwNobleAccSaveValue;
        public byte bDriftNobleLevel;
        public uint dwDriftNobleAccSaveValue;

        public CSResGetNobleLevelInfoPara()
        {
            stResultInfo = new PromptInfo();
        }

        public static readonly uint BASEVERSION = 244;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The plain fields are only zeroed here. The constructor leaves them at the C#
            // default, which is also 0.
            bNobleLevel = 0;
            dwNobleAccSaveValue = 0;
            bDriftNobleLevel = 0;
            dwDriftNobleAccSaveValue = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or anything above 714, becomes 714. Anything below 244 is rejected on
            // the next line.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The order must match unpack exactly, because swapping two fields shifts every
                // later one. A failed write returns at once, with the earlier fields already in
                // destBuf.
                ret = destBuf.writeUInt8(bNobleLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwNobleAccSaveValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bDriftNobleLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwDriftNobleAccSaveValue);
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
                // Reads mirror pack. If a read fails, the fields before it hold new values and the
                // later ones keep their old values.
                ret = srcBuf.readUInt8(ref bNobleLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwNobleAccSaveValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bDriftNobleLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDriftNobleAccSaveValue);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
