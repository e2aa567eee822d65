using tsf4g_tdr_csharp;

namespace Protocol
{
    // The race starts with these racers.
    public class CSNtyMulStartGamePara
    {
        /// <summary>
        /// The count goes on the wire as 4 bytes, followed by 4 bytes per UID. For example, 3
        /// racers take 4 + 12 = 16 bytes.
        /// </summary>
        public uint dwPlayerNum;
        public uint[] PlayerUID;

        public CSNtyMulStartGamePara()
        {
            // The capacity of 64 matches the bound checked in pack and unpack.
            PlayerUID = new uint[64];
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
            ret = destBuf.writeUInt32(dwPlayerNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // A count over 64, or a nonzero count with a null or too-short PlayerUID, fails. A
            // count of 0 sends only the count.
            if (64 < dwPlayerNum || (0 < dwPlayerNum && (PlayerUID == null || PlayerUID.Length < dwPlayerNum))) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            for (int i = 0; i < dwPlayerNum; i++)
            {
                ret = destBuf.writeUInt32(PlayerUID[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            ret = srcBuf.readUInt32(ref dwPlayerNum); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // Counts over 64 are rejected before the array is indexed.
            if (64 < dwPlayerNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            // Regrown to 64 entries if a caller replaced it with null or a shorter array. Entries
            // past dwPlayerNum keep older values.
            if (PlayerUID == null || PlayerUID.Length < 64) PlayerUID = new uint[64];
            for (int i = 0; i < dwPlayerNum; i++)
            {
                ret = srcBuf.readUInt32(ref PlayerUID[i]); if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
