using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response FriendGetInvitationInfo, server to client.
    public class CSResFriendGetInvitationInfoPara
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// Number of valid entries in astFriendInvitationAwardInfo. It must not exceed 100, even
        /// though a byte allows up to 255.
        /// </summary>
        public byte bInfoNum;
        public FriendInvitationAwardInfo[] astFriendInvitationAwardInfo;

        public CSResFriendGetInvitationInfoPara()
        {
            stResultInfo = new PromptInfo();
            // Capacity is fixed at 100 and every slot is allocated here. Construct and unpack
            // reuse these objects.
            astFriendInvitationAwardInfo = new FriendInvitationAwardInfo[100];
            for (int i = 0; i < 100; i++) astFriendInvitationAwardInfo[i] = new FriendInvitationAwardInfo();
        }

        /// <summary>
        /// With BASEVERSION at 1, no cutVer fails the version check once 0 is raised to 714.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bInfoNum = 0;
            // All 100 slots are reset, regardless of bInfoNum.
            for (int i = 0; i < 100; i++)
            {
                ret = astFriendInvitationAwardInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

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
                ret = destBuf.writeUInt8(bInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is checked after the count byte is written. A count of 101 to 255 returns
                // TDR_ERR_REFER_SURPASS_COUNT with that byte already in destBuf.
                if (100 < bInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bInfoNum; i++)
                {
                    ret = astFriendInvitationAwardInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }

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
                ret = srcBuf.readUInt8(ref bInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A stream count above 100 is rejected before any slot is indexed. With a count of
                // 3, only slots 0 to 2 are overwritten, and the rest keep their earlier contents.
                if (100 < bInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bInfoNum; i++)
                {
                    ret = astFriendInvitationAwardInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
