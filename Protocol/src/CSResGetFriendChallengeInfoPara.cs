using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetFriendChallengeInfo, server to client.
    public class CSResGetFriendChallengeInfoPara
    {
        public PromptInfo stResultInfo;
        /// <summary>
        /// Number of leading astChallengeInfo entries that are sent, from 0 to 100.
        /// </summary>
        public byte bInfoNum;
        public STFriendChallengeInfo[] astChallengeInfo;

        /// <summary>
        /// All 100 entries are allocated now, so unpack fills existing objects.
        /// </summary>
        public CSResGetFriendChallengeInfoPara()
        {
            stResultInfo = new PromptInfo();
            astChallengeInfo = new STFriendChallengeInfo[100];
            for (int i = 0; i < 100; i++) astChallengeInfo[i] = new STFriendChallengeInfo();
        }

        /// <summary>
        /// With BASEVERSION 1, the too-small branch never fires: 0 maps to 714 and every other uint
        /// is at least 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bInfoNum = 0;
            // Resets every entry, whatever bInfoNum holds.
            for (int i = 0; i < 100; i++)
            {
                ret = astChallengeInfo[i].construct();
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
                // Byte counts of 101 to 255 are refused after the count byte is written.
                if (100 < bInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bInfoNum; i++)
                {
                    // Only the first bInfoNum entries are packed.
                    ret = astChallengeInfo[i].pack(ref destBuf, cutVer);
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
                // Refused before any entry is read, which keeps indices within 0 to 99.
                if (100 < bInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bInfoNum; i++)
                {
                    // Entries beyond bInfoNum keep earlier contents.
                    ret = astChallengeInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            return ret;
        }
    }
}
