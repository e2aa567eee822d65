using tsf4g_tdr_csharp;

namespace SSRes
{
    public class Commodity : tsf4g_csharp_interface
    {
        public CommodityItem[] astItems;
        public uint dwSaleTag;
        public int iGoldAchievementID;
        public int iGoldAchievementLevel;
        public int iGoldGameFinishNumLimit;
        public int iGoldLevelLimit;
        public int iGoldPrice;
        public int iID;
        public int iItemListVisibleTag;
        public int iRetBackGold;
        public int iRetBackLuckPoint;
        public int iRetBackTrophy;
        public int iTrophyPrice;
        public byte[] szDesc;
        public byte[] szName;

        public Commodity()
        {
            // Exactly four items are created up front. Load fills each one in place and allocates
            // none, so the array must stay at length 4.
            astItems = new CommodityItem[4];
            for (int i = 0; i < 4; i++) { astItems[i] = new CommodityItem(); }
            // The buffers are sized to match their readCString lengths: 256 for the description
            // and 64 for the name.
            szDesc = new byte[256];
            szName = new byte[64];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }

        /// <summary>
        /// Reads one table record: every field in declaration order, arrays and strings at their
        /// full fixed size, in the byte order the reader is set to (tables are little-endian).
        /// </summary>
        public TdrError.ErrorType load(ref TdrReadBuf srcBuf, uint cutVer)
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

            // The four items come first in the record, each read with the same cutVer as the
            // commodity. All four are read even when a slot is unused.
            for (int i = 0; i < 4; i++)
            {
                iRet = astItems[i].load(ref srcBuf, cutVer);
                // A failed item stops the load. Later items and every field after them keep their
                // previous values.
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // After the items, the record reads one uint and eleven ints (48 bytes), then 256 + 64
            // text bytes: 368 bytes in all.
            iRet = srcBuf.readUInt32(ref dwSaleTag);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iGoldAchievementID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iGoldAchievementLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iGoldGameFinishNumLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iGoldLevelLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iGoldPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iID sits in the middle of the record, after the gold fields, not at its start.
            iRet = srcBuf.readInt32(ref iID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iItemListVisibleTag);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iRetBackGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iRetBackLuckPoint);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iRetBackTrophy);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iTrophyPrice);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The description and name are read at their full fixed sizes whatever the text
            // length.
            iRet = srcBuf.readCString(ref szDesc, 256);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szName, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
