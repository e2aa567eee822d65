using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response BuyCommodity, server to client.
    public class CSResBuyCommodityPara
    {
        public PromptInfo stResultInfo;
        public uint dwCommodityID;
        public byte bUpdateItemNum;
        /// <summary>
        /// Only the first bUpdateItemNum entries are meaningful.
        /// </summary>
        public ItemDBInfo[] astItemDBInfo;
        public uint dwRemainGold;
        public uint dwCurTire;
        public uint dwRemainLuckPoint;
        public uint dwConsumedTrophy;
        public uint dwRemainTrophy;
        public uint dwCurEnergy;
        public uint dwCurStationKey;
        public byte bRemainBuyEnergyNum;
        public uint dwCurLoudSpeakerCount;
        public uint dwCurStationTicket;

        public CSResBuyCommodityPara()
        {
            stResultInfo = new PromptInfo();
            // All 100 slots are allocated up front so that unpack can fill them in place without
            // creating objects.
            astItemDBInfo = new ItemDBInfo[100];
            for (int i = 0; i < 100; i++) astItemDBInfo[i] = new ItemDBInfo();
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCommodityID = 0;
            bUpdateItemNum = 0;
            // This resets all 100 slots, not just the first bUpdateItemNum, and stops at the first
            // slot that fails.
            for (int i = 0; i < 100; i++)
            {
                ret = astItemDBInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwRemainGold = 0;
            dwCurTire = 0;
            dwRemainLuckPoint = 0;
            dwConsumedTrophy = 0;
            dwRemainTrophy = 0;
            dwCurEnergy = 0;
            dwCurStationKey = 0;
            bRemainBuyEnergyNum = 0;
            dwCurLoudSpeakerCount = 0;
            dwCurStationTicket = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above 714 is treated as 714 before nested members see it.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCommodityID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is written before the entries so that the reader knows how many
                // follow.
                ret = destBuf.writeUInt8(bUpdateItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is a byte and can hold up to 255, but the array has only 100 slots, so
                // larger counts are refused. The count byte has already been written at this
                // point.
                if (100 < bUpdateItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Only slots 0 to count-1 are sent. With a count of 3, slots 0, 1 and 2 are
                // written, and with 0 no entry bytes appear.
                for (int i = 0; i < (int)bUpdateItemNum; i++)
                {
                    ret = astItemDBInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // From here on, the fixed tail is seven four-byte fields, one byte, then two
                // four-byte fields, 37 bytes in all.
                ret = destBuf.writeUInt32(dwRemainGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTire);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRemainLuckPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwConsumedTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRemainTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurEnergy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurStationKey);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This one-byte field sits between four-byte fields, and the reader depends on its
                // exact width and position.
                ret = destBuf.writeUInt8(bRemainBuyEnergyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurLoudSpeakerCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurStationTicket);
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
                ret = srcBuf.readUInt32(ref dwCommodityID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bUpdateItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // When this check fails, bUpdateItemNum already holds the out-of-range count read
                // from the buffer.
                if (100 < bUpdateItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Slots at or past the count are not touched and keep whatever an earlier
                // construct or unpack left in them.
                for (int i = 0; i < (int)bUpdateItemNum; i++)
                {
                    ret = astItemDBInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwRemainGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurTire);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRemainLuckPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwConsumedTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRemainTrophy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurEnergy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurStationKey);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bRemainBuyEnergyNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurLoudSpeakerCount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurStationTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
