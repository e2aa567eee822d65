/*
 * Holds a flat table of uint numbers for CSMsgPara: two bounds, BASEVERSION at 1 and CURRVERSION
 * at 714, and one VERSION_ field per message parameter name, each set to a value inside that range
 * (the smallest is 7, the largest 714). All fields are static readonly, so they are assigned once
 * when the type is initialized and nothing in this class changes them afterwards. There are no
 * methods and no call order to keep. Request names mostly sit next to a response name holding the
 * same number, and the table is not sorted by value, so each entry can only be found by its field
 * name.
 */
namespace Protocol
{
	public partial class CSMsgPara
	{
		/// <summary>
		/// Lowest value of the scale. Every VERSION_ field in this table is at least 1, and the
		/// smallest actually used is 7. Because these are static readonly rather than const, the
		/// number is read from the field at run time. Code compiled against the class picks up a
		/// changed value without being rebuilt, but the fields cannot serve as switch case labels
		/// or attribute arguments.
		/// </summary>
		public static readonly uint BASEVERSION = (uint)1;
		/// <summary>
		/// Highest value of the scale. No VERSION_ field exceeds 714, and
		/// VERSION_stReqSendFriendTireGiftPara equals it exactly. The table keeps every entry
		/// within BASEVERSION..CURRVERSION. A new entry above 714 would break that unless this
		/// bound is raised with it. Raising the bound alone leaves every existing entry untouched.
		/// </summary>
		public static readonly uint CURRVERSION = (uint)714;
		/// <summary>
		/// Each (uint) cast turns an int literal into a compile-time constant conversion. Constant
		/// conversions are checked, so a negative literal such as (uint)-1 is rejected by the
		/// compiler instead of wrapping to 4294967295. That forces every entry to be zero or more.
		/// </summary>
		public static readonly uint VERSION_stReqReportAntiDataPara = (uint)15;
		public static readonly uint VERSION_stResReportAntiDataPara = (uint)15;
		/// <summary>
		/// Has no matching response entry and stands alone at 21. Names containing Nty appear
		/// singly throughout the table, unlike the Req/Res pairs around them.
		/// </summary>
		public static readonly uint VERSION_stNtyItemOverduePara = (uint)21;
		public static readonly uint VERSION_stReqGetGameModeInfoPara = (uint)28;
		public static readonly uint VERSION_stResGetGameModeInfoPara = (uint)28;
		/// <summary>
		/// Shares 53 with the NtyRecv name below it, and also with the GetMatchPlayerNumInfo pair
		/// further down. Numbers are not unique across names, so a value cannot be mapped back to
		/// one field.
		/// </summary>
		public static readonly uint VERSION_stReqSendZippedMsgPara = (uint)53;
		public static readonly uint VERSION_stNtyRecvZippedMsgPara = (uint)53;
		public static readonly uint VERSION_stReqRechargeEnergyPara = (uint)118;
		public static readonly uint VERSION_stResRechargeEnergyPara = (uint)118;
		public static readonly uint VERSION_stReqGetWareHouseInfoPara = (uint)179;
		public static readonly uint VERSION_stResGetWareHouseInfoPara = (uint)179;
		public static readonly uint VERSION_stReqGetJewelAttriPriceCfgPara = (uint)191;
		public static readonly uint VERSION_stResGetJewelAttriPriceCfgPara = (uint)191;
		public static readonly uint VERSION_stReqGetRelayModeCfgPara = (uint)235;
		public static readonly uint VERSION_stResGetRelayModeCfgPara = (uint)235;
		/// <summary>
		/// From here many names carry the stCS prefix instead of st. The prefix is only part of the
		/// identifier and has no bearing on the number. A reference must match the whole name
		/// exactly.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetNobleCfgPara = (uint)239;
		public static readonly uint VERSION_stCSResGetNobleCfgPara = (uint)239;
		public static readonly uint VERSION_stCSReqNobleRefreshStationCDPara = (uint)247;
		public static readonly uint VERSION_stCSResNobleRefreshStationCDPara = (uint)247;
		public static readonly uint VERSION_stCSReqGetGlobalCfgPara = (uint)270;
		public static readonly uint VERSION_stCSResGetGlobalCfgPara = (uint)270;
		public static readonly uint VERSION_stCSReqGetSweepTicketCfgPara = (uint)273;
		public static readonly uint VERSION_stCSResGetSweepTicketCfgPara = (uint)273;
		public static readonly uint VERSION_stNtySweepTicketUpdatedPara = (uint)301;
		/// <summary>
		/// Four fields share 343, two Req/Res pairs with related names. Entries with the same
		/// number are independent fields, so editing one leaves the others at 343.
		/// </summary>
		public static readonly uint VERSION_stReqGetAnniversaryGameInfoPara = (uint)343;
		public static readonly uint VERSION_stResGetAnniversaryGameInfoPara = (uint)343;
		public static readonly uint VERSION_stReqGetAnniversaryGameAwardPara = (uint)343;
		public static readonly uint VERSION_stResGetAnniversaryGameAwardPara = (uint)343;
		/// <summary>
		/// Two Req/Res pairs share 504. The ascending stretch of values that started at 15
		/// continues up to the 574 entries just below.
		/// </summary>
		public static readonly uint VERSION_stCSReqQueryHaveAccountPara = (uint)504;
		public static readonly uint VERSION_stCSResQueryHaveAccountPara = (uint)504;
		public static readonly uint VERSION_stCSReqQueryBindAccountPara = (uint)504;
		public static readonly uint VERSION_stCSResQueryBindAccountPara = (uint)504;
		public static readonly uint VERSION_stNtyTCarPartBuyNumUpdatedPara = (uint)565;
		public static readonly uint VERSION_stCSNtyTriggerGetFireInfoPara = (uint)570;
		public static readonly uint VERSION_stCSReqRechargePhysicalPointPara = (uint)574;
		public static readonly uint VERSION_stCSResRechargePhysicalPointPara = (uint)574;
		/// <summary>
		/// The value drops from 574 to 77 here. The table rises in stretches and then restarts
		/// several times, so position says nothing about size. Adding or moving a field affects no
		/// other entry, because each one is read by its own name.
		/// </summary>
		public static readonly uint VERSION_stReqGetRacerDFSkillPara = (uint)77;
		public static readonly uint VERSION_stResGetRacerDFSkillPara = (uint)77;
		public static readonly uint VERSION_stCSReqEnlargeWarehousePara = (uint)180;
		public static readonly uint VERSION_stCSResEnlargeWarehousePara = (uint)180;
		public static readonly uint VERSION_stCSNtyTriggerGetJewelInfoPara = (uint)195;
		/// <summary>
		/// Some names end without the Para suffix, such as this trio at 195. The suffix is just
		/// part of the identifier, and a reference must spell the name as written.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetInstanceJewelInfo = (uint)195;
		public static readonly uint VERSION_stCSResGetInstanceJewelInfo = (uint)195;
		public static readonly uint VERSION_stCSReqGetVehicleCombatInfo = (uint)237;
		public static readonly uint VERSION_stCSResGetVehicleCombatInfo = (uint)237;
		public static readonly uint VERSION_stCSReqGetNobleLevelInfoPara = (uint)244;
		public static readonly uint VERSION_stCSResGetNobleLevelInfoPara = (uint)244;
		/// <summary>
		/// Six Req/Res pairs, twelve fields in all, share 276. The Uninstall pair right after them
		/// uses 279, so neighbours with similar names can still differ.
		/// </summary>
		public static readonly uint VERSION_stCSReqRefreshPVPNum = (uint)276;
		public static readonly uint VERSION_stCSResRefreshPVPNum = (uint)276;
		public static readonly uint VERSION_stCSReqInstallPVPSkill = (uint)276;
		public static readonly uint VERSION_stCSResInstallPVPSkill = (uint)276;
		public static readonly uint VERSION_stCSReqUpgradePVPSkill = (uint)276;
		public static readonly uint VERSION_stCSResUpgradePVPSkill = (uint)276;
		public static readonly uint VERSION_stCSReqComposePVPSkill = (uint)276;
		public static readonly uint VERSION_stCSResComposePVPSkill = (uint)276;
		public static readonly uint VERSION_stCSReqRefreshPVPShop = (uint)276;
		public static readonly uint VERSION_stCSResRefreshPVPShop = (uint)276;
		public static readonly uint VERSION_stCSReqBuyPVPShopItem = (uint)276;
		public static readonly uint VERSION_stCSResBuyPVPShopItem = (uint)276;
		public static readonly uint VERSION_stCSReqUninstallPVPSkill = (uint)279;
		public static readonly uint VERSION_stCSResUninstallPVPSkill = (uint)279;
		/// <summary>
		/// Two pairs at 284. The same naming scheme as the 276 group continues with a higher
		/// number.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetMultiPVPInfo = (uint)284;
		public static readonly uint VERSION_stCSResGetMultiPVPInfo = (uint)284;
		public static readonly uint VERSION_stCSReqUnlockPVPShopItem = (uint)284;
		public static readonly uint VERSION_stCSResUnlockPVPShopItem = (uint)284;
		public static readonly uint VERSION_stReqResetVehicleFragPara = (uint)338;
		public static readonly uint VERSION_stResResetVehicleFragPara = (uint)338;
		/// <summary>
		/// The 540 here is repeated by the UpGradeFire pair further down. Equal values can appear
		/// far apart in the table.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetFireInfoPara = (uint)540;
		public static readonly uint VERSION_stCSResGetFireInfoPara = (uint)540;
		public static readonly uint VERSION_stCSReqOpenFireBoxPara = (uint)563;
		public static readonly uint VERSION_stCSResOpenFireBoxPara = (uint)563;
		/// <summary>
		/// Three fields at 638, one of them a Nty entry. The BuyTechnologyPoint pair further down
		/// also uses 638.
		/// </summary>
		public static readonly uint VERSION_stCSNtyTriggerGetDriftCarInfoPara = (uint)638;
		public static readonly uint VERSION_stCSReqGetDriftCarInfoPara = (uint)638;
		public static readonly uint VERSION_stCSResGetDriftCarInfoPara = (uint)638;
		public static readonly uint VERSION_stCSReqGetPlayerCombatInfoPara = (uint)662;
		public static readonly uint VERSION_stCSResGetPlayerCombatInfoPara = (uint)662;
		public static readonly uint VERSION_stReqCheckReportProfileAwardPara = (uint)696;
		public static readonly uint VERSION_stResCheckReportProfileAwardPara = (uint)696;
		public static readonly uint VERSION_stReqGetReportProfileAwardPara = (uint)696;
		public static readonly uint VERSION_stResGetReportProfileAwardPara = (uint)696;
		public static readonly uint VERSION_stReqSNSShareAwardPara = (uint)698;
		public static readonly uint VERSION_stResSNSShareAwardPara = (uint)698;
		public static readonly uint VERSION_stCSReqReportGuideStatusOfUIPara = (uint)702;
		/// <summary>
		/// Spelled with ReS, unlike the Res used elsewhere. C# identifiers are case-sensitive, so
		/// any reference must use this exact spelling to compile.
		/// </summary>
		public static readonly uint VERSION_stCSReSReportGuideStatusOfUIPara = (uint)702;
		/// <summary>
		/// Also at 702, the value shared by the guide-status pair above and by the train-task and
		/// CDKey entries further down.
		/// </summary>
		public static readonly uint VERSION_stCSReqExchangeCDkeyPara = (uint)702;
		public static readonly uint VERSION_stCSResExchangeCDkeyPara = (uint)702;
		/// <summary>
		/// At 710 this is the top of its stretch. The next entry restarts at 24.
		/// </summary>
		public static readonly uint VERSION_stReqReportScoreExceededFriendList = (uint)710;
		public static readonly uint VERSION_stResReportScoreExceededFriendList = (uint)710;
		/// <summary>
		/// A new ascending stretch starts at 24 and runs through the 337 pair.
		/// </summary>
		public static readonly uint VERSION_stReqGetMatchInfoPara = (uint)24;
		public static readonly uint VERSION_stResGetMatchInfoPara = (uint)24;
		public static readonly uint VERSION_stReqJoinMatchPara = (uint)26;
		public static readonly uint VERSION_stResJoinMatchPara = (uint)26;
		public static readonly uint VERSION_stReqTakeMatchAwardPara = (uint)26;
		public static readonly uint VERSION_stResTakeMatchAwardPara = (uint)26;
		public static readonly uint VERSION_stReqReportMatchCheatPara = (uint)33;
		public static readonly uint VERSION_stResReportMatchCheatPara = (uint)33;
		/// <summary>
		/// Ten fields share 42, four Req/Res pairs plus two Nty entries. Changing the number for
		/// one leaves the other nine untouched.
		/// </summary>
		public static readonly uint VERSION_stReqGetPVPMatchInfoPara = (uint)42;
		public static readonly uint VERSION_stResGetPVPMatchInfoPara = (uint)42;
		public static readonly uint VERSION_stReqJoinPVPMatchPara = (uint)42;
		public static readonly uint VERSION_stResJoinPVPMatchPara = (uint)42;
		public static readonly uint VERSION_stReqCancelJoinPVPMatchPara = (uint)42;
		public static readonly uint VERSION_stResCancelJoinPVPMatchPara = (uint)42;
		public static readonly uint VERSION_stNtyPVPMatchReadyPara = (uint)42;
		public static readonly uint VERSION_stReqGetPVPMatchRivalInfoPara = (uint)42;
		public static readonly uint VERSION_stResGetPVPMatchRivalInfoPara = (uint)42;
		public static readonly uint VERSION_stNtyPVPMatchingTimeoutPara = (uint)42;
		public static readonly uint VERSION_stReqGetMatchPlayerNumInfoPara = (uint)53;
		public static readonly uint VERSION_stResGetMatchPlayerNumInfoPara = (uint)53;
		/// <summary>
		/// Three Req/Res pairs share 110. Their names have no Para suffix.
		/// </summary>
		public static readonly uint VERSION_stReqGetStationInfo = (uint)110;
		public static readonly uint VERSION_stResGetStationInfo = (uint)110;
		public static readonly uint VERSION_stReqUnlockStation = (uint)110;
		public static readonly uint VERSION_stResUnlockStation = (uint)110;
		public static readonly uint VERSION_stReqGetStationCfg = (uint)110;
		public static readonly uint VERSION_stResGetStationCfg = (uint)110;
		public static readonly uint VERSION_stReqGetStarModeCfg = (uint)198;
		public static readonly uint VERSION_stResGetStarModeCfg = (uint)198;
		/// <summary>
		/// Five fields at 265, two pairs plus a Nty entry. VERSION_stCSMulMsgHolderPara further
		/// down holds the same number.
		/// </summary>
		public static readonly uint VERSION_stCSReqMulMatchingPara = (uint)265;
		public static readonly uint VERSION_stCSResMulMatchingPara = (uint)265;
		public static readonly uint VERSION_stCSReqGetMulMatchingResultPara = (uint)265;
		public static readonly uint VERSION_stCSResGetMulMatchingResultPara = (uint)265;
		public static readonly uint VERSION_stCSNtyMulMatchingReadyPara = (uint)265;
		/// <summary>
		/// The sweep and matching-cancel entries share 273 with the SweepTicketCfg pair near the
		/// top of the table. The same number can turn up in separate stretches.
		/// </summary>
		public static readonly uint VERSION_stReqSweepStationPara = (uint)273;
		public static readonly uint VERSION_stResSweepStationPara = (uint)273;
		public static readonly uint VERSION_stCSNtyMulMatchingTimeoutPara = (uint)273;
		public static readonly uint VERSION_stCSReqMulCancleMatchingPara = (uint)273;
		public static readonly uint VERSION_stCSResMulCancleMatchingPara = (uint)273;
		public static readonly uint VERSION_stReqBuyGiftPackagePara = (uint)331;
		public static readonly uint VERSION_stResBuyGiftPackagePara = (uint)331;
		public static readonly uint VERSION_stReqVehicleExchangePara = (uint)337;
		public static readonly uint VERSION_stResVehicleExchangePara = (uint)337;
		/// <summary>
		/// The value restarts at 75 for another stretch, which climbs to the 628 entries.
		/// </summary>
		public static readonly uint VERSION_stReqUpgradeWeaponPara = (uint)75;
		public static readonly uint VERSION_stResUpgradeWeaponPara = (uint)75;
		/// <summary>
		/// Six Req/Res pairs, twelve fields, share 170.
		/// </summary>
		public static readonly uint VERSION_stCSReqUpgradeJewelPara = (uint)170;
		public static readonly uint VERSION_stCSResUpgradeJewelPara = (uint)170;
		public static readonly uint VERSION_stCSReqAdvanceJewelPara = (uint)170;
		public static readonly uint VERSION_stCSResAdvanceJewelPara = (uint)170;
		public static readonly uint VERSION_stCSReqMountJewelPara = (uint)170;
		public static readonly uint VERSION_stCSResMountJewelPara = (uint)170;
		public static readonly uint VERSION_stCSReqTakeOffJewelPara = (uint)170;
		public static readonly uint VERSION_stCSResTakeOffJewelPara = (uint)170;
		public static readonly uint VERSION_stCSReqPunchPara = (uint)170;
		public static readonly uint VERSION_stCSResPunchPara = (uint)170;
		public static readonly uint VERSION_stCSReqResetAndLockJewelAttriPara = (uint)170;
		public static readonly uint VERSION_stCSResResetAndLockJewelAttriPara = (uint)170;
		/// <summary>
		/// Two pairs share 191, the same value as the JewelAttriPriceCfg pair near the top.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetJewelMaterialPriceCfgPara = (uint)191;
		public static readonly uint VERSION_stCSResGetJewelMaterialPriceCfgPara = (uint)191;
		public static readonly uint VERSION_stCSReqSellJewelMaterialPara = (uint)191;
		public static readonly uint VERSION_stCSResSellJewelMaterialPara = (uint)191;
		public static readonly uint VERSION_stCSReqUpGradeFirePara = (uint)540;
		public static readonly uint VERSION_stCSResUpGradeFirePara = (uint)540;
		public static readonly uint VERSION_stCSReqGetFireExplorePointPara = (uint)548;
		public static readonly uint VERSION_stCSResGetFireExplorePointPara = (uint)548;
		public static readonly uint VERSION_stCSReqExploreFireFragPara = (uint)548;
		public static readonly uint VERSION_stCSResExploreFireFragPara = (uint)548;
		public static readonly uint VERSION_stCSReqBuyTCarPartPara = (uint)563;
		public static readonly uint VERSION_stCSResBuyTCarPartPara = (uint)563;
		/// <summary>
		/// 616 is followed by two pairs at 628, so this stretch is still rising.
		/// </summary>
		public static readonly uint VERSION_stCSReqSellDriftCarPara = (uint)616;
		public static readonly uint VERSION_stCSResSellDriftCarPara = (uint)616;
		public static readonly uint VERSION_stCSReqGetDriftCarDeposePara = (uint)628;
		public static readonly uint VERSION_stCSResGetDriftCarDeposePara = (uint)628;
		public static readonly uint VERSION_stCSReqDriftConsumePara = (uint)628;
		public static readonly uint VERSION_stCSResDriftConsumePara = (uint)628;
		/// <summary>
		/// Has no response partner and is the only field equal to CURRVERSION (714). Any comparison
		/// against CURRVERSION holds with equality for this entry.
		/// </summary>
		public static readonly uint VERSION_stReqSendFriendTireGiftPara = (uint)714;
		/// <summary>
		/// The value restarts at 71 right after the 714 entry.
		/// </summary>
		public static readonly uint VERSION_stReqFriendRelayBindPara = (uint)71;
		public static readonly uint VERSION_stResFriendRelayBindPara = (uint)71;
		public static readonly uint VERSION_stReqGetFriendRelayInfoPara = (uint)73;
		public static readonly uint VERSION_stResGetFriendRelayInfoPara = (uint)73;
		public static readonly uint VERSION_stCSReqAddInGameFriendPara = (uint)500;
		public static readonly uint VERSION_stCSResAddInGameFriendPara = (uint)500;
		public static readonly uint VERSION_stCSReqFeedBackAddInGameFriendPara = (uint)500;
		public static readonly uint VERSION_stCSResFeedBackAddInGameFriendPara = (uint)500;
		public static readonly uint VERSION_stCSReqDeleteInGameFriendPara = (uint)500;
		public static readonly uint VERSION_stCSResDeleteInGameFriendPara = (uint)500;
		/// <summary>
		/// The GetFriendState pair (700) is followed by a pair at 698. This stretch is not strictly
		/// ascending either, which rules out any lookup that assumes ordering.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetFriendState = (uint)700;
		public static readonly uint VERSION_stCSResGetFriendState = (uint)700;
		public static readonly uint VERSION_stCSReqGetRecommendFriendsPara = (uint)698;
		public static readonly uint VERSION_stCSResGetRecommendFriendsPara = (uint)698;
		/// <summary>
		/// Smallest value in the table, 7, well above BASEVERSION (1).
		/// </summary>
		public static readonly uint VERSION_stReqGetVehicleActivityInfoPara = (uint)7;
		public static readonly uint VERSION_stResGetVehicleActivityInfoPara = (uint)7;
		public static readonly uint VERSION_stCSReqGetVehicleDefSkillInfoPara = (uint)18;
		public static readonly uint VERSION_stCSResGetVehicleDefSkillInfoPara = (uint)18;
		/// <summary>
		/// Two pairs share 23.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetVehicleChangePowerCfgPara = (uint)23;
		public static readonly uint VERSION_stCSResGetVehicleChangePowerCfgPara = (uint)23;
		public static readonly uint VERSION_stCSReqChangePowerPara = (uint)23;
		public static readonly uint VERSION_stCSResChangePowerPara = (uint)23;
		public static readonly uint VERSION_stCSReqSpecialCarRefitPara = (uint)27;
		public static readonly uint VERSION_stCSResSpecialCarRefitPara = (uint)27;
		public static readonly uint VERSION_stCSReqTCarRefitPara = (uint)551;
		public static readonly uint VERSION_stCSResTCarRefitPara = (uint)551;
		public static readonly uint VERSION_stCSReqTCarSkillUpgradePara = (uint)553;
		public static readonly uint VERSION_stCSResTCarSkillUpgradePara = (uint)553;
		public static readonly uint VERSION_stCSReqTCarActivePara = (uint)555;
		public static readonly uint VERSION_stCSResTCarActivePara = (uint)555;
		/// <summary>
		/// Seven Req/Res pairs, fourteen fields, share 609. VERSION_stCSNtyDriftLevelUpPara further
		/// down also uses 609.
		/// </summary>
		public static readonly uint VERSION_stCSReqExchangeDriftCarPara = (uint)609;
		public static readonly uint VERSION_stCSResExchangeDriftCarPara = (uint)609;
		public static readonly uint VERSION_stCSReqUpgradeDriftCarPartsPara = (uint)609;
		public static readonly uint VERSION_stCSResUpgradeDriftCarPartsPara = (uint)609;
		public static readonly uint VERSION_stCSReqAdvancedDriftCarPartsPara = (uint)609;
		public static readonly uint VERSION_stCSResAdvancedDriftCarPartsPara = (uint)609;
		public static readonly uint VERSION_stCSReqUpgradeDriftCarPara = (uint)609;
		public static readonly uint VERSION_stCSResUpgradeDriftCarPara = (uint)609;
		public static readonly uint VERSION_stCSReqAdvancedDriftCarPara = (uint)609;
		public static readonly uint VERSION_stCSResAdvancedDriftCarPara = (uint)609;
		public static readonly uint VERSION_stCSReqCombineReformMaterialPara = (uint)609;
		public static readonly uint VERSION_stCSResCombineReformMaterialPara = (uint)609;
		public static readonly uint VERSION_stCSReqUpgradeDriftCarSkillPara = (uint)609;
		public static readonly uint VERSION_stCSResUpgradeDriftCarSkillPara = (uint)609;
		/// <summary>
		/// The plain pair sits at 48 and the Impl pair at 52, so similar names carry distinct
		/// values.
		/// </summary>
		public static readonly uint VERSION_stReqGetContinuedLoginAwardPara = (uint)48;
		public static readonly uint VERSION_stResGetContinuedLoginAwardPara = (uint)48;
		public static readonly uint VERSION_stReqGetContinuedLoginAwardImplPara = (uint)52;
		public static readonly uint VERSION_stResGetContinuedLoginAwardImplPara = (uint)52;
		/// <summary>
		/// Another restart, from 52 up to 338, after which the value falls back to 265 two entries
		/// later.
		/// </summary>
		public static readonly uint VERSION_stReqGetMonAccLoginAwardImplPara = (uint)338;
		public static readonly uint VERSION_stResGetMonAccLoginAwardImplPara = (uint)338;
		public static readonly uint VERSION_stCSReqTrigglerTaskProcessPara = (uint)654;
		public static readonly uint VERSION_stCSResTrigglerTaskProcessPara = (uint)654;
		/// <summary>
		/// Stands alone with neither a Req nor a Res partner, at 265.
		/// </summary>
		public static readonly uint VERSION_stCSMulMsgHolderPara = (uint)265;
		/// <summary>
		/// Thirty-one fields share 500: fifteen Req/Res pairs plus one Nty entry. The
		/// AddInGameFriend entries higher up also use 500.
		/// </summary>
		public static readonly uint VERSION_stReqGetMyGuildInfo = (uint)500;
		public static readonly uint VERSION_stResGetMyGuildInfo = (uint)500;
		public static readonly uint VERSION_stReqEnableMsgPush = (uint)500;
		public static readonly uint VERSION_stResEnableMsgPush = (uint)500;
		public static readonly uint VERSION_stReqDisableMsgPush = (uint)500;
		public static readonly uint VERSION_stResDisableMsgPush = (uint)500;
		public static readonly uint VERSION_stNtyGuildMsg = (uint)500;
		public static readonly uint VERSION_stReqGetChatMsg = (uint)500;
		public static readonly uint VERSION_stResGetChatMsg = (uint)500;
		public static readonly uint VERSION_stReqGetGuildList = (uint)500;
		public static readonly uint VERSION_stResGetGuildList = (uint)500;
		public static readonly uint VERSION_stReqCreateGuild = (uint)500;
		public static readonly uint VERSION_stResCreateGuild = (uint)500;
		public static readonly uint VERSION_stReqFindGuild = (uint)500;
		public static readonly uint VERSION_stResFindGuild = (uint)500;
		public static readonly uint VERSION_stReqJoinGuild = (uint)500;
		public static readonly uint VERSION_stResJoinGuild = (uint)500;
		public static readonly uint VERSION_stReqAgreeJoinGuild = (uint)500;
		public static readonly uint VERSION_stResAgreeJoinGuild = (uint)500;
		public static readonly uint VERSION_stReqMemberAppoint = (uint)500;
		public static readonly uint VERSION_stResMemberAppoint = (uint)500;
		public static readonly uint VERSION_stReqQuitGuild = (uint)500;
		public static readonly uint VERSION_stResQuitGuild = (uint)500;
		public static readonly uint VERSION_stReqSetGuildInfo = (uint)500;
		public static readonly uint VERSION_stResSetGuildInfo = (uint)500;
		public static readonly uint VERSION_stReqSendChatMsg = (uint)500;
		public static readonly uint VERSION_stResSendChatMsg = (uint)500;
		public static readonly uint VERSION_stReqGetBatchNamePortrait = (uint)500;
		public static readonly uint VERSION_stResGetBatchNamePortrait = (uint)500;
		public static readonly uint VERSION_stCSReqInviteJoinGuild = (uint)500;
		public static readonly uint VERSION_stCSResInviteJoinGuild = (uint)500;
		/// <summary>
		/// At 509, one step up from the 500 group just before it.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetGuildAward = (uint)509;
		public static readonly uint VERSION_stCSResGetGuildAward = (uint)509;
		/// <summary>
		/// Five Req/Res pairs, ten fields, share 600.
		/// </summary>
		public static readonly uint VERSION_stCSReqBuyDriftChallNum = (uint)600;
		public static readonly uint VERSION_stCSResBuyDriftChallNum = (uint)600;
		public static readonly uint VERSION_stCSReqTutorialDone = (uint)600;
		public static readonly uint VERSION_stCSResTutorialDone = (uint)600;
		public static readonly uint VERSION_stCSReqDriftStartRound = (uint)600;
		public static readonly uint VERSION_stCSResDriftStartRound = (uint)600;
		public static readonly uint VERSION_stCSReqDriftEndRound = (uint)600;
		public static readonly uint VERSION_stCSResDriftEndRound = (uint)600;
		public static readonly uint VERSION_stCSReqDriftSweep = (uint)600;
		public static readonly uint VERSION_stCSResDriftSweep = (uint)600;
		/// <summary>
		/// From here the values rise in steps through 604, 609, 626, 638 and 645 to 653.
		/// </summary>
		public static readonly uint VERSION_stCSReqBuyPhysicalPointPara = (uint)604;
		public static readonly uint VERSION_stCSResBuyPhysicalPointPara = (uint)604;
		public static readonly uint VERSION_stCSNtyDriftLevelUpPara = (uint)609;
		public static readonly uint VERSION_stCSReqRechargeTechnologyPointPara = (uint)626;
		public static readonly uint VERSION_stCSResRechargeTechnologyPointPara = (uint)626;
		public static readonly uint VERSION_stCSReqBuyTechnologyPointPara = (uint)638;
		public static readonly uint VERSION_stCSResBuyTechnologyPointPara = (uint)638;
		public static readonly uint VERSION_stCSReqBuyDriftSweepTicket = (uint)645;
		public static readonly uint VERSION_stCSResBuyDriftSweepTicket = (uint)645;
		public static readonly uint VERSION_stCSReqExchangeSilverCoinPara = (uint)645;
		public static readonly uint VERSION_stCSResExchangeSilverCoinPara = (uint)645;
		public static readonly uint VERSION_stCSReqGetGiftCar = (uint)653;
		public static readonly uint VERSION_stCSResGetGiftCar = (uint)653;
		/// <summary>
		/// Five fields at 700: two pairs and a Nty entry.
		/// </summary>
		public static readonly uint VERSION_stCSReqSendChatInfo = (uint)700;
		public static readonly uint VERSION_stCSResSendChatInfo = (uint)700;
		public static readonly uint VERSION_stCSNtyChatInfo = (uint)700;
		public static readonly uint VERSION_stCSReqReportInfo = (uint)700;
		public static readonly uint VERSION_stCSResReportInfo = (uint)700;
		/// <summary>
		/// Two pairs at 698, then the stretch rises again through 702, 706 and 708 to 712.
		/// </summary>
		public static readonly uint VERSION_stReqInviteFriendsAwardPara = (uint)698;
		public static readonly uint VERSION_stResInviteFriendsAwardPara = (uint)698;
		public static readonly uint VERSION_stReqInviteFriendsAwardDescPara = (uint)698;
		public static readonly uint VERSION_stResInviteFriendsAwardDescPara = (uint)698;
		public static readonly uint VERSION_stReqGetTrainTaskListPara = (uint)702;
		public static readonly uint VERSION_stResGetTrainTaskListPara = (uint)702;
		public static readonly uint VERSION_stReqGetTrainTaskAwardPara = (uint)702;
		public static readonly uint VERSION_stResGetTrainTaskAwardPara = (uint)702;
		public static readonly uint VERSION_stNtyTrainTaskUpdatedPara = (uint)702;
		/// <summary>
		/// Shares 702 with VERSION_stCSReqExchangeCDkeyPara higher up. The names differ in case
		/// (CDKey vs CDkey), and each must be spelled as written.
		/// </summary>
		public static readonly uint VERSION_stCSReqGetCDKeyCfg = (uint)702;
		public static readonly uint VERSION_stCSResGetCDKeyCfg = (uint)702;
		public static readonly uint VERSION_stReqGetFriendChannelID = (uint)706;
		public static readonly uint VERSION_stResGetFriendChannelID = (uint)706;
		public static readonly uint VERSION_stReqGetOutgameFriendListByPage = (uint)706;
		public static readonly uint VERSION_stResGetOutgameFriendListByPage = (uint)706;
		/// <summary>
		/// At 708, between the 706 entries above and the 712 entries below.
		/// </summary>
		public static readonly uint VERSION_stReqReportXgPushInfo = (uint)708;
		public static readonly uint VERSION_stResReportXgPushInfo = (uint)708;
		/// <summary>
		/// The last four fields hold 712. The final field in the table is not the largest value,
		/// since the 714 entry sits further up.
		/// </summary>
		public static readonly uint VERSION_stReqGetOutgameFriendLastUpdateTime = (uint)712;
		public static readonly uint VERSION_stResGetOutgameFriendLastUpdateTime = (uint)712;
		public static readonly uint VERSION_stReqSetOutgameFriendLastUpdateTime = (uint)712;
		public static readonly uint VERSION_stResSetOutgameFriendLastUpdateTime = (uint)712;
	}
}
