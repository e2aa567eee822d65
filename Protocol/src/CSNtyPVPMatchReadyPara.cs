using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Notification PVPMatchReady, server to client.
    public class CSNtyPVPMatchReadyPara
    {
        public PlayerVisibleBaseInfoForPVPMatch stRivalInfo;
        public PVPMatchVersion stPVPMatchVersion;

        public CSNtyPVPMatchReadyPara()
        {
            stRivalInfo = new PlayerVisibleBaseInfoForPVPMatch();
            stPVPMatchVersion = new PVPMatchVersion();
        }

        /// <summary>
        /// Oldest and newest protocol versions this layout supports; pack and unpack refuse a
        /// cutVer below BASEVERSION.
        /// </summary>
        public static readonly uint BASEVERSION = 42;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stRivalInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stPVPMatchVersion.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Zero or anything newer than CURRVERSION means current: 0 or 900 both become 714,
            // while 41 is refused on the next line.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stRivalInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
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
                // Must follow the pack order, rival info first, then version.
                ret = stRivalInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPVPMatchVersion.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
