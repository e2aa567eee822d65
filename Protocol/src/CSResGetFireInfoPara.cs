using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetFireInfo, server to client.
    public class CSResGetFireInfoPara
    {
        public PromptInfo stResultInfo;
        public ushort wFireNum;
        public FireInfo[] astFireInfoArray;
        public ushort wOpenTCarLv;
        public byte bEnable;
        public byte bHasFireComInfo;
        public FireComInfo stFireComInfo;

        /// <summary>
        /// Allocates all 100 fire slots plus FireComInfo, so no field is null during pack or
        /// unpack.
        /// </summary>
        public CSResGetFireInfoPara()
        {
            stResultInfo = new PromptInfo();
            astFireInfoArray = new FireInfo[100];
            for (int i = 0; i < 100; i++) astFireInfoArray[i] = new FireInfo();
            stFireComInfo = new FireComInfo();
        }

        public static readonly uint BASEVERSION = 540;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            wFireNum = 0;
            // Resets all 100 slots regardless of wFireNum.
            for (int i = 0; i < 100; i++)
            {
                ret = astFireInfoArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            wOpenTCarLv = 0;
            bEnable = 0;
            bHasFireComInfo = 0;
            // Skipped if an earlier construct failed, leaving the flags set but this object not
            // reset.
            ret = stFireComInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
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
                // wFireNum is 16-bit on the wire, so values up to 65535 encode, but only 0 to 100
                // pass the next check.
                ret = destBuf.writeUInt16(wFireNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked after the count is written. A count over 100 returns
                // TDR_ERR_REFER_SURPASS_COUNT with the prompt and count already in destBuf.
                if (100 < wFireNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wFireNum; i++)
                {
                    ret = astFireInfoArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt16(wOpenTCarLv);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bEnable);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bHasFireComInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // stFireComInfo is packed whatever bHasFireComInfo holds, so it always takes space
                // on the wire.
                ret = stFireComInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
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
                ret = srcBuf.readUInt16(ref wFireNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Guards the loop so at most 100 entries are read.
                if (100 < wFireNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wFireNum; i++)
                {
                    // Slots at wFireNum and above keep their old contents.
                    ret = astFireInfoArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt16(ref wOpenTCarLv);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bEnable);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasFireComInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Always read, whatever value was just read into bHasFireComInfo.
                ret = stFireComInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
