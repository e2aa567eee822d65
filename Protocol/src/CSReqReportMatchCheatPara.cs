using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request ReportMatchCheat, client to server.
    public class CSReqReportMatchCheatPara
    {
        /// <summary>
        /// Sent in declaration order: five 4-byte values, then one 8-byte value, 28 bytes before
        /// stPVPMatchVersion.
        /// </summary>
        public uint dwMatchID;
        public uint dwRivalUID;
        public uint dwPVPMatchID;
        public uint dwCarID;
        public uint dwRacerID;
        public ulong ullEnlareRivalScore;
        public PVPMatchVersion stPVPMatchVersion;

        /// <summary>
        /// The nested version struct is created here so construct, pack and unpack can use it
        /// without a null check.
        /// </summary>
        public CSReqReportMatchCheatPara()
        {
            stPVPMatchVersion = new PVPMatchVersion();
        }

        /// <summary>
        /// Versions below 33 are refused; 0 or anything above 714 is treated as 714.
        /// </summary>
        public static readonly uint BASEVERSION = 33;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwMatchID = 0;
            dwRivalUID = 0;
            dwPVPMatchID = 0;
            dwCarID = 0;
            dwRacerID = 0;
            ullEnlareRivalScore = 0;
            // The nested reset result is passed back, so a failure there fails the whole reset.
            ret = stPVPMatchVersion.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRivalUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPVPMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCarID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRacerID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullEnlareRivalScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The normalized cutVer is handed down, so the nested struct is packed at the same
                // version as this one.
                ret = stPVPMatchVersion.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt32(ref dwMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRivalUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPVPMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCarID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRacerID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullEnlareRivalScore);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Must stay last, mirroring pack; reordering either side shifts every following
                // value on the wire.
                ret = stPVPMatchVersion.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
