using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// Record of 797 bytes: ten 6-entry 4-byte arrays (240), EnhanceGold 5 × 4 (20), nine 1-byte
    /// fields, fourteen floats (56), six ints (24), and strings of 256 + 64 + 64 + 64 (448).
    /// </summary>
    public class VehicleParam : tsf4g_csharp_interface
    {
        /// <summary>
        /// Sizes both the EnhanceGold array and its read loop, so each step up or down changes the
        /// record size by 4 bytes.
        /// </summary>
        public const int MAX_ENHANCEGOLD_NUM = 5;

        /// <summary>
        /// Fields are declared in the order load reads them: arrays first, then scalars grouped by
        /// type, then strings.
        /// </summary>
        public float[] AccelCoef;
        public uint[] AccelCoefBar;
        public float[] AccelCoefShow;
        public int[] EnhanceGold;
        public float[] GasConsumSpeed;
        public uint[] GasConsumSpeedBar;
        public float[] GasConsumSpeedShow;
        public int[] HP;
        public float[] MaxSpeed;
        public uint[] MaxSpeedBar;
        public float[] MaxSpeedShow;
        public byte bAccelerationCurveID;
        public byte bCanUpgrade;
        public byte bChangePowerLvl;
        public byte bIsOpenChangePower;
        public byte bPVPSlot1Type;
        public byte bPVPSlot2Type;
        public byte bVehicleType;
        public byte bWinAccelCurveID;
        public sbyte chRate;
        public float fBounciness;
        public float fChangeSubTrackMaxSpeed;
        public float fChangeSubTrackMinSpeed;
        public float fCollisionSpeed;
        public float fDamping;
        public float fGravity;
        public float fInitialSpeed;
        public float fJumpCD;
        public float fJumpSpeed;
        public float fMass;
        public float fMassBar;
        public float fMaxCollisionStayTime;
        public float fTankCapacity;
        public float fWinAccelCoef;
        public int iGoldAchievementID;
        public int iGoldAchievementLevel;
        public int iGoldLevelLimit;
        public int iUpgradeGold;
        public int iUpgradeTrophy;
        public int iVehicleID;
        public byte[] szDesc;
        public byte[] szLogo;
        public byte[] szName;
        public byte[] szResName;

        public VehicleParam()
        {
            // The 6 here must match the hard-coded 6 in each load loop. A smaller array would
            // throw IndexOutOfRangeException mid-load, and a larger one would keep unread entries.
            AccelCoef = new float[6];
            AccelCoefBar = new uint[6];
            AccelCoefShow = new float[6];
            EnhanceGold = new int[MAX_ENHANCEGOLD_NUM];
            GasConsumSpeed = new float[6];
            GasConsumSpeedBar = new uint[6];
            GasConsumSpeedShow = new float[6];
            HP = new int[6];
            MaxSpeed = new float[6];
            MaxSpeedBar = new uint[6];
            MaxSpeedShow = new float[6];
            szDesc = new byte[256];
            szLogo = new byte[64];
            szName = new byte[64];
            szResName = new byte[64];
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

            // 0 or a version above CURRVERSION reads as CURRVERSION, so with both at 1 the
            // base-version check never fails.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // Each array is read whole before the next starts, not interleaved by index: all six
            // AccelCoef, then all six AccelCoefBar, and so on.
            for (int i = 0; i < 6; i++)
            {
                // A failed read returns at once and leaves every later field with its previous
                // value.
                iRet = srcBuf.readFloat(ref AccelCoef[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readUInt32(ref AccelCoefBar[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readFloat(ref AccelCoefShow[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // Five entries, not six, because only this array is sized by MAX_ENHANCEGOLD_NUM. It
            // occupies bytes 72 to 91.
            for (int i = 0; i < MAX_ENHANCEGOLD_NUM; i++)
            {
                iRet = srcBuf.readInt32(ref EnhanceGold[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readFloat(ref GasConsumSpeed[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readUInt32(ref GasConsumSpeedBar[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readFloat(ref GasConsumSpeedShow[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // HP is read as signed 32-bit ints, unlike the uint *Bar arrays.
            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readInt32(ref HP[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readFloat(ref MaxSpeed[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                iRet = srcBuf.readUInt32(ref MaxSpeedBar[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            for (int i = 0; i < 6; i++)
            {
                // MaxSpeedShow occupies bytes 236 to 259, closing the 260-byte array block.
                iRet = srcBuf.readFloat(ref MaxSpeedShow[i]);
                if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
                {
                    return iRet;
                }
            }

            // The nine single-byte fields start at byte 260, after the 240 + 20 bytes of arrays.
            iRet = srcBuf.readUInt8(ref bAccelerationCurveID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bCanUpgrade);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bChangePowerLvl);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bIsOpenChangePower);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bPVPSlot1Type);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bPVPSlot2Type);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bVehicleType);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bWinAccelCurveID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // chRate is signed, so stored bytes of 128 or more load as negative.
            iRet = srcBuf.readInt8(ref chRate);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Fourteen floats follow, at bytes 269 to 324.
            iRet = srcBuf.readFloat(ref fBounciness);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fChangeSubTrackMaxSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fChangeSubTrackMinSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fCollisionSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDamping);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fGravity);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fInitialSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fJumpCD);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fJumpSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fMass);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fMassBar);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fMaxCollisionStayTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fTankCapacity);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fWinAccelCoef);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Six signed ints follow, at bytes 325 to 348.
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

            iRet = srcBuf.readInt32(ref iGoldLevelLimit);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iUpgradeGold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iUpgradeTrophy);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readInt32(ref iVehicleID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Strings start at byte 349. szDesc takes 256 bytes, then szLogo, szName and szResName
            // take 64 each, ending at 797.
            iRet = srcBuf.readCString(ref szDesc, 256);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szLogo, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szName, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readCString(ref szResName, 64);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Reached only when all 797 bytes were read, so iRet is TDR_NO_ERROR here.
            return iRet;
        }
    }
}
