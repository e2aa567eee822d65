using tsf4g_tdr_csharp;

namespace SSRes
{
    /// <summary>
    /// Drift race tuning record: 56 floats followed by the int iIndex, which is 228 bytes at four
    /// bytes per value.
    /// </summary>
    public class DrifRaceCarParams : tsf4g_csharp_interface
    {
        /// <summary>
        /// Declaration order here matches the read order in load, and adding a field means keeping
        /// the two in step.
        /// </summary>
        public float fAccAditionTopSpeed;
        public float fAutoCollectNo2Speed;
        public float fBrakePowerValue;
        public float fCollisionCoef;
        public float fDriftBrakeDeceleration;
        public float fDriftBrakeTime;
        public float fDriftCoef;
        public float fDriftCompensateNo2;
        public float fDriftLeaveAngle;
        public float fDriftLeaveTime;
        public float fDriftMaxSpeedCoef;
        public float fDriftOffsetAccelerationLevel;
        public float fDriftOppSteerDuration;
        public float fDriftOppTurnDuration;
        public float fDriftSpeedDumpThreshold;
        public float fDriftStartSpeed;
        public float fDriftTurnDuration;
        public float fEnginePowerLevel;
        public float fForwardTopSpeed;
        public float fForwardTopSpeedLevel;
        public float fGoodLength;
        public float fGreatLength;
        public float fMaxN2o;
        public float fMinActiveValue;
        public float fNo2AccValue;
        public float fNo2CostSpeed;
        public float fOffCenterAccCoef;
        public float fOffsetAccelerationLevel;
        public float fOffsetDampTimeForward;
        public float fOffsetDampTimeTurn;
        public float fOffsetMaxSpeedCoef;
        public float fOffsetMaxSpeedLevel;
        public float fPerfectLength;
        public float fPerfectNo2AccValue;
        public float fPerfectNo2CostSpeed;
        public float fSideChaseDetectorX;
        public float fSideChaseDetectorY;
        public float fSideChaseDetectorZ;
        public float fSideGoodAccTime;
        public float fSideGoodAccValue;
        public float fSideGoodN2oValue;
        public float fSideGreatAccTime;
        public float fSideGreatAccValue;
        public float fSideGreatN2oValue;
        public float fSidePerfectAccTime;
        public float fSidePerfectAccValue;
        public float fSidePerfectN2oValue;
        public float fSmallBoostAditionTopSpeed;
        public float fSuperNo2AccValue;
        public float fSuperNo2CostSpeed;
        public float fSuperNo2DeltaMaxTime;
        public float fSuperNo2DeltaMinTime;
        public float fWheelFriction;
        public float fWheelRadius;
        public float fWheelSideGrip;
        public float fWheelSideGripLevel;
        /// <summary>
        /// iIndex is the only integer and sits last in the record, after all 56 floats.
        /// </summary>
        public int iIndex;

        /// <summary>
        /// Fields stay at zero until load runs, so there is no default tuning.
        /// </summary>
        public DrifRaceCarParams()
        {
        }

        /// <summary>
        /// Raising CURRVERSION alone changes nothing in load, since no field read depends on the
        /// version.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 1;

        /// <summary>
        /// Nothing to initialise, and it always reports success.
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

            // cutVer 0 selects the current version, and a request newer than this type is clamped
            // down, so 3 becomes 1.
            if (0 == cutVer || CURRVERSION < cutVer)
            {
                cutVer = CURRVERSION;
            }

            // Only a cutVer below BASEVERSION after clamping is rejected, and no bytes are read
            // from srcBuf in that case.
            if (BASEVERSION > cutVer)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }

            // The record stops at the first failed read: fields before it hold new values, and
            // fields after it keep their old ones.
            iRet = srcBuf.readFloat(ref fAccAditionTopSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fAutoCollectNo2Speed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fBrakePowerValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fCollisionCoef);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftBrakeDeceleration);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Values are stored as read, with no range or sign check on any tuning float.
            iRet = srcBuf.readFloat(ref fDriftBrakeTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftCoef);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftCompensateNo2);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftLeaveAngle);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftLeaveTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftMaxSpeedCoef);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftOffsetAccelerationLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftOppSteerDuration);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftOppTurnDuration);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftSpeedDumpThreshold);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftStartSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fDriftTurnDuration);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fEnginePowerLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fForwardTopSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fForwardTopSpeedLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Read order follows the field names alphabetically, so related fields such as the
            // Good, Great and Perfect lengths are split apart.
            iRet = srcBuf.readFloat(ref fGoodLength);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fGreatLength);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fMaxN2o);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fMinActiveValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fNo2AccValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fNo2CostSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fOffCenterAccCoef);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fOffsetAccelerationLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fOffsetDampTimeForward);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fOffsetDampTimeTurn);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fOffsetMaxSpeedCoef);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fOffsetMaxSpeedLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // fPerfectLength is read here, ten floats after fGreatLength rather than beside it.
            iRet = srcBuf.readFloat(ref fPerfectLength);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fPerfectNo2AccValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fPerfectNo2CostSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The three detector floats are read X, Y, Z in that order as twelve consecutive
            // bytes.
            iRet = srcBuf.readFloat(ref fSideChaseDetectorX);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSideChaseDetectorY);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSideChaseDetectorZ);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // The side good, great and perfect groups each read an acc time, an acc value and an
            // N2O value, nine floats in all.
            iRet = srcBuf.readFloat(ref fSideGoodAccTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSideGoodAccValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSideGoodN2oValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSideGreatAccTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSideGreatAccValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSideGreatN2oValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSidePerfectAccTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSidePerfectAccValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSidePerfectN2oValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSmallBoostAditionTopSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSuperNo2AccValue);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSuperNo2CostSpeed);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // fSuperNo2DeltaMaxTime is read before fSuperNo2DeltaMinTime, and swapping the two
            // reads would silently exchange their values.
            iRet = srcBuf.readFloat(ref fSuperNo2DeltaMaxTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fSuperNo2DeltaMinTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fWheelFriction);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fWheelRadius);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // fWheelSideGrip and fWheelSideGripLevel are separate floats, and the level is the
            // last float read.
            iRet = srcBuf.readFloat(ref fWheelSideGrip);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readFloat(ref fWheelSideGripLevel);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // iIndex starts at byte 224 of the record, after 56 four-byte floats.
            iRet = srcBuf.readInt32(ref iIndex);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Reached only after all 57 reads succeed, so iRet is TDR_NO_ERROR here.
            return iRet;
        }
    }
}
