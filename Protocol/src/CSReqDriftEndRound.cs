using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request DriftEndRound, client to server.
    public class CSReqDriftEndRound
    {
        /// <summary>
        /// Wire layout is bEndGameReason (1 byte), then dwClientTime (4 bytes), then the nested
        /// DriftEndGameData.
        /// </summary>
        public byte bEndGameReason;
        public uint dwClientTime;
        public DriftEndGameData stDriftEndGameData;

        public CSReqDriftEndRound()
        {
            // Allocated here so construct, pack and unpack can use it without a null check.
            stDriftEndGameData = new DriftEndGameData();
        }

        public static readonly uint BASEVERSION = 600;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            bEndGameReason = 0;
            dwClientTime = 0;
            // The nested error is returned unchanged. The two scalars above are already zeroed by
            // then.
            ret = stDriftEndGameData.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt8(bEndGameReason);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwClientTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Passes the clamped cutVer down, so a caller's 0 reaches the nested struct as
                // CURRVERSION.
                ret = stDriftEndGameData.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// On a read error this returns at once. Fields read so far are overwritten, and the rest
        /// keep their earlier values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt8(ref bEndGameReason);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwClientTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftEndGameData.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
