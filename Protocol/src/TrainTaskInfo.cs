/*
 * Serializes a TrainTaskInfo record to and from the TDR binary format as a fixed 22-byte layout.
 * The layout is a four-byte ID, two single bytes, then four four-byte words, written and read in
 * that order. There is only one layout version, 702, so there are no optional fields.
 */
using tsf4g_tdr_csharp; 

namespace Protocol 
{ 
    /// <summary>
    /// Every field is always serialized; none depends on the cut version.
    /// </summary>
    public class TrainTaskInfo
    {
        public uint dwTrainTaskID;
        /// <summary>
        /// bVersion is ordinary record data and is never compared with the cut version here.
        /// </summary>
        public byte bVersion;
        public byte bStatus;
        public uint dwChapterOpenMinutes;
        public uint dwStartTime;
        public uint dwLastUpdateTime;
        public uint dwFinishTime;

        public TrainTaskInfo()
        {
        }

        /// <summary>
        /// A cut version of 0, or one above 702, becomes 702. Any value from 1 through 701 fails
        /// with TDR_ERR_CUTVER_TOO_SMALL before a byte is written or read.
        /// </summary>
        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;

        public TdrError.ErrorType construct()
        {
           TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;

            return iRet;
        }
        /// <summary>
        /// Writes the seven fields in declaration order and stops at the first failing write,
        /// leaving the bytes already written in destBuf.
        /// </summary>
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

            iRet = destBuf.writeUInt32(dwTrainTaskID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt8(bStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwChapterOpenMinutes);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwStartTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwLastUpdateTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = destBuf.writeUInt32(dwFinishTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            return iRet;
        }

        /// <summary>
        /// Reads the fields in the same order as pack. The layout never varies, so the cut version
        /// matters only for the 702 check. If the buffer runs short, fields read before the failure
        /// keep their new values.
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

            iRet = srcBuf.readUInt32(ref dwTrainTaskID);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bVersion);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt8(ref bStatus);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwChapterOpenMinutes);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwStartTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwLastUpdateTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            iRet = srcBuf.readUInt32(ref dwFinishTime);
            if (TdrError.ErrorType.TDR_NO_ERROR != iRet)
            {
                return iRet;
            }

            // Reached only when all seven reads succeeded.
            return iRet;
        }
   } 
} 
