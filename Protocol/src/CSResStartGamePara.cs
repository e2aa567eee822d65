using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response StartGame, server to client.
    public class CSResStartGamePara
    {
        public PromptInfo stResultInfo;
        public byte bGameMode;
        public uint dwCurTireNum;
        public byte bChangedGameItemNum;
        public GameItemChangeInfo[] astGameItemChangeInfo;
        public StartGameData stStartGameData;

        public CSResStartGamePara()
        {
            stResultInfo = new PromptInfo();
            // Fixed capacity of 100 entries, all allocated up front; bChangedGameItemNum says how
            // many are in use.
            astGameItemChangeInfo = new GameItemChangeInfo[100];
            for (int i = 0; i < 100; i++) astGameItemChangeInfo[i] = new GameItemChangeInfo();
            stStartGameData = new StartGameData();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bGameMode = 0;
            dwCurTireNum = 0;
            bChangedGameItemNum = 0;
            // Resets all 100 entries, not only the ones in use.
            for (int i = 0; i < 100; i++)
            {
                ret = astGameItemChangeInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stStartGameData.construct();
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
                ret = destBuf.writeUInt8(bGameMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTireNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bChangedGameItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked after the count byte is written, so a count of 101 to 255 fails with
                // that byte already in destBuf. Only the first bChangedGameItemNum entries are
                // sent: a count of 3 sends entries 0 to 2.
                if (100 < bChangedGameItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bChangedGameItemNum; i++)
                {
                    ret = astGameItemChangeInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stStartGameData.pack(ref destBuf, cutVer);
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
                ret = srcBuf.readUInt8(ref bGameMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurTireNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bChangedGameItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count comes off the wire as 0 to 255; anything over 100 would index past the
                // array and is refused. Entries beyond the count keep whatever they held before.
                if (100 < bChangedGameItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bChangedGameItemNum; i++)
                {
                    ret = astGameItemChangeInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // stStartGameData follows the variable-length list, so a wrong count misplaces it.
                ret = stStartGameData.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
