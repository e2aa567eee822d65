using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response PlayerInfo, server to client.
    public class CSResPlayerInfoPara
    {
        /// <summary>
        /// Layout is stResultInfo, then each list as its count followed by that many entries,
        /// interleaved with fixed members. pack and unpack walk the same order, so any change must
        /// be made in both.
        /// </summary>
        public PromptInfo stResultInfo;
        /// <summary>
        /// A 16-bit count, but only 100 entries are allowed.
        /// </summary>
        public ushort wItemNum;
        public ItemValueInfo[] astItemInfo;
        public byte bWeaponInfoNum;
        public PlayerWeaponInfo[] astWeaponInfo;
        public PlayerBaseInfo stPlayerBaseInfo;
        public DriftCarInfoArray stDriftCarInfoArray;
        public byte bRacerInfoNum;
        public RacerInfo[] astRacerInfo;
        public ushort wTCarSkillRefitNum;
        public TCarSkillRefit[] astTCarSkillRefitArray;
        public byte bQQVipFlag;
        public PlatBaseInfo stPlatBaseInfo;
        public ushort wVehicleCombatNum;
        public VehicleCombatInfo[] astVehicleCombatInfo;
        public byte bVipFreeItemNum;
        /// <summary>
        /// Plain 32-bit IDs. Only the first bVipFreeItemNum are sent.
        /// </summary>
        public uint[] VipFreeItemID;
        public int iVipDiscount;
        public uint dwVipEndTime;
        public ushort wJewelNum;
        public JewelInfo[] astJewelInfo;
        public uint dwItemNumInWareHouse;

        /// <summary>
        /// Every list gets 100 preallocated entries, the most any count may name.
        /// </summary>
        public CSResPlayerInfoPara()
        {
            stResultInfo = new PromptInfo();
            astItemInfo = new ItemValueInfo[100];
            for (int i = 0; i < 100; i++) astItemInfo[i] = new ItemValueInfo();
            astWeaponInfo = new PlayerWeaponInfo[100];
            for (int i = 0; i < 100; i++) astWeaponInfo[i] = new PlayerWeaponInfo();
            stPlayerBaseInfo = new PlayerBaseInfo();
            stDriftCarInfoArray = new DriftCarInfoArray();
            astRacerInfo = new RacerInfo[100];
            for (int i = 0; i < 100; i++) astRacerInfo[i] = new RacerInfo();
            astTCarSkillRefitArray = new TCarSkillRefit[100];
            for (int i = 0; i < 100; i++) astTCarSkillRefitArray[i] = new TCarSkillRefit();
            stPlatBaseInfo = new PlatBaseInfo();
            astVehicleCombatInfo = new VehicleCombatInfo[100];
            for (int i = 0; i < 100; i++) astVehicleCombatInfo[i] = new VehicleCombatInfo();
            VipFreeItemID = new uint[100];
            astJewelInfo = new JewelInfo[100];
            for (int i = 0; i < 100; i++) astJewelInfo[i] = new JewelInfo();
        }

        /// <summary>
        /// With a base of 1, the version check never fails. A cutVer of 0 is first turned into 714,
        /// and every other value is at least 1.
        /// </summary>
        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Zeroes every count and scalar and constructs all 100 entries of each list, stopping at
        /// the first member error.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            wItemNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astItemInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bWeaponInfoNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astWeaponInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            ret = stPlayerBaseInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ret = stDriftCarInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bRacerInfoNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astRacerInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            wTCarSkillRefitNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astTCarSkillRefitArray[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bQQVipFlag = 0;
            ret = stPlatBaseInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            wVehicleCombatNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astVehicleCombatInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            bVipFreeItemNum = 0;
            // The uint array has no construct of its own, so it is zeroed directly.
            Array.Clear(VipFreeItemID, 0, VipFreeItemID.Length);
            iVipDiscount = 0;
            dwVipEndTime = 0;
            wJewelNum = 0;
            for (int i = 0; i < 100; i++)
            {
                ret = astJewelInfo[i].construct();
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            dwItemNumInWareHouse = 0;
            return ret;
        }

        /// <summary>
        /// Each count is written before its limit check. When TDR_ERR_REFER_SURPASS_COUNT comes
        /// back, that count is already in destBuf.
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
                ret = destBuf.writeUInt16(wItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The 16-bit count allows up to 65535, but only 100 slots exist.
                if (100 < wItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wItemNum; i++)
                {
                    ret = astItemInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bWeaponInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The byte count can reach 255 but is limited to 100.
                if (100 < bWeaponInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bWeaponInfoNum; i++)
                {
                    ret = astWeaponInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // The two fixed members sit between the weapon and racer lists and carry no count.
                ret = stPlayerBaseInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bRacerInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bRacerInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRacerInfoNum; i++)
                {
                    ret = astRacerInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt16(wTCarSkillRefitNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wTCarSkillRefitNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wTCarSkillRefitNum; i++)
                {
                    ret = astTCarSkillRefitArray[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bQQVipFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPlatBaseInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wVehicleCombatNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wVehicleCombatNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wVehicleCombatNum; i++)
                {
                    ret = astVehicleCombatInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bVipFreeItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bVipFreeItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                // Each free item ID takes 4 bytes. For example, 3 IDs take 1 count byte plus 12
                // bytes.
                for (int i = 0; i < (int)bVipFreeItemNum; i++)
                {
                    ret = destBuf.writeUInt32(VipFreeItemID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // The only signed scalar in this answer.
                ret = destBuf.writeInt32(iVipDiscount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVipEndTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wJewelNum; i++)
                {
                    ret = astJewelInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwItemNumInWareHouse);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads in the order pack writes. On the first error it returns with earlier fields
        /// already replaced. Entries after each count keep old contents, so call construct first if
        /// stale entries matter.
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
                ret = srcBuf.readUInt16(ref wItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The wire count is checked before the loop so it cannot index past the 100 slots.
                if (100 < wItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wItemNum; i++)
                {
                    ret = astItemInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bWeaponInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bWeaponInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bWeaponInfoNum; i++)
                {
                    ret = astWeaponInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = stPlayerBaseInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bRacerInfoNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Limits the racer count to the 100 slots before any entry is read.
                if (100 < bRacerInfoNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bRacerInfoNum; i++)
                {
                    ret = astRacerInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt16(ref wTCarSkillRefitNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wTCarSkillRefitNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wTCarSkillRefitNum; i++)
                {
                    ret = astTCarSkillRefitArray[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bQQVipFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPlatBaseInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wVehicleCombatNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wVehicleCombatNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wVehicleCombatNum; i++)
                {
                    ret = astVehicleCombatInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bVipFreeItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < bVipFreeItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bVipFreeItemNum; i++)
                {
                    // Reads straight into the preallocated array element.
                    ret = srcBuf.readUInt32(ref VipFreeItemID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readInt32(ref iVipDiscount);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVipEndTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wJewelNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                if (100 < wJewelNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)wJewelNum; i++)
                {
                    ret = astJewelInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                // Last field. Anything left in srcBuf after it is not consumed here.
                ret = srcBuf.readUInt32(ref dwItemNumInWareHouse);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
