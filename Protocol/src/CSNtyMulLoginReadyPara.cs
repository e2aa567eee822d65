using tsf4g_tdr_csharp;

namespace Protocol
{
    // All racers logged in: their TCP/UDP state and addresses for P2P.
    public class CSNtyMulLoginReadyPara
    {
        /// <summary>
        /// Wire layout is one count byte, then that many PlayerUDPInfo records. Only the first
        /// bPlayerNum slots are sent.
        /// </summary>
        public byte bPlayerNum;
        public PlayerUDPInfo[] astPlayerUDPInfo;

        public CSNtyMulLoginReadyPara()
        {
            // The capacity of 64 matches the bound checked in pack and unpack.
            astPlayerUDPInfo = new PlayerUDPInfo[64];
            for (int i = 0; i < 64; i++) astPlayerUDPInfo[i] = new PlayerUDPInfo();
        }

        public static readonly uint BASEVERSION = 265;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = destBuf.writeUInt8(bPlayerNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // A count above 64 returns TDR_ERR_REFER_SURPASS_COUNT.
            if (64 < bPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            for (int i = 0; i < bPlayerNum; i++)
            {
                ret = astPlayerUDPInfo[i].pack(ref destBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readUInt8(ref bPlayerNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Counts over 64 are rejected before any indexing, so the 64-slot array is never
            // overrun.
            if (64 < bPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            for (int i = 0; i < bPlayerNum; i++)
            {
                // Slots a caller set to null are recreated. Slots past bPlayerNum keep whatever an
                // earlier unpack left.
                if (astPlayerUDPInfo[i] == null) astPlayerUDPInfo[i] = new PlayerUDPInfo();
                ret = astPlayerUDPInfo[i].unpack(ref srcBuf, cutVer); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
