using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request EndGame, client to server.
    public class CSReqEndGamePara
    {
        /// <summary>
        /// Layout: the nested EndGameData, then six scalars, then bUsedGameItemNum GameItemUseInfo
        /// entries, then bSceneID and bHasTreasureBox. BASEVERSION is 1, so after clamping the
        /// version check never fails.
        /// </summary>
        public EndGameData stEndGameData;
        public byte bEndGameReason;
        public byte bHasEndGameData;
        public byte bGainJewelStoneBoxNum;
        public byte bGainVehicleFragBoxNum;
        public uint dwClientTime;
        public byte bUsedGameItemNum;
        public GameItemUseInfo[] astGameItemUseInfo;
        public byte bSceneID;
        public byte bHasTreasureBox;

        public CSReqEndGamePara()
        {
            stEndGameData = new EndGameData();
            astGameItemUseInfo = new GameItemUseInfo[100];
            // All 100 slots hold objects, so construct, pack and unpack can call into any slot
            // without a null check.
            for (int i = 0; i < 100; i++) astGameItemUseInfo[i] = new GameItemUseInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // The nested reset runs first. If it fails, none of the scalars or item slots below
            // are reset.
            ret = stEndGameData.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bEndGameReason = 0;
            bHasEndGameData = 0;
            bGainJewelStoneBoxNum = 0;
            bGainVehicleFragBoxNum = 0;
            dwClientTime = 0;
            bUsedGameItemNum = 0;
            // Resets all 100 slots, not just the first bUsedGameItemNum.
            for (int i = 0; i < 100; i++)
            {
                ret = astGameItemUseInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bSceneID = 0;
            bHasTreasureBox = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // stEndGameData is always packed, whatever bHasEndGameData holds. The flag is just
                // a byte written after it.
                ret = stEndGameData.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bEndGameReason);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bHasEndGameData);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bGainJewelStoneBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bGainVehicleFragBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwClientTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bUsedGameItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // More than 100 entries is rejected after the count byte is already in destBuf.
                if (100 < bUsedGameItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUsedGameItemNum; i++)
                {
                    // Each entry gets the same clamped cutVer as this struct.
                    ret = astGameItemUseInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bSceneID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bHasTreasureBox);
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
                ret = stEndGameData.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bEndGameReason);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasEndGameData);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bGainJewelStoneBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bGainVehicleFragBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwClientTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bUsedGameItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked before the loop, so a peer count above 100 never indexes past the array.
                // Slots at or past the count keep earlier values.
                if (100 < bUsedGameItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUsedGameItemNum; i++)
                {
                    ret = astGameItemUseInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bSceneID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasTreasureBox);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
