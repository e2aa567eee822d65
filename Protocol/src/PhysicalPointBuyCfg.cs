/*
 * Serializes PhysicalPointBuyCfg and its price list in the TDR binary format. The outer record
 * writes a version word, a nested PhysicalPointPriceArray, a one-byte daily limit and, from cut
 * version 680, a four-byte limit. The nested array writes a one-byte count followed by that many
 * PhysicalPointPrice entries. Both types clamp the cut version the same way, so a value accepted
 * by the outer type is narrowed again by the array before it reaches each price entry.
 */
using tsf4g_tdr_csharp; 

namespace Protocol 
{ 
    /// <summary>
    /// A counted list of up to 50 PhysicalPointPrice slots, of which only the first bBuyNum are
    /// serialized.
    /// </summary>
    public class PhysicalPointPriceArray
    {
        public byte bBuyNum;
        public PhysicalPointPrice[] astPhysicalPointPrice;

        public PhysicalPointPriceArray()
        {
            // All 50 slots are created up front so unpack can fill them in place; slots at or past
            // bBuyNum keep whatever they held.
            astPhysicalPointPrice = new PhysicalPointPrice[50];
            for (int i = 0; i < 50; i++) { astPhysicalPointPrice[i] = new PhysicalPointPrice(); }
        }

        /// <summary>
        /// Both versions are 604, so any cut version from 604 up is clamped to 604 and anything
        /// below fails; the list itself has no version-dependent fields.
        /// </summary>
        public static readonly uint BASEVERSION = 604;
        public static readonly uint CURRVERSION = 604;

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

            iRet = destBuf.writeUInt8(bBuyNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // A count above the 50 slots returns TDR_ERR_REFER_SURPASS_COUNT rather than indexing
            // past the array.
            if (50 < bBuyNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bBuyNum; i++)
            {
            
                iRet = astPhysicalPointPrice[i].pack(ref destBuf, cutVer); 
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }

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

            iRet = srcBuf.readUInt8(ref bBuyNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }
            // Checked before the loop so a count read from the stream never indexes past the 50
            // slots. If a later entry fails, the entries before it stay overwritten.
            if (50 < bBuyNum)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bBuyNum; i++)
            {
            
                iRet = astPhysicalPointPrice[i].unpack(ref srcBuf, cutVer); 
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }

            }

            return iRet;
        }
   } 



    /// <summary>
    /// Outer record; its layout grows by one trailing field at cut version 680.
    /// </summary>
    public class PhysicalPointBuyCfg
    {
        public uint dwVersion;
        public PhysicalPointPriceArray stPhysicalPointPriceArray;
        public byte bMaxBuyNumOneDay;
        public uint dwMaxPhysicalPointLimit;

        public PhysicalPointBuyCfg()
        {
            stPhysicalPointPriceArray = new PhysicalPointPriceArray();
        }

        public static readonly uint BASEVERSION = 604;
        /// <summary>
        /// CURRVERSION equals VERSION_dwMaxPhysicalPointLimit, so only the newest layout carries
        /// that field.
        /// </summary>
        public static readonly uint CURRVERSION = 680;
        public static readonly uint VERSION_dwMaxPhysicalPointLimit = 680;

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

            iRet = destBuf.writeUInt32(dwVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The nested array gets this method's cut version, which may be up to 680, and clamps
            // it to its own 604. For example, cut version 650 here still packs the array at 604
            // and leaves out dwMaxPhysicalPointLimit.
            iRet = stPhysicalPointPriceArray.pack(ref destBuf, cutVer); 
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bMaxBuyNumOneDay);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Written last, and only from 680, so a stream cut earlier ends right after
            // bMaxBuyNumOneDay.
            if (VERSION_dwMaxPhysicalPointLimit <= cutVer)
            {
                iRet = destBuf.writeUInt32(dwMaxPhysicalPointLimit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            return iRet;
        }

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

            iRet = srcBuf.readUInt32(ref dwVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = stPhysicalPointPriceArray.unpack(ref srcBuf, cutVer); 
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bMaxBuyNumOneDay);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Below 680 nothing is read, and the field is reset to 0 rather than left over from an
            // earlier message.
            if (VERSION_dwMaxPhysicalPointLimit <= cutVer)
            {
                iRet = srcBuf.readUInt32(ref dwMaxPhysicalPointLimit);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }
            else
            {
                dwMaxPhysicalPointLimit = 0; 
            }

            return iRet;
        }
   } 
} 
