using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// One record is 216 bytes: 100 bytes of fixed arrays, 44 of 32-bit scalars, the 64-byte
    /// szBossName, then 8 bytes of 16-bit values.
    /// </summary>
    public class FlightModeBoss : tsf4g_csharp_interface
    {
        public uint[] AssessTime;
        public uint[] BossBattleItem;
        public uint[] BossBattleItemFlushTime;
        public uint[] BossBattleItemMaxCount;
        public float[] BossBattleItemProbability;
        public int[] Score;
        public int[] Weapon;
        public uint dwBossID;
        public uint dwBossRunAwayTime;
        public uint dwBounsID;
        public uint dwBounsNum;
        public uint dwDropItemID;
        public uint dwDropItemNumber;
        public uint dwDropItemProbability;
        public uint dwHP;
        public uint dwLEVEL;
        public uint dwResID;
        public int iCameraType;
        public byte[] szBossName;
        public ushort wMinionFormGroupId;
        public ushort wMinionRowNum;
        public ushort wStationMinionFormGroupId;
        public ushort wStationMinionRowNum;

        public FlightModeBoss()
        {
            // Array lengths here must equal the loop bounds in load; a shorter array makes load
            // throw IndexOutOfRangeException, and a longer one leaves its tail slots unread.
            AssessTime = new uint[2];
            BossBattleItem = new uint[4];
            BossBattleItemFlushTime = new uint[4];
            BossBattleItemMaxCount = new uint[4];
            BossBattleItemProbability = new float[4];
            Score = new int[3];
            Weapon = new int[4];
            // Holds raw bytes of a fixed 64-byte field, not a C# string; turning it into text is
            // left to whoever reads it.
            szBossName = new byte[64];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Does not reallocate the arrays, so a reused object keeps the values of its last load
        /// until the next load overwrites them.
        /// </summary>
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

            // Both versions are 1 and cutVer is clamped to at least 1 above, so this return is not
            // reached.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            for (int i = 0; i < 2; i++)
            {
                iRet = srcBuf.readUInt32(ref AssessTime[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Each array is read whole before the next starts; the four BossBattleItem arrays are
            // stored one after another on disk, not interleaved per slot.
            for (int i = 0; i < 4; i++)
            {
                iRet = srcBuf.readUInt32(ref BossBattleItem[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                iRet = srcBuf.readUInt32(ref BossBattleItemFlushTime[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                iRet = srcBuf.readUInt32(ref BossBattleItemMaxCount[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                // These probabilities are 32-bit floats, unlike dwDropItemProbability below, which
                // is read as an unsigned integer.
                iRet = srcBuf.readFloat(ref BossBattleItemProbability[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 3; i++)
            {
                iRet = srcBuf.readInt32(ref Score[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 4; i++)
            {
                iRet = srcBuf.readInt32(ref Weapon[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            iRet = srcBuf.readUInt32(ref dwBossID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBossRunAwayTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBounsID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwBounsNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDropItemID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDropItemNumber);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwDropItemProbability);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwHP);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwLEVEL);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwResID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iCameraType is signed, read with readInt32 like Score and Weapon.
            iRet = srcBuf.readInt32(ref iCameraType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Consumes all 64 bytes whatever the text length, keeping the 16-bit fields after it
            // at fixed offsets.
            iRet = srcBuf.readCString(ref szBossName, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The four 16-bit values finish the record at byte offsets 208 to 215.
            iRet = srcBuf.readUInt16(ref wMinionFormGroupId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wMinionRowNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wStationMinionFormGroupId);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt16(ref wStationMinionRowNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
