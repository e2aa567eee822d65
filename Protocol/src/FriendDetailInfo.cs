using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Record FriendDetailInfo, nested in protocol messages.
    public class FriendDetailInfo
    {
        /// <summary>
        /// The nested visible info is followed by six scalars of mixed width: 4, 1, 4, 2, 1 and 4
        /// bytes, 16 bytes in all. Because the narrow fields sit between 4-byte ones, pack and
        /// unpack must match field by field.
        /// </summary>
        public PlayerVisibleBaseInfoForFriendList stVisibleInfo;
        public uint dwClientFriendFlag;
        public byte bFriendFundStatus;
        public uint dwFriendFundGoldNum;
        public ushort wTimeToNextGift;
        public byte bQQVipFlag;
        public uint dwTimeToNextFriendRelay;

        public FriendDetailInfo()
        {
            stVisibleInfo = new PlayerVisibleBaseInfoForFriendList();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// The six scalars are zeroed only when stVisibleInfo constructs without error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stVisibleInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwClientFriendFlag = 0;
            bFriendFundStatus = 0;
            dwFriendFundGoldNum = 0;
            wTimeToNextGift = 0;
            bQQVipFlag = 0;
            dwTimeToNextFriendRelay = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 becomes 714, both for this record and for stVisibleInfo.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stVisibleInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwClientFriendFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bFriendFundStatus);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFriendFundGoldNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This field is 2 bytes wide, so its range is 0 to 65535.
                ret = destBuf.writeUInt16(wTimeToNextGift);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bQQVipFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTimeToNextFriendRelay);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// On a read failure, fields read so far keep their new values and the rest keep their old
        /// ones. The first error is returned.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stVisibleInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwClientFriendFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bFriendFundStatus);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFriendFundGoldNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wTimeToNextGift);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bQQVipFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTimeToNextFriendRelay);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
