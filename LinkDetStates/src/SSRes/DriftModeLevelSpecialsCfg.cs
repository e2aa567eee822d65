using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// Per-map special setup for drift mode, stored column-wise. Eleven 16-slot arrays of 4-byte
    /// values (11 × 16 × 4 = 704 bytes) come first. Four one-byte counts and two 32-bit values
    /// follow, 716 bytes in all.
    /// </summary>
    public class DriftModeLevelSpecialsCfg : tsf4g_csharp_interface
    {
        public uint[] DynamicCollisions;
        public uint[] N2oAdd;
        public uint[] N2oID;
        public uint[] NpcCarID;
        public uint[] NpcIndex;
        public uint[] NpcInitChannel;
        public float[] NpcInitDistance;
        public uint[] NpcTriggerRound;
        public uint[] NpcType;
        public uint[] StaticCollisions;
        public uint[] TriggerRound;
        public byte bCreatNpcNum;
        public byte bDynamicCollisionNum;
        public byte bN2oNum;
        public byte bStaticCollisionNum;
        public uint dwMapID;
        public uint dwMaxSmallN2o;

        /// <summary>
        /// All eleven arrays have 16 slots, and load reads exactly 16 into each. Changing one
        /// length here needs the matching loop changed too.
        /// </summary>
        public DriftModeLevelSpecialsCfg()
        {
            DynamicCollisions = new uint[16];
            N2oAdd = new uint[16];
            N2oID = new uint[16];
            NpcCarID = new uint[16];
            NpcIndex = new uint[16];
            NpcInitChannel = new uint[16];
            NpcInitDistance = new float[16];
            NpcTriggerRound = new uint[16];
            NpcType = new uint[16];
            StaticCollisions = new uint[16];
            TriggerRound = new uint[16];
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

            // Every array is read in full, whatever the counts below say, so unused slots still
            // occupy their bytes.
            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref DynamicCollisions[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref N2oAdd[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref N2oID[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref NpcCarID[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref NpcIndex[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref NpcInitChannel[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // NpcInitDistance is the only float array. It still takes 4 bytes per slot.
            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readFloat(ref NpcInitDistance[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref NpcTriggerRound[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref NpcType[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref StaticCollisions[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 16; i++)
            {
                iRet = srcBuf.readUInt32(ref TriggerRound[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The counts come after all arrays, so they do not bound the reads above. A count
            // above 16 has no matching slots in the arrays.
            iRet = srcBuf.readUInt8(ref bCreatNpcNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bDynamicCollisionNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bN2oNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bStaticCollisionNum);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMapID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwMaxSmallN2o);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }
    }
}
