using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Response GetGlobalCfg, server to client.
    public class CSResGetGlobalCfgPara
    {
        /// <summary>
        /// The wire layout follows this declaration order exactly. Each bNeedUpdate byte is sent
        /// right before the struct it is named after, except for the drift world pair noted below.
        /// </summary>
        public PromptInfo stResultInfo;
        public byte bNeedUpdateMonthAccLoginTaskInfo;
        public MonthAccLoginTaskInfo stMonthAccLoginTaskInfo;
        public byte bNeedUpdateTCarActiveCfg;
        public TCarActiveCfgArray stTCarActiveCfgArray;
        public byte bNeedUpdateGiftPackageInfo;
        public GiftPackageInfo stGiftPackageInfo;
        public byte bNeedUpdateFireComCfg;
        public FireComCfg stFireComCfg;
        public byte bNeedUpdateFireBoxCfg;
        public FireBoxCfg stFireBoxCfg;
        public byte bNeedUpdateTCarPartCfg;
        public STTCarPartCfg stTCarPartCfg;
        public byte bNeedUpdateDriftCarCommonCfg;
        public DriftCarCommonCfgForClient stDriftCarCommonCfgForClient;
        /// <summary>
        /// stDriftWorldCfg has no flag in front of it. Its flag, bNeedUpdateDriftWorldCfg, is sent
        /// much later, after the physical point buy config.
        /// </summary>
        public DriftWorldCfg stDriftWorldCfg;
        /// <summary>
        /// Sent as a full 8-byte value between the drift world config and the PVP flag.
        /// </summary>
        public ulong ullGuideStatusOfUI;
        public byte bNeedUpdatePVP;
        public PVPCfg stPVPCfg;
        public byte bNeedUpdateJewelMaterial;
        public JewelMaterialPriceCfg stJewelMaterialPriceCfg;
        public byte bNeedUpdateJewelAttriPriceCfg;
        public JewelAttriPriceCfg stJewelAttriPriceCfg;
        public byte bNeedUpdateContinuedLoginAwardInfo;
        public ContinuedLoginAwardInfo stContinuedLoginAwardInfo;
        public byte bNeedUpdateVehicleDefSkill;
        public VehicleSkillInfoArray stVehicleSkillInfoArray;
        public byte bNeedUpdateDFSkill;
        public RacerDFSkillArray stRacerDFSkillArray;
        public byte bNeedUpdateGameModeInfo;
        public GameModeInfo stGameModeInfo;
        public byte bNeedUpdateVehicleActivityInfo;
        public VehicleActivityInfoArray stVehicleActivityInfo;
        public byte bNeedUpdateNoble;
        public NobleCfg stNobleCfg;
        public byte bNeedUpdateRelayModeCfgInfo;
        public RelayModeCfgInfo stRelayModeCfgInfo;
        public byte bNeedUpdateSweep;
        public SweepTicketCfg stSweepTicketCfg;
        public byte bNeedUpdateVehicleExchangeInfo;
        public VehicleExchangeInfo stVehicleExchangeInfo;
        public byte bNeedUpdateGuildCfg;
        public GuildCfg stGuildCfg;
        public byte bNeedUpdateVisibleFlagCfg;
        public VisibleFlagCfg stVisibleFlagCfg;
        public byte bNeedUpdatePhysicalPointBuyCfg;
        public PhysicalPointBuyCfg stPhysicalPointBuyCfg;
        /// <summary>
        /// No struct follows this flag. The drift world config it is named after is sent earlier,
        /// right after the drift car common config.
        /// </summary>
        public byte bNeedUpdateDriftWorldCfg;
        public byte bNeedUpdateDriftNoble;
        public DriftNobleCfg stDriftNobleCfg;
        /// <summary>
        /// The three trailing 64-bit values close the message, 24 bytes in total.
        /// </summary>
        public ulong ullValidLanguageType;
        public ulong ullDisableFlag;
        public ulong ullValidAreaWithThirdPartyPayment;

        /// <summary>
        /// Allocates every nested config once. In this class, construct, pack and unpack reuse
        /// these instances and never replace them, so none may be left null.
        /// </summary>
        public CSResGetGlobalCfgPara()
        {
            stResultInfo = new PromptInfo();
            stMonthAccLoginTaskInfo = new MonthAccLoginTaskInfo();
            stTCarActiveCfgArray = new TCarActiveCfgArray();
            stGiftPackageInfo = new GiftPackageInfo();
            stFireComCfg = new FireComCfg();
            stFireBoxCfg = new FireBoxCfg();
            stTCarPartCfg = new STTCarPartCfg();
            stDriftCarCommonCfgForClient = new DriftCarCommonCfgForClient();
            stDriftWorldCfg = new DriftWorldCfg();
            stPVPCfg = new PVPCfg();
            stJewelMaterialPriceCfg = new JewelMaterialPriceCfg();
            stJewelAttriPriceCfg = new JewelAttriPriceCfg();
            stContinuedLoginAwardInfo = new ContinuedLoginAwardInfo();
            stVehicleSkillInfoArray = new VehicleSkillInfoArray();
            stRacerDFSkillArray = new RacerDFSkillArray();
            stGameModeInfo = new GameModeInfo();
            stVehicleActivityInfo = new VehicleActivityInfoArray();
            stNobleCfg = new NobleCfg();
            stRelayModeCfgInfo = new RelayModeCfgInfo();
            stSweepTicketCfg = new SweepTicketCfg();
            stVehicleExchangeInfo = new VehicleExchangeInfo();
            stGuildCfg = new GuildCfg();
            stVisibleFlagCfg = new VisibleFlagCfg();
            stPhysicalPointBuyCfg = new PhysicalPointBuyCfg();
            stDriftNobleCfg = new DriftNobleCfg();
        }

        /// <summary>
        /// A cutVer from 1 to 269 is refused. Zero, or anything above 714, becomes 714 and is
        /// passed unchanged to every nested pack and unpack.
        /// </summary>
        public static readonly uint BASEVERSION = 270;
        public static readonly uint CURRVERSION = 714;

        /// <summary>
        /// Clears every flag and scalar to zero and resets each nested config in place, in wire
        /// order. A failing nested construct ends the call there, so later fields keep their old
        /// values.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            ret = stResultInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateMonthAccLoginTaskInfo = 0;
            ret = stMonthAccLoginTaskInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateTCarActiveCfg = 0;
            ret = stTCarActiveCfgArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateGiftPackageInfo = 0;
            ret = stGiftPackageInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateFireComCfg = 0;
            ret = stFireComCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateFireBoxCfg = 0;
            ret = stFireBoxCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateTCarPartCfg = 0;
            ret = stTCarPartCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateDriftCarCommonCfg = 0;
            ret = stDriftCarCommonCfgForClient.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // No flag is reset just before this config, because none precedes it on the wire.
            ret = stDriftWorldCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ullGuideStatusOfUI = 0;
            bNeedUpdatePVP = 0;
            ret = stPVPCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateJewelMaterial = 0;
            ret = stJewelMaterialPriceCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateJewelAttriPriceCfg = 0;
            ret = stJewelAttriPriceCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateContinuedLoginAwardInfo = 0;
            ret = stContinuedLoginAwardInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateVehicleDefSkill = 0;
            ret = stVehicleSkillInfoArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateDFSkill = 0;
            ret = stRacerDFSkillArray.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateGameModeInfo = 0;
            ret = stGameModeInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateVehicleActivityInfo = 0;
            ret = stVehicleActivityInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateNoble = 0;
            ret = stNobleCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateRelayModeCfgInfo = 0;
            ret = stRelayModeCfgInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateSweep = 0;
            ret = stSweepTicketCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateVehicleExchangeInfo = 0;
            ret = stVehicleExchangeInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateGuildCfg = 0;
            ret = stGuildCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdateVisibleFlagCfg = 0;
            ret = stVisibleFlagCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bNeedUpdatePhysicalPointBuyCfg = 0;
            ret = stPhysicalPointBuyCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            // The drift world flag is reset here, in its wire position, not beside
            // stDriftWorldCfg.
            bNeedUpdateDriftWorldCfg = 0;
            bNeedUpdateDriftNoble = 0;
            ret = stDriftNobleCfg.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            ullValidLanguageType = 0;
            ullDisableFlag = 0;
            ullValidAreaWithThirdPartyPayment = 0;
            return ret;
        }

        /// <summary>
        /// Each flag byte is written as it stands, and the struct after it is packed whether the
        /// flag is zero or not, so every config is in the payload on every call. The first failing
        /// write ends the call with destBuf partly filled.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                // The result info is packed with the same normalized cutVer as every config below.
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateMonthAccLoginTaskInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMonthAccLoginTaskInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateTCarActiveCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stTCarActiveCfgArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateGiftPackageInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stGiftPackageInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateFireComCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stFireComCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateFireBoxCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stFireBoxCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateTCarPartCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stTCarPartCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateDriftCarCommonCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarCommonCfgForClient.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Packed right after the drift car common config, with no flag byte of its own.
                // Adding a byte here would shift every later field for the reader.
                ret = stDriftWorldCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Written as 8 bytes, between the drift world config and the PVP flag.
                ret = destBuf.writeUInt64(ullGuideStatusOfUI);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdatePVP);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPVPCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateJewelMaterial);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stJewelMaterialPriceCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateJewelAttriPriceCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stJewelAttriPriceCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateContinuedLoginAwardInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stContinuedLoginAwardInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateVehicleDefSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleSkillInfoArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateDFSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stRacerDFSkillArray.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateGameModeInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stGameModeInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateVehicleActivityInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleActivityInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stNobleCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateRelayModeCfgInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stRelayModeCfgInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateSweep);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSweepTicketCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateVehicleExchangeInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleExchangeInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateGuildCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stGuildCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateVisibleFlagCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVisibleFlagCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdatePhysicalPointBuyCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPhysicalPointBuyCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The drift world flag sits here, far from the config it names. Moving it in front
                // of stDriftWorldCfg would change the wire layout on both sides.
                ret = destBuf.writeUInt8(bNeedUpdateDriftWorldCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bNeedUpdateDriftNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftNobleCfg.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The last 24 bytes are language type, disable flag and third-party payment area,
                // each a 64-bit value, in this order.
                ret = destBuf.writeUInt64(ullValidLanguageType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullDisableFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt64(ullValidAreaWithThirdPartyPayment);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Reads in exactly the order pack writes. Flag values are stored but do not decide whether
        /// the following config is read: every config is always unpacked. The call returns at the
        /// first failed read, leaving earlier fields updated and later ones with their previous
        /// contents.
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
                ret = srcBuf.readUInt8(ref bNeedUpdateMonthAccLoginTaskInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stMonthAccLoginTaskInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateTCarActiveCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stTCarActiveCfgArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateGiftPackageInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stGiftPackageInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateFireComCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stFireComCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateFireBoxCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stFireBoxCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateTCarPartCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stTCarPartCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateDriftCarCommonCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftCarCommonCfgForClient.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // No flag is read before this config. Reading one here would misalign every field
                // that follows.
                ret = stDriftWorldCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullGuideStatusOfUI);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdatePVP);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPVPCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateJewelMaterial);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stJewelMaterialPriceCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateJewelAttriPriceCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stJewelAttriPriceCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateContinuedLoginAwardInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stContinuedLoginAwardInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateVehicleDefSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleSkillInfoArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateDFSkill);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stRacerDFSkillArray.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateGameModeInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stGameModeInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateVehicleActivityInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleActivityInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stNobleCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateRelayModeCfgInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stRelayModeCfgInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateSweep);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stSweepTicketCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateVehicleExchangeInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVehicleExchangeInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateGuildCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stGuildCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateVisibleFlagCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stVisibleFlagCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdatePhysicalPointBuyCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stPhysicalPointBuyCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Read at this position to match pack. It is the flag for the drift world config
                // that was read much earlier.
                ret = srcBuf.readUInt8(ref bNeedUpdateDriftWorldCfg);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bNeedUpdateDriftNoble);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = stDriftNobleCfg.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // These three 64-bit values are the final 24 bytes. If one of these reads fails,
                // every field before it has already been overwritten.
                ret = srcBuf.readUInt64(ref ullValidLanguageType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullDisableFlag);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt64(ref ullValidAreaWithThirdPartyPayment);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
