using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request GetGlobalCfg, client to server.
    public class CSReqGetGlobalCfgPara
    {
        /// <summary>
        /// Fields are declared in the order pack writes them and unpack reads them. Adding a field
        /// means changing both methods at the same position.
        /// </summary>
        public ulong ullFlag;
        public uint dwVersionTCarActive;
        public uint dwVersionGiftPackage;
        public uint dwVersionDriftCarCommonCfg;
        public uint dwVersionDriftWorldCfg;
        public uint dwVersionPVP;
        public uint dwVersionJewelMaterial;
        public uint dwVersionJewelMaterialPrice;
        public uint dwVersionJewelAttriPrice;
        public uint dwVersionVehicleDefSkill;
        /// <summary>
        /// Allocated in the constructor, as is stClientVersionRacerDFSkill. construct, pack and
        /// unpack use both of them without a null check.
        /// </summary>
        public DataVersion stClientVersionVehicleDefSkill;
        public uint dwVersionRacerDFSkill;
        public DataVersion stClientVersionRacerDFSkill;
        public uint dwVersionNoble;
        public uint dwVersionRelayMode;
        public uint dwVersionSweep;
        public uint dwVersionVehicleExchange;
        public uint dwVersionGuild;
        public uint dwVersionTCarPart;
        public uint dwVersionFireCom;
        public uint dwVersionFireBox;
        public uint dwVersionPhysicalPointCfg;
        public uint dwVersionDriftNoble;

        /// <summary>
        /// Only the two nested DataVersion objects need allocating; every other field is a value
        /// type.
        /// </summary>
        public CSReqGetGlobalCfgPara()
        {
            stClientVersionVehicleDefSkill = new DataVersion();
            stClientVersionRacerDFSkill = new DataVersion();
        }

        public static readonly uint BASEVERSION = 270;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes all fields and resets the two nested versions in declaration order. If a nested
        /// construct fails, this returns at once, and the fields after that point keep their
        /// earlier values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ullFlag = 0;
            dwVersionTCarActive = 0;
            dwVersionGiftPackage = 0;
            dwVersionDriftCarCommonCfg = 0;
            dwVersionDriftWorldCfg = 0;
            dwVersionPVP = 0;
            dwVersionJewelMaterial = 0;
            dwVersionJewelMaterialPrice = 0;
            dwVersionJewelAttriPrice = 0;
            dwVersionVehicleDefSkill = 0;
            ret = stClientVersionVehicleDefSkill.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwVersionRacerDFSkill = 0;
            ret = stClientVersionRacerDFSkill.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            dwVersionNoble = 0;
            dwVersionRelayMode = 0;
            dwVersionSweep = 0;
            dwVersionVehicleExchange = 0;
            dwVersionGuild = 0;
            dwVersionTCarPart = 0;
            dwVersionFireCom = 0;
            dwVersionFireBox = 0;
            dwVersionPhysicalPointCfg = 0;
            dwVersionDriftNoble = 0;
            return ret;
        }

        /// <summary>
        /// Writes 88 fixed bytes (the 8-byte ullFlag plus twenty 4-byte fields), then adds the two
        /// nested DataVersion encodings, all in declaration order. Each nested one sits right after
        /// its matching dwVersion field. Moving either would shift every later field when unpacked.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // A cutVer of 0, or any value above 714, becomes 714. For example, 0 becomes 714 and
            // 800 becomes 714.
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            // For cutVer 1 to 269 this returns with nothing written.
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt64(ullFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionTCarActive);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionGiftPackage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionDriftCarCommonCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionDriftWorldCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionPVP);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionJewelMaterial);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionJewelMaterialPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionJewelAttriPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionVehicleDefSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The nested struct receives the clamped cutVer, so its own version check sees 714
                // when the caller passed 0.
                ret = stClientVersionVehicleDefSkill.pack(ref destBuf, cutVer);
                // If this fails, the bytes for ullFlag through dwVersionVehicleDefSkill are
                // already in destBuf.
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionRacerDFSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stClientVersionRacerDFSkill.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionRelayMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionSweep);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionVehicleExchange);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionGuild);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionTCarPart);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionFireCom);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionFireBox);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVersionPhysicalPointCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // This is the last field. Appending new fields after it, in both pack and unpack,
                // leaves every earlier byte offset unchanged.
                ret = destBuf.writeUInt32(dwVersionDriftNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads fields in the same order pack writes them. The first failed read returns at once,
        /// so the fields after it keep whatever they held before the call.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt64(ref ullFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionTCarActive);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionGiftPackage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionDriftCarCommonCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionDriftWorldCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionPVP);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionJewelMaterial);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionJewelMaterialPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionJewelAttriPrice);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionVehicleDefSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Uses the clamped cutVer, matching what pack passes to the same nested struct.
                ret = stClientVersionVehicleDefSkill.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionRacerDFSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stClientVersionRacerDFSkill.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionRelayMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionSweep);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionVehicleExchange);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionGuild);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionTCarPart);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionFireCom);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionFireBox);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionPhysicalPointCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVersionDriftNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
