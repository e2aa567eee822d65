/*
 * Serializes a table of per-level settings to and from the TDR binary format. DriftNobleCfg holds
 * a config version, a level count and up to 20 DriftNobleInfo entries; its pack and unpack handle
 * the version and count, then call the same method on each counted entry. Every pack and unpack
 * first settles the cut version: 0, or anything above CURRVERSION, becomes CURRVERSION, and
 * anything below BASEVERSION is refused. The fields are then processed in declaration order.
 * Fields added after the base version are written or read only when the cut version reaches their
 * VERSION_ constant, so writer and reader must use the same cut version for the byte stream to
 * line up.
 */
using tsf4g_tdr_csharp; 

namespace Protocol 
{ 
    /// <summary>
    /// One entry of the table, serialized field after field with no length prefix, so its encoded
    /// size depends only on the cut version.
    /// </summary>
    public class DriftNobleInfo
    {
        public byte bNobleLevel;
        public uint dwNeedSaveValue;
        public byte bDailyBuyDriftEnergyNum;
        public byte bDailyBuyDriftStationEliteNum;
        public byte bOpenDrift10Sweep;
        public byte bOpenDrift1KeyPassSpecStation;
        public byte bDailyResetSpecStationNum;
        public byte bDailyGrantDriftSweepNum;
        public byte bDailyRefreshPartShopNum;
        public byte bDailyTrophyExchangeForSilverCoin;
        public byte bDailyGoldExchangeForSilverCoin;
        public byte bTechnologyPointLimit;
        public byte bDailyBuyTechnologyPointNum;
        /// <summary>
        /// dwVisibleBit is the only four-byte field added after the base version; the other later
        /// fields are single bytes.
        /// </summary>
        public uint dwVisibleBit;
        public byte bDailyResetSpecMaterialStationNum;

        public DriftNobleInfo()
        {
        }

        /// <summary>
        /// BASEVERSION is the oldest cut version this type accepts; CURRVERSION is the newest and
        /// equals the VERSION_ constant of the last added field, 664.
        /// </summary>
        public static readonly uint BASEVERSION = 615;
        public static readonly uint CURRVERSION = 664;
        /// <summary>
        /// Each VERSION_ constant is the first cut version that carries that field. For example,
        /// cut version 640 includes bTechnologyPointLimit (621) and bDailyBuyTechnologyPointNum
        /// (634), but not dwVisibleBit (648) or bDailyResetSpecMaterialStationNum (664).
        /// </summary>
        public static readonly uint VERSION_bTechnologyPointLimit = 621;
        public static readonly uint VERSION_bDailyBuyTechnologyPointNum = 634;
        public static readonly uint VERSION_dwVisibleBit = 648;
        public static readonly uint VERSION_bDailyResetSpecMaterialStationNum = 664;

        /// <summary>
        /// Leaves every field as it is and always reports TDR_NO_ERROR; initial values come from
        /// the C# zero defaults.
        /// </summary>
        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        /// <summary>
        /// Appends this entry to destBuf and returns the first error any write reports; bytes
        /// written before that error stay in the buffer. Single bytes and four-byte words make the
        /// entry 14 bytes at cut version 615, 16 at 640 and 21 at 664.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            // A cut version of 0 means the newest layout, and a version newer than this type knows
            // is clamped to it, so 700 packs the same as 664.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Below 615 the call fails before anything is written to the buffer.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The eleven base fields are always written, in this exact order. unpack reads them in
            // the same order, so moving one here without moving it there shifts every later field.
            iRet = destBuf.writeUInt8(bNobleLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwNeedSaveValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bDailyBuyDriftEnergyNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bDailyBuyDriftStationEliteNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bOpenDrift10Sweep);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bOpenDrift1KeyPassSpecStation);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bDailyResetSpecStationNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bDailyGrantDriftSweepNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bDailyRefreshPartShopNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bDailyTrophyExchangeForSilverCoin);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bDailyGoldExchangeForSilverCoin);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // From here each field is guarded by its VERSION_ constant, and the guards run in
            // ascending version order, so a stream cut at a given version is a prefix of the
            // newest layout.
            if (VERSION_bTechnologyPointLimit <= cutVer)
            {
                iRet = destBuf.writeUInt8(bTechnologyPointLimit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_bDailyBuyTechnologyPointNum <= cutVer)
            {
                iRet = destBuf.writeUInt8(bDailyBuyTechnologyPointNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_dwVisibleBit <= cutVer)
            {
                iRet = destBuf.writeUInt32(dwVisibleBit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            if (VERSION_bDailyResetSpecMaterialStationNum <= cutVer)
            {
                iRet = destBuf.writeUInt8(bDailyResetSpecMaterialStationNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // iRet is TDR_NO_ERROR here, because every failing write returned early.
            return iRet;
        }

        /// <summary>
        /// Reads this entry from srcBuf with the same cut version rules and field order as pack. On
        /// an error it returns at once: fields read so far hold new values and the rest keep their
        /// old ones.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt8(ref bNobleLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwNeedSaveValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDailyBuyDriftEnergyNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDailyBuyDriftStationEliteNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bOpenDrift10Sweep);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bOpenDrift1KeyPassSpecStation);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDailyResetSpecStationNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDailyGrantDriftSweepNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDailyRefreshPartShopNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDailyTrophyExchangeForSilverCoin);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDailyGoldExchangeForSilverCoin);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // When the cut version is older than a field's VERSION_ constant, nothing is read for
            // it. The else branch sets it to 0 so a reused object does not keep a value from an
            // earlier message.
            if (VERSION_bTechnologyPointLimit <= cutVer)
            {
                iRet = srcBuf.readUInt8(ref bTechnologyPointLimit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                bTechnologyPointLimit = 0; 
            }

            if (VERSION_bDailyBuyTechnologyPointNum <= cutVer)
            {
                iRet = srcBuf.readUInt8(ref bDailyBuyTechnologyPointNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                bDailyBuyTechnologyPointNum = 0; 
            }

            if (VERSION_dwVisibleBit <= cutVer)
            {
                iRet = srcBuf.readUInt32(ref dwVisibleBit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                dwVisibleBit = 0; 
            }

            if (VERSION_bDailyResetSpecMaterialStationNum <= cutVer)
            {
                iRet = srcBuf.readUInt8(ref bDailyResetSpecMaterialStationNum);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                bDailyResetSpecMaterialStationNum = 0; 
            }

            return iRet;
        }
   } 



    /// <summary>
    /// Top-level container; its entries follow one another with no per-entry length, so each
    /// entry's end is known only from the shared cut version.
    /// </summary>
    public class DriftNobleCfg
    {
        public uint dwCfgVersion;
        public byte bLevelNum;
        /// <summary>
        /// Always holds 20 preallocated entries. Only the first bLevelNum are serialized: pack
        /// ignores the rest and unpack leaves them untouched.
        /// </summary>
        public DriftNobleInfo[] astDriftNobleInfo;

        public DriftNobleCfg()
        {
            // Preallocating lets unpack fill entries in place and lets pack index any slot below
            // 20 without a null check.
            astDriftNobleInfo = new DriftNobleInfo[20];
            for (int i = 0; i < 20; i++) { astDriftNobleInfo[i] = new DriftNobleInfo(); }
        }

        public static readonly uint BASEVERSION = 615;
        public static readonly uint CURRVERSION = 664;

        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = destBuf.writeUInt32(dwCfgVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bLevelNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // The count must not exceed the 20 slots in astDriftNobleInfo; 21 or more returns
            // TDR_ERR_REFER_SURPASS_COUNT instead of indexing past the array.
            if (20 < bLevelNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // The already clamped cut version goes to each entry, so all entries share one layout;
            // a count of 0 writes no entries.
            for (int i = 0; i < bLevelNum; i++)
            {
            
                iRet = astDriftNobleInfo[i].pack(ref destBuf, cutVer); 
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }

        /// <summary>
        /// Reads the version and count, rejects a count over 20 before touching the array, then
        /// fills entries 0 through bLevelNum - 1 in place.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            iRet = srcBuf.readUInt32(ref dwCfgVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bLevelNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            if (20 < bLevelNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // A failure in entry i returns at once. Entries before i hold new data, entry i may be
            // partly updated, and later entries keep their earlier contents.
            for (int i = 0; i < bLevelNum; i++)
            {
            
                iRet = astDriftNobleInfo[i].unpack(ref srcBuf, cutVer); 
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }
   } 
} 
