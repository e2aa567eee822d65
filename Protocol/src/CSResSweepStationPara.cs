using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response SweepStation, server to client.
    public class CSResSweepStationPara
    {
        public PromptInfo stResultInfo;
        public byte bJewelStoneBoxNum;
        public byte bSweepTicketBoxNum;
        public AwardInfo[] astJewelStoneBoxAward;
        public AwardInfo[] astSweepTicketBoxAward;
        public uint dwCurGold;
        public uint dwCurEnergy;
        public uint dwCurTicket;
        public uint dwCurSweepTicket;
        public uint dwCurStationKey;

        public CSResSweepStationPara()
        {
            stResultInfo = new PromptInfo();
            // Each list has a fixed capacity of 100; its count byte says how many entries are in
            // use.
            astJewelStoneBoxAward = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astJewelStoneBoxAward[i] = new AwardInfo();
            astSweepTicketBoxAward = new AwardInfo[100];
            for (int i = 0; i < 100; i++) astSweepTicketBoxAward[i] = new AwardInfo();
        }

        public static readonly uint BASEVERSION = 273;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bJewelStoneBoxNum = 0;
            bSweepTicketBoxNum = 0;
            // All 200 entries are reset regardless of the counts.
            for (int i = 0; i < 100; i++)
            {
                ret = astJewelStoneBoxAward[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            for (int i = 0; i < 100; i++)
            {
                ret = astSweepTicketBoxAward[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwCurGold = 0;
            dwCurEnergy = 0;
            dwCurTicket = 0;
            dwCurSweepTicket = 0;
            dwCurStationKey = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // Versions below 273 are rejected; 0 or anything above 714 becomes 714.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Both counts come before both lists, and unpack reads them in the same place, so
                // they must move together.
                ret = destBuf.writeUInt8(bJewelStoneBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bSweepTicketBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Checked only after both count bytes are in destBuf, so a count of 101 to 255
                // fails with them already written. Counts 2 and 5 send jewel awards 0 to 1, then
                // ticket awards 0 to 4.
                if (100 < bJewelStoneBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelStoneBoxNum; i++)
                {
                    ret = astJewelStoneBoxAward[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // A bad second count fails after the whole first list has already been written.
                if (100 < bSweepTicketBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSweepTicketBoxNum; i++)
                {
                    ret = astSweepTicketBoxAward[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // The current amounts follow in fixed order: gold, energy, ticket, sweep ticket,
                // station key.
                ret = destBuf.writeUInt32(dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurEnergy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurSweepTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwCurStationKey);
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
                ret = srcBuf.readUInt8(ref bJewelStoneBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bSweepTicketBoxNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Counts read from the wire can reach 255; over 100 would run past the array, so
                // unpack stops here. Entries past the count keep their earlier values.
                if (100 < bJewelStoneBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bJewelStoneBoxNum; i++)
                {
                    ret = astJewelStoneBoxAward[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                if (100 < bSweepTicketBoxNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bSweepTicketBoxNum; i++)
                {
                    ret = astSweepTicketBoxAward[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // These five amounts sit after both lists, so where they are read from depends on
                // both counts being right.
                ret = srcBuf.readUInt32(ref dwCurGold);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurEnergy);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurSweepTicket);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurStationKey);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
