using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response UpgradeDriftCarSkill, server to client.
    public class CSResUpgradeDriftCarSkillPara
    {
        /// <summary>
        /// Fields are written and read in declaration order, and the wire carries no field tags.
        /// Pack and unpack must therefore keep the same order.
        /// </summary>
        public PromptInfo stResultInfo;
        public MoneyUseInfo stSliverCoinUseInfo;
        public DriftCarInfoArray stDriftCarInfoArray;
        public uint dwCurTechPoint;
        public ulong ullNextTechPointChargeTime;
        public uint dwSkillID;
        public ushort wToLv;

        /// <summary>
        /// The nested records are allocated here, so construct, pack and unpack never meet a null
        /// member.
        /// </summary>
        public CSResUpgradeDriftCarSkillPara()
        {
            stResultInfo = new PromptInfo();
            stSliverCoinUseInfo = new MoneyUseInfo();
            stDriftCarInfoArray = new DriftCarInfoArray();
        }

        public static readonly uint BASEVERSION = 609;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Returns at the first nested error, so later members and the scalars are left unreset.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stSliverCoinUseInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stDriftCarInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwCurTechPoint = 0;
            ullNextTechPointChargeTime = 0;
            dwSkillID = 0;
            wToLv = 0;
            return ret;
        }

        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0 or above CURRVERSION means the current layout, 714. One below
            // BASEVERSION is rejected: 600 fails here because BASEVERSION is 609. No field is
            // gated by version, so every accepted cutVer gives the same bytes.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSliverCoinUseInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The scalar tail after the three nested records is 4 + 8 + 4 + 2 = 18 bytes.
                ret = destBuf.writeUInt32(dwCurTechPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullNextTechPointChargeTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwSkillID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wToLv);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Uses the same clamping as pack, so a caller may pass 0 to read at the current
            // version.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSliverCoinUseInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwCurTechPoint);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullNextTechPointChargeTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwSkillID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wToLv);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
