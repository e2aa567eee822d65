using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetFriendRelayInfo, server to client.
    public class CSResGetFriendRelayInfoPara
    {
        /// <summary>
        /// After the nested result info, the five scalar fields take a fixed 10 bytes on the wire:
        /// 4 + 2 + 1 + 1 + 2.
        /// </summary>
        public PromptInfo stResultInfo;
        public uint dwRelayBaseTime;
        public ushort wRelayGoldConsume;
        public byte bRelayVipTimeBuff;
        public byte bRelaySpecialCarTimeBuff;
        public ushort wRelayInterval;

        public CSResGetFriendRelayInfoPara()
        {
            stResultInfo = new PromptInfo();
        }

        /// <summary>
        /// A cutVer below BASEVERSION is refused. Zero, or anything above CURRVERSION, is treated
        /// as CURRVERSION: 0 and 900 both become 714, and 50 fails.
        /// </summary>
        public static readonly uint BASEVERSION = 73;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets every field to zero in place. If the nested result info fails to reset, the
        /// scalars keep their old values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwRelayBaseTime = 0;
            wRelayGoldConsume = 0;
            bRelayVipTimeBuff = 0;
            bRelaySpecialCarTimeBuff = 0;
            wRelayInterval = 0;
            return ret;
        }

        /// <summary>
        /// Fields are written in declaration order with no tags, so unpack must read them in
        /// exactly this order and width. The call returns at the first failed write, and whatever
        /// was already written stays in destBuf.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRelayBaseTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wRelayGoldConsume);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bRelayVipTimeBuff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bRelaySpecialCarTimeBuff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wRelayInterval);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// If a read fails, the fields read before it already hold new values and the later ones
        /// keep their old values.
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
                ret = srcBuf.readUInt32(ref dwRelayBaseTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wRelayGoldConsume);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bRelayVipTimeBuff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bRelaySpecialCarTimeBuff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wRelayInterval);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
