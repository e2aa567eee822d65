using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetAnniversaryGameInfo, server to client.
    public class CSResGetAnniversaryGameInfoPara
    {
        public PromptInfo stResultInfo;
        public uint dwCheckPointNum;
        public CheckPointInfo[] astCheckPointInfo;
        public uint dwBeginTime;
        public uint dwMyTeamID;
        public uint dwEndTime;
        public uint dwTeamNum;
        public AnniversaryGameTeamInfo[] astTeamInfo;
        public uint dwMyMileage;
        public uint dwTotalMileage;
        public SummaryInfo stSummaryInfo;

        public CSResGetAnniversaryGameInfoPara()
        {
            stResultInfo = new PromptInfo();
            // Capacities are 32 check points and 100 teams. dwCheckPointNum and dwTeamNum must
            // stay within them for pack and unpack to succeed.
            astCheckPointInfo = new CheckPointInfo[32];
            for (int i = 0; i < 32; i++) astCheckPointInfo[i] = new CheckPointInfo();
            astTeamInfo = new AnniversaryGameTeamInfo[100];
            for (int i = 0; i < 100; i++) astTeamInfo[i] = new AnniversaryGameTeamInfo();
            stSummaryInfo = new SummaryInfo();
        }

        /// <summary>
        /// Version floor is 343. Pack and unpack map 0, or anything above 714, to 714 and reject
        /// anything below 343.
        /// </summary>
        public static readonly uint BASEVERSION = 343;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Resets all 32 check points and all 100 teams whatever the counts are. It stops at the
        /// first nested failure.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCheckPointNum = 0;
            for (int i = 0; i < 32; i++)
            {
                ret = astCheckPointInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwBeginTime = 0;
            dwMyTeamID = 0;
            dwEndTime = 0;
            dwTeamNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astTeamInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwMyMileage = 0;
            dwTotalMileage = 0;
            ret = stSummaryInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            return ret;
        }

        /// <summary>
        /// Order: result info, check point count and list, three 4-byte fields, team count and
        /// list, two 4-byte fields, then summary. Both lists are variable, so the offset of every
        /// later field depends on both counts.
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
                ret = destBuf.writeUInt32(dwCheckPointNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The uint is compared before the (int) cast below, so the cast only ever sees 0
                // to 32. A value such as 4294967295 is rejected here instead of becoming -1.
                if (32 < dwCheckPointNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwCheckPointNum; i++)
                {
                    ret = astCheckPointInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwBeginTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwMyTeamID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwEndTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTeamNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Same guard for teams. Counts over 100 fail before any team entry is written.
                if (100 < dwTeamNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwTeamNum; i++)
                {
                    ret = astTeamInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwMyMileage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwTotalMileage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSummaryInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Must read fields in exactly the order pack writes them. It returns at the first failed
        /// read, and later fields keep their earlier values.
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
                ret = srcBuf.readUInt32(ref dwCheckPointNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A wire count over 32 is refused before any indexing. Entries past the count keep
                // their earlier contents.
                if (32 < dwCheckPointNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwCheckPointNum; i++)
                {
                    ret = astCheckPointInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwBeginTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwMyTeamID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwEndTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTeamNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // A wire count over 100 is refused before indexing into astTeamInfo.
                if (100 < dwTeamNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)dwTeamNum; i++)
                {
                    ret = astTeamInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt32(ref dwMyMileage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwTotalMileage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSummaryInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
