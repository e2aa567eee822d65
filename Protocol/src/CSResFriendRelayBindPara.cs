using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response FriendRelayBind, server to client.
    public class CSResFriendRelayBindPara
    {
        public PromptInfo stResultInfo;
        public uint dwFriendUID;
        public uint dwTimeToNextBind;
        public byte bHasDFCar;
        public DFModeVisibleInfo stDFModeVisibleInfo;

        public CSResFriendRelayBindPara()
        {
            stResultInfo = new PromptInfo();
            stDFModeVisibleInfo = new DFModeVisibleInfo();
        }

        /// <summary>
        /// Accepted cutVer range is 71 through 714. Pack and unpack map 0, or anything above 714,
        /// to 714 and reject anything below 71.
        /// </summary>
        public static readonly uint BASEVERSION = 71;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets every field to zero or its default. It returns at the first nested construct that
        /// fails, so fields after that point keep their old values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwFriendUID = 0;
            dwTimeToNextBind = 0;
            bHasDFCar = 0;
            ret = stDFModeVisibleInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        /// <summary>
        /// Field order must match unpack exactly: result info, two 4-byte values, one flag byte,
        /// then visibility info. That puts 9 fixed bytes between the two nested blocks.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 means latest, so 0 and 900 both become 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTimeToNextBind);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bHasDFCar);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDFModeVisibleInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Returns at the first failed read, and every field after it keeps its earlier value.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTimeToNextBind);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasDFCar);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDFModeVisibleInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
