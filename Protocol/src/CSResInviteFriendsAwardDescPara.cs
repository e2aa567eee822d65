using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response InviteFriendsAwardDesc, server to client.
    public class CSResInviteFriendsAwardDescPara
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// Both counts travel as unsigned 32-bit values directly after the result info.
        /// </summary>
        public uint dwRemainInviteNum;
        public uint dwRemainDescNum;

        public CSResInviteFriendsAwardDescPara()
        {
            stResultInfo = new PromptInfo();
        }

        /// <summary>
        /// Cut versions 1 to 697 are refused with a too-small error. 0 and anything above 714
        /// become 714.
        /// </summary>
        public static readonly uint BASEVERSION = 698;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwRemainInviteNum = 0;
            dwRemainDescNum = 0;
            return ret;
        }

        /// <summary>
        /// Result info first, then dwRemainInviteNum, then dwRemainDescNum. Both are uint32, so
        /// swapping them would exchange the values without any error.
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
                ret = destBuf.writeUInt32(dwRemainInviteNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRemainDescNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// A failure partway leaves the earlier fields overwritten and the later ones at their
        /// previous values.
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
                ret = srcBuf.readUInt32(ref dwRemainInviteNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRemainDescNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
