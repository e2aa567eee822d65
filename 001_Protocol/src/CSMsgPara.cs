namespace Protocol
{
	public partial class CSMsgPara
	{
		/// <summary>
		/// One field per message type. The sender fills only the field that matches the message it
		/// sends. Most requests pair with a response, and notifications (Nty) stand alone.
		/// </summary>
		public CSDummyResPara stDummyResPara;
		public CSReqHelloPara stReqHelloPara;
		public CSResHelloPara stResHelloPara;
		public CSReqLoginPara stReqLoginPara;
		public CSResLoginPara stResLoginPara;
		/// <summary>
		/// This is a server-initiated notification, so it has no request or response partner.
		/// </summary>
		public CSNtySvrKickOffPara stNtySvrKickOffPara;
		public CSReqDebugMsgPara stReqDebugMsgPara;
		public CSResDebugMsgPara stResDebugMsgPara;
		public CSReqLogoutPara stReqLogoutPara;
		public CSResLogoutPara stResLogoutPara;
		public CSReqRefillTirePara stReqRefillTirePara;
		public CSResRefillTirePara stResRefillTirePara;
		public CSReqGetMailPara stReqGetMailPara;
		public CSResGetMailPara stResGetMailPara;
		public CSReqDeleteMailPara stReqDeleteMailPara;
		public CSResDeleteMailPara stResDeleteMailPara;
		public CSNtyRefreshTokenPara stNtyRefreshTokenPara;
		public CSReqSwitchLanguagePara stReqSwitchLanguagePara;
		public CSResSwitchLanguagePara stResSwitchLanguagePara;
		public CSReqGetFloatingLayerADPara stReqGetFloatingLayerADPara;
		public CSResGetFloatingLayerADPara stResGetFloatingLayerADPara;
		public CSNtySystemBroadcastPara stNtySystemBroadcastPara;
		public CSNtyTriggerUpdateTrophyPara stNtyTriggerUpdateTrophyPara;
		public CSReqSendMsgToStrangerPara stReqSendMsgToStrangerPara;
		public CSResSendMsgToStrangerPara stResSendMsgToStrangerPara;
		public CSNtyAchievementUpdatedPara stNtyAchievementUpdatedPara;
		public CSReqSendOpenPlatTipsPara stReqSendOpenPlatTipsPara;
		public CSResSendOpenPlatTipsPara stResSendOpenPlatTipsPara;
		public CSNtyLevelUpPara stNtyLevelUpPara;
		public CSNtyTaskUpdatedPara stNtyTaskUpdatedPara;
		public CSReqDeleteMailBatchPara stReqDeleteMailBatchPara;
		public CSResDeleteMailBatchPara stResDeleteMailBatchPara;
		public CSNtyMailUpdatedPara stNtyMailUpdatedPara;
		public CSReqGetRookieAwardPara stReqGetRookieAwardPara;
		public CSResGetRookieAwardPara stResGetRookieAwardPara;
		public CSReqUpgradeRacerSkillPara stReqUpgradeRacerSkillPara;
		public CSResUpgradeRacerSkillPara stResUpgradeRacerSkillPara;
		public CSReqGetLotteryInfoPara stReqGetLotteryInfoPara;
		public CSResGetLotteryInfoPara stResGetLotteryInfoPara;
		public CSReqDrawLotteryPara stReqDrawLotteryPara;
		public CSResDrawLotteryPara stResDrawLotteryPara;
		public CSReqGetRandomItemPara stReqGetRandomItemPara;
		public CSResGetRandomItemPara stResGetRandomItemPara;
		public CSNtyMsgSegmentPara stNtyMsgSegmentPara;
		public CSNtyMsgUnpackFailedPara stNtyMsgUnpackFailedPara;
		public CSReqReportAntiDataPara stReqReportAntiDataPara;
		public CSResReportAntiDataPara stResReportAntiDataPara;
		public CSNtyItemOverduePara stNtyItemOverduePara;
		public CSReqGetGameModeInfoPara stReqGetGameModeInfoPara;
		public CSResGetGameModeInfoPara stResGetGameModeInfoPara;
		/// <summary>
		/// The zipped exchange pairs a client request with a server notification
		/// (stNtyRecvZippedMsgPara) rather than with a response field.
		/// </summary>
		public CSReqSendZippedMsgPara stReqSendZippedMsgPara;
		public CSNtyRecvZippedMsgPara stNtyRecvZippedMsgPara;
		public CSReqRechargeEnergyPara stReqRechargeEnergyPara;
		public CSResRechargeEnergyPara stResRechargeEnergyPara;
		public CSReqGetWareHouseInfoPara stReqGetWareHouseInfoPara;
		public CSResGetWareHouseInfoPara stResGetWareHouseInfoPara;
		public CSReqGetJewelAttriPriceCfgPara stReqGetJewelAttriPriceCfgPara;
		public CSResGetJewelAttriPriceCfgPara stResGetJewelAttriPriceCfgPara;
		public CSReqGetRelayModeCfgPara stReqGetRelayModeCfgPara;
		public CSResGetRelayModeCfgPara stResGetRelayModeCfgPara;
		/// <summary>
		/// From here on, some field names carry an extra "CS" after "st" and others do not. A field
		/// name cannot be built mechanically from its type name, so search by the exact field name.
		/// </summary>
		public CSReqGetNobleCfgPara stCSReqGetNobleCfgPara;
		public CSResGetNobleCfgPara stCSResGetNobleCfgPara;
		public CSReqNobleRefreshStationCDPara stCSReqNobleRefreshStationCDPara;
		public CSResNobleRefreshStationCDPara stCSResNobleRefreshStationCDPara;
		public CSReqGetGlobalCfgPara stCSReqGetGlobalCfgPara;
		public CSResGetGlobalCfgPara stCSResGetGlobalCfgPara;
		public CSReqGetSweepTicketCfgPara stCSReqGetSweepTicketCfgPara;
		public CSResGetSweepTicketCfgPara stCSResGetSweepTicketCfgPara;
		public CSNtySweepTicketUpdatedPara stNtySweepTicketUpdatedPara;
		public CSReqGetAnniversaryGameInfoPara stReqGetAnniversaryGameInfoPara;
		public CSResGetAnniversaryGameInfoPara stResGetAnniversaryGameInfoPara;
		public CSReqGetAnniversaryGameAwardPara stReqGetAnniversaryGameAwardPara;
		public CSResGetAnniversaryGameAwardPara stResGetAnniversaryGameAwardPara;
		public CSReqQueryHaveAccountPara stCSReqQueryHaveAccountPara;
		public CSResQueryHaveAccountPara stCSResQueryHaveAccountPara;
		public CSReqQueryBindAccountPara stCSReqQueryBindAccountPara;
		public CSResQueryBindAccountPara stCSResQueryBindAccountPara;
		public CSNtyTCarPartBuyNumUpdatedPara stNtyTCarPartBuyNumUpdatedPara;
		public CSNtyTriggerGetFireInfoPara stCSNtyTriggerGetFireInfoPara;
		public CSReqRechargePhysicalPointPara stCSReqRechargePhysicalPointPara;
		public CSResRechargePhysicalPointPara stCSResRechargePhysicalPointPara;
		public CSReqPlayerInfoPara stReqPlayerInfoPara;
		public CSResPlayerInfoPara stResPlayerInfoPara;
		public CSReqGetBalancePara stReqGetBalancePara;
		public CSResGetBalancePara stResGetBalancePara;
		public CSReqSetPrivacyFlagPara stReqSetPrivacyFlagPara;
		public CSResSetPrivacyFlagPara stResSetPrivacyFlagPara;
		public CSReqSetOptionFlagPara stReqSetOptionFlagPara;
		public CSResSetOptionFlagPara stResSetOptionFlagPara;
		public CSReqGetPlayerVisibleInfoPara stReqGetPlayerVisibleInfoPara;
		public CSResGetPlayerVisibleInfoPara stResGetPlayerVisibleInfoPara;
		public CSReqGetAchievementInfoPara stReqGetAchievementInfoPara;
		public CSResGetAchievementInfoPara stResGetAchievementInfoPara;
		/// <summary>
		/// The field name says RacerDFSkill while the type says DFModeRacerSkill. Code that refers
		/// to this member must use the field name as written.
		/// </summary>
		public CSReqGetDFModeRacerSkillPara stReqGetRacerDFSkillPara;
		public CSResGetDFModeRacerSkillPara stResGetRacerDFSkillPara;
		public CSReqEnlargeWarehousePara stCSReqEnlargeWarehousePara;
		public CSResEnlargeWarehousePara stCSResEnlargeWarehousePara;
		public CSNtyTriggerGetJewelInfoPara stCSNtyTriggerGetJewelInfoPara;
		/// <summary>
		/// Several types from here on have no "Para" suffix, but they hold message parameters just
		/// like the others.
		/// </summary>
		public CSReqGetInstanceJewelInfo stCSReqGetInstanceJewelInfo;
		public CSResGetInstanceJewelInfo stCSResGetInstanceJewelInfo;
		public CSReqGetVehicleCombatInfo stCSReqGetVehicleCombatInfo;
		public CSResGetVehicleCombatInfo stCSResGetVehicleCombatInfo;
		public CSReqGetNobleLevelInfoPara stCSReqGetNobleLevelInfoPara;
		public CSResGetNobleLevelInfoPara stCSResGetNobleLevelInfoPara;
		public CSReqRefreshPVPNum stCSReqRefreshPVPNum;
		public CSResRefreshPVPNum stCSResRefreshPVPNum;
		public CSReqInstallPVPSkill stCSReqInstallPVPSkill;
		public CSResInstallPVPSkill stCSResInstallPVPSkill;
		public CSReqUpgradePVPSkill stCSReqUpgradePVPSkill;
		public CSResUpgradePVPSkill stCSResUpgradePVPSkill;
		public CSReqComposePVPSkill stCSReqComposePVPSkill;
		public CSResComposePVPSkill stCSResComposePVPSkill;
		public CSReqRefreshPVPShop stCSReqRefreshPVPShop;
		public CSResRefreshPVPShop stCSResRefreshPVPShop;
		public CSReqBuyPVPShopItem stCSReqBuyPVPShopItem;
		public CSResBuyPVPShopItem stCSResBuyPVPShopItem;
		public CSReqUninstallPVPSkill stCSReqUninstallPVPSkill;
		public CSResUninstallPVPSkill stCSResUninstallPVPSkill;
		public CSReqGetMultiPVPInfo stCSReqGetMultiPVPInfo;
		public CSResGetMultiPVPInfo stCSResGetMultiPVPInfo;
		public CSReqUnlockPVPShopItem stCSReqUnlockPVPShopItem;
		public CSResUnlockPVPShopItem stCSResUnlockPVPShopItem;
		public CSReqResetVehicleFragPara stReqResetVehicleFragPara;
		public CSResResetVehicleFragPara stResResetVehicleFragPara;
		public CSReqGetFireInfoPara stCSReqGetFireInfoPara;
		public CSResGetFireInfoPara stCSResGetFireInfoPara;
		public CSReqOpenFireBoxPara stCSReqOpenFireBoxPara;
		public CSResOpenFireBoxPara stCSResOpenFireBoxPara;
		public CSNtyTriggerGetDriftCarInfoPara stCSNtyTriggerGetDriftCarInfoPara;
		public CSReqGetDriftCarInfoPara stCSReqGetDriftCarInfoPara;
		public CSResGetDriftCarInfoPara stCSResGetDriftCarInfoPara;
		public CSReqGetPlayerCombatInfoPara stCSReqGetPlayerCombatInfoPara;
		public CSResGetPlayerCombatInfoPara stCSResGetPlayerCombatInfoPara;
		public CSReqSwitchCountryPara stReqSwitchCountryPara;
		public CSResSwitchCountryPara stResSwitchCountryPara;
		public CSReqCheckReportProfileAwardPara stReqCheckReportProfileAwardPara;
		public CSResCheckReportProfileAwardPara stResCheckReportProfileAwardPara;
		public CSReqGetReportProfileAwardPara stReqGetReportProfileAwardPara;
		public CSResGetReportProfileAwardPara stResGetReportProfileAwardPara;
		public CSReqSNSShareAwardPara stReqSNSShareAwardPara;
		public CSResSNSShareAwardPara stResSNSShareAwardPara;
		public CSReqReportGuideStatusOfUIPara stCSReqReportGuideStatusOfUIPara;
		/// <summary>
		/// The response type is spelled "CSReSReportGuideStatusOfUIPara", with a capital S after
		/// "Re". The field copies that spelling, so references must match it.
		/// </summary>
		public CSReSReportGuideStatusOfUIPara stCSReSReportGuideStatusOfUIPara;
		public CSReqExchangeCDkeyPara stCSReqExchangeCDkeyPara;
		public CSResExchangeCDkeyPara stCSResExchangeCDkeyPara;
		/// <summary>
		/// This type name has no "Para" suffix. The field name keeps the plain "st" prefix.
		/// </summary>
		public CSReqReportScoreExceededFriendList stReqReportScoreExceededFriendList;
		public CSResReportScoreExceededFriendList stResReportScoreExceededFriendList;
		public CSReqStartGamePara stReqStartGamePara;
		public CSResStartGamePara stResStartGamePara;
		public CSReqEndGamePara stReqEndGamePara;
		public CSResEndGamePara stResEndGamePara;
		public CSReqBuyEmergencyGasPara stReqBuyEmergencyGasPara;
		public CSResBuyEmergencyGasPara stResBuyEmergencyGasPara;
		public CSReqUseEmergencyGasPara stReqUseEmergencyGasPara;
		public CSResUseEmergencyGasPara stResUseEmergencyGasPara;
		public CSReqGetMatchInfoPara stReqGetMatchInfoPara;
		public CSResGetMatchInfoPara stResGetMatchInfoPara;
		public CSReqJoinMatchPara stReqJoinMatchPara;
		public CSResJoinMatchPara stResJoinMatchPara;
		public CSReqTakeMatchAwardPara stReqTakeMatchAwardPara;
		public CSResTakeMatchAwardPara stResTakeMatchAwardPara;
		public CSReqReportMatchCheatPara stReqReportMatchCheatPara;
		public CSResReportMatchCheatPara stResReportMatchCheatPara;
		public CSReqGetPVPMatchInfoPara stReqGetPVPMatchInfoPara;
		public CSResGetPVPMatchInfoPara stResGetPVPMatchInfoPara;
		public CSReqJoinPVPMatchPara stReqJoinPVPMatchPara;
		public CSResJoinPVPMatchPara stResJoinPVPMatchPara;
		public CSReqCancelJoinPVPMatchPara stReqCancelJoinPVPMatchPara;
		public CSResCancelJoinPVPMatchPara stResCancelJoinPVPMatchPara;
		public CSNtyPVPMatchReadyPara stNtyPVPMatchReadyPara;
		public CSReqGetPVPMatchRivalInfoPara stReqGetPVPMatchRivalInfoPara;
		public CSResGetPVPMatchRivalInfoPara stResGetPVPMatchRivalInfoPara;
		public CSNtyPVPMatchingTimeoutPara stNtyPVPMatchingTimeoutPara;
		public CSReqGetMatchPlayerNumInfoPara stReqGetMatchPlayerNumInfoPara;
		public CSResGetMatchPlayerNumInfoPara stResGetMatchPlayerNumInfoPara;
		public CSReqGetStationInfo stReqGetStationInfo;
		public CSResGetStationInfo stResGetStationInfo;
		public CSReqUnlockStation stReqUnlockStation;
		public CSResUnlockStation stResUnlockStation;
		public CSReqGetStationCfg stReqGetStationCfg;
		public CSResGetStationCfg stResGetStationCfg;
		public CSReqGetStarModeCfg stReqGetStarModeCfg;
		public CSResGetStarModeCfg stResGetStarModeCfg;
		public CSReqMulMatchingPara stCSReqMulMatchingPara;
		public CSResMulMatchingPara stCSResMulMatchingPara;
		public CSReqGetMulMatchingResultPara stCSReqGetMulMatchingResultPara;
		public CSResGetMulMatchingResultPara stCSResGetMulMatchingResultPara;
		public CSNtyMulMatchingReadyPara stCSNtyMulMatchingReadyPara;
		public CSReqSweepStationPara stReqSweepStationPara;
		public CSResSweepStationPara stResSweepStationPara;
		/// <summary>
		/// This notification sits between the sweep pair and the cancel pair rather than beside the
		/// other matching fields. The order of fields here does not group messages by feature.
		/// </summary>
		public CSNtyMulMatchingTimeoutPara stCSNtyMulMatchingTimeoutPara;
		/// <summary>
		/// "Cancle" is the spelling used in both the type and the field name, so references must
		/// use it.
		/// </summary>
		public CSReqMulCancleMatchingPara stCSReqMulCancleMatchingPara;
		public CSResMulCancleMatchingPara stCSResMulCancleMatchingPara;
		public CSReqBuyCommodityPara stReqBuyCommodityPara;
		public CSResBuyCommodityPara stResBuyCommodityPara;
		public CSReqIapRechargePara stReqIapRechargePara;
		public CSResIapRechargePara stResIapRechargePara;
		public CSReqBuyGiftPackagePara stReqBuyGiftPackagePara;
		public CSResBuyGiftPackagePara stResBuyGiftPackagePara;
		public CSReqVehicleExchangePara stReqVehicleExchangePara;
		public CSResVehicleExchangePara stResVehicleExchangePara;
		public CSReqUseItemPara stReqUseItemPara;
		public CSResUseItemPara stResUseItemPara;
		public CSReqUpgradeWeaponPara stReqUpgradeWeaponPara;
		public CSResUpgradeWeaponPara stResUpgradeWeaponPara;
		public CSReqUpgradeJewelPara stCSReqUpgradeJewelPara;
		public CSResUpgradeJewelPara stCSResUpgradeJewelPara;
		public CSReqAdvanceJewelPara stCSReqAdvanceJewelPara;
		public CSResAdvanceJewelPara stCSResAdvanceJewelPara;
		public CSReqMountJewelPara stCSReqMountJewelPara;
		public CSResMountJewelPara stCSResMountJewelPara;
		public CSReqTakeOffJewelPara stCSReqTakeOffJewelPara;
		public CSResTakeOffJewelPara stCSResTakeOffJewelPara;
		public CSReqPunchPara stCSReqPunchPara;
		public CSResPunchPara stCSResPunchPara;
		public CSReqResetAndLockJewelAttriPara stCSReqResetAndLockJewelAttriPara;
		public CSResResetAndLockJewelAttriPara stCSResResetAndLockJewelAttriPara;
		public CSReqGetJewelMaterialPriceCfgPara stCSReqGetJewelMaterialPriceCfgPara;
		public CSResGetJewelMaterialPriceCfgPara stCSResGetJewelMaterialPriceCfgPara;
		public CSReqSellJewelMaterialPara stCSReqSellJewelMaterialPara;
		public CSResSellJewelMaterialPara stCSResSellJewelMaterialPara;
		public CSReqUpGradeFirePara stCSReqUpGradeFirePara;
		public CSResUpGradeFirePara stCSResUpGradeFirePara;
		public CSReqGetFireExplorePointPara stCSReqGetFireExplorePointPara;
		public CSResGetFireExplorePointPara stCSResGetFireExplorePointPara;
		public CSReqExploreFireFragPara stCSReqExploreFireFragPara;
		public CSResExploreFireFragPara stCSResExploreFireFragPara;
		public CSReqBuyTCarPartPara stCSReqBuyTCarPartPara;
		public CSResBuyTCarPartPara stCSResBuyTCarPartPara;
		public CSReqSellDriftCarPara stCSReqSellDriftCarPara;
		public CSResSellDriftCarPara stCSResSellDriftCarPara;
		public CSReqGetDriftCarDeposePara stCSReqGetDriftCarDeposePara;
		public CSResGetDriftCarDeposePara stCSResGetDriftCarDeposePara;
		public CSReqDriftConsumePara stCSReqDriftConsumePara;
		public CSResDriftConsumePara stCSResDriftConsumePara;
		public CSReqGetFriendListPara stReqGetFriendListPara;
		public CSResGetFriendListPara stResGetFriendListPara;
		public CSReqGetFriendChallengeInfoPara stReqGetFriendChallengeInfoPara;
		public CSResGetFriendChallengeInfoPara stResGetFriendChallengeInfoPara;
		public CSReqSendFriendTireGiftPara stReqSendFriendTireGiftPara;
		public CSResSendFriendTireGiftPara stResSendFriendTireGiftPara;
		public CSReqFriendGetInvitationInfoPara stReqFriendGetInvitationInfoPara;
		public CSResFriendGetInvitationInfoPara stResFriendGetInvitationInfoPara;
		public CSReqFriendGetInvitationAwardPara stReqFriendGetInvitationAwardPara;
		public CSResFriendGetInvitationAwardPara stResFriendGetInvitationAwardPara;
		public CSReqFriendClearLastWeekRankPara stReqFriendClearLastWeekRankPara;
		public CSResFriendClearLastWeekRankPara stResFriendClearLastWeekRankPara;
		public CSReqFriendGetFundPara stReqFriendGetFundPara;
		public CSResFriendGetFundPara stResFriendGetFundPara;
		public CSReqFriendRelayBindPara stReqFriendRelayBindPara;
		public CSResFriendRelayBindPara stResFriendRelayBindPara;
		public CSReqGetFriendRelayInfoPara stReqGetFriendRelayInfoPara;
		public CSResGetFriendRelayInfoPara stResGetFriendRelayInfoPara;
		public CSReqAddInGameFriendPara stCSReqAddInGameFriendPara;
		public CSResAddInGameFriendPara stCSResAddInGameFriendPara;
		public CSReqFeedBackAddInGameFriendPara stCSReqFeedBackAddInGameFriendPara;
		public CSResFeedBackAddInGameFriendPara stCSResFeedBackAddInGameFriendPara;
		public CSReqDeleteInGameFriendPara stCSReqDeleteInGameFriendPara;
		public CSResDeleteInGameFriendPara stCSResDeleteInGameFriendPara;
		public CSReqGetFriendState stCSReqGetFriendState;
		public CSResGetFriendState stCSResGetFriendState;
		public CSReqGetRecommendFriendsPara stCSReqGetRecommendFriendsPara;
		public CSResGetRecommendFriendsPara stCSResGetRecommendFriendsPara;
		public CSReqRefitVehiclePara stReqRefitVehiclePara;
		public CSResRefitVehiclePara stResRefitVehiclePara;
		public CSReqUpgradeVehiclePara stReqUpgradeVehiclePara;
		public CSResUpgradeVehiclePara stResUpgradeVehiclePara;
		public CSReqGetVehicleActivityInfoPara stReqGetVehicleActivityInfoPara;
		public CSResGetVehicleActivityInfoPara stResGetVehicleActivityInfoPara;
		public CSReqGetVehicleDefSkillInfoPara stCSReqGetVehicleDefSkillInfoPara;
		public CSResGetVehicleDefSkillInfoPara stCSResGetVehicleDefSkillInfoPara;
		public CSReqGetVehicleChangePowerCfgPara stCSReqGetVehicleChangePowerCfgPara;
		public CSResGetVehicleChangePowerCfgPara stCSResGetVehicleChangePowerCfgPara;
		public CSReqChangePowerPara stCSReqChangePowerPara;
		public CSResChangePowerPara stCSResChangePowerPara;
		public CSReqSpecialCarRefitPara stCSReqSpecialCarRefitPara;
		public CSResSpecialCarRefitPara stCSResSpecialCarRefitPara;
		public CSReqTCarRefitPara stCSReqTCarRefitPara;
		public CSResTCarRefitPara stCSResTCarRefitPara;
		public CSReqTCarSkillUpgradePara stCSReqTCarSkillUpgradePara;
		public CSResTCarSkillUpgradePara stCSResTCarSkillUpgradePara;
		public CSReqTCarActivePara stCSReqTCarActivePara;
		public CSResTCarActivePara stCSResTCarActivePara;
		public CSReqExchangeDriftCarPara stCSReqExchangeDriftCarPara;
		public CSResExchangeDriftCarPara stCSResExchangeDriftCarPara;
		public CSReqUpgradeDriftCarPartsPara stCSReqUpgradeDriftCarPartsPara;
		public CSResUpgradeDriftCarPartsPara stCSResUpgradeDriftCarPartsPara;
		public CSReqAdvancedDriftCarPartsPara stCSReqAdvancedDriftCarPartsPara;
		public CSResAdvancedDriftCarPartsPara stCSResAdvancedDriftCarPartsPara;
		public CSReqUpgradeDriftCarPara stCSReqUpgradeDriftCarPara;
		public CSResUpgradeDriftCarPara stCSResUpgradeDriftCarPara;
		public CSReqAdvancedDriftCarPara stCSReqAdvancedDriftCarPara;
		public CSResAdvancedDriftCarPara stCSResAdvancedDriftCarPara;
		public CSReqCombineReformMaterialPara stCSReqCombineReformMaterialPara;
		public CSResCombineReformMaterialPara stCSResCombineReformMaterialPara;
		public CSReqUpgradeDriftCarSkillPara stCSReqUpgradeDriftCarSkillPara;
		public CSResUpgradeDriftCarSkillPara stCSResUpgradeDriftCarSkillPara;
		public CSReqSetPlayerPositionPara stReqSetPlayerPositionPara;
		public CSResSetPlayerPositionPara stResSetPlayerPositionPara;
		public CSReqDelPlayerPositionPara stReqDelPlayerPositionPara;
		public CSResDelPlayerPositionPara stResDelPlayerPositionPara;
		public CSReqGetNearPlayerListPara stReqGetNearPlayerListPara;
		public CSResGetNearPlayerListPara stResGetNearPlayerListPara;
		public CSReqGetTaskListPara stReqGetTaskListPara;
		public CSResGetTaskListPara stResGetTaskListPara;
		public CSReqGetTaskAwardPara stReqGetTaskAwardPara;
		public CSResGetTaskAwardPara stResGetTaskAwardPara;
		public CSReqGetAccLoginTaskInfoPara stReqGetAccLoginTaskInfoPara;
		public CSResGetAccLoginTaskInfoPara stResGetAccLoginTaskInfoPara;
		public CSReqGetContinuedLoginAwardPara stReqGetContinuedLoginAwardPara;
		public CSResGetContinuedLoginAwardPara stResGetContinuedLoginAwardPara;
		/// <summary>
		/// The field says ContinuedLoginAwardImpl while the type says ConLoginAwardImpl. Find this
		/// member by its field name, not by its type name.
		/// </summary>
		public CSReqGetConLoginAwardImplPara stReqGetContinuedLoginAwardImplPara;
		public CSResGetConLoginAwardImplPara stResGetContinuedLoginAwardImplPara;
		/// <summary>
		/// This field keeps the abbreviated MonAccLoginAwardImpl in both the type and the field
		/// name, unlike the field above it.
		/// </summary>
		public CSReqGetMonAccLoginAwardImplPara stReqGetMonAccLoginAwardImplPara;
		public CSResGetMonAccLoginAwardImplPara stResGetMonAccLoginAwardImplPara;
		/// <summary>
		/// "Triggler" is the spelling used in both the type and the field, so references must use
		/// it.
		/// </summary>
		public CSReqTrigglerTaskProcessPara stCSReqTrigglerTaskProcessPara;
		public CSResTrigglerTaskProcessPara stCSResTrigglerTaskProcessPara;
		/// <summary>
		/// This holder field has no Req, Res or Nty part in its name and has no partner field.
		/// </summary>
		public CSMulMsgHolderPara stCSMulMsgHolderPara;
		/// <summary>
		/// The guild and chat fields from here on have no "Para" suffix on their types.
		/// </summary>
		public CSReqGetMyGuildInfo stReqGetMyGuildInfo;
		public CSResGetMyGuildInfo stResGetMyGuildInfo;
		public CSReqEnableMsgPush stReqEnableMsgPush;
		public CSResEnableMsgPush stResEnableMsgPush;
		public CSReqDisableMsgPush stReqDisableMsgPush;
		public CSResDisableMsgPush stResDisableMsgPush;
		/// <summary>
		/// Guild messages arrive through this notification alone, with no matching request.
		/// </summary>
		public CSNtyGuildMsg stNtyGuildMsg;
		public CSReqGetChatMsg stReqGetChatMsg;
		public CSResGetChatMsg stResGetChatMsg;
		public CSReqGetGuildList stReqGetGuildList;
		public CSResGetGuildList stResGetGuildList;
		public CSReqCreateGuild stReqCreateGuild;
		public CSResCreateGuild stResCreateGuild;
		public CSReqFindGuild stReqFindGuild;
		public CSResFindGuild stResFindGuild;
		public CSReqJoinGuild stReqJoinGuild;
		public CSResJoinGuild stResJoinGuild;
		public CSReqAgreeJoinGuild stReqAgreeJoinGuild;
		public CSResAgreeJoinGuild stResAgreeJoinGuild;
		public CSReqMemberAppoint stReqMemberAppoint;
		public CSResMemberAppoint stResMemberAppoint;
		public CSReqQuitGuild stReqQuitGuild;
		public CSResQuitGuild stResQuitGuild;
		public CSReqSetGuildInfo stReqSetGuildInfo;
		public CSResSetGuildInfo stResSetGuildInfo;
		public CSReqSendChatMsg stReqSendChatMsg;
		public CSResSendChatMsg stResSendChatMsg;
		public CSReqGetBatchNamePortrait stReqGetBatchNamePortrait;
		public CSResGetBatchNamePortrait stResGetBatchNamePortrait;
		public CSReqInviteJoinGuild stCSReqInviteJoinGuild;
		public CSResInviteJoinGuild stCSResInviteJoinGuild;
		public CSReqGetGuildAward stCSReqGetGuildAward;
		public CSResGetGuildAward stCSResGetGuildAward;
		public CSReqBuyDriftChallNum stCSReqBuyDriftChallNum;
		public CSResBuyDriftChallNum stCSResBuyDriftChallNum;
		public CSReqTutorialDone stCSReqTutorialDone;
		public CSResTutorialDone stCSResTutorialDone;
		public CSReqDriftStartRound stCSReqDriftStartRound;
		public CSResDriftStartRound stCSResDriftStartRound;
		public CSReqDriftEndRound stCSReqDriftEndRound;
		public CSResDriftEndRound stCSResDriftEndRound;
		public CSReqDriftSweep stCSReqDriftSweep;
		public CSResDriftSweep stCSResDriftSweep;
		public CSReqBuyPhysicalPointPara stCSReqBuyPhysicalPointPara;
		public CSResBuyPhysicalPointPara stCSResBuyPhysicalPointPara;
		public CSNtyDriftLevelUpPara stCSNtyDriftLevelUpPara;
		public CSReqRechargeTechnologyPointPara stCSReqRechargeTechnologyPointPara;
		public CSResRechargeTechnologyPointPara stCSResRechargeTechnologyPointPara;
		public CSReqBuyTechnologyPointPara stCSReqBuyTechnologyPointPara;
		public CSResBuyTechnologyPointPara stCSResBuyTechnologyPointPara;
		public CSReqBuyDriftSweepTicket stCSReqBuyDriftSweepTicket;
		public CSResBuyDriftSweepTicket stCSResBuyDriftSweepTicket;
		public CSReqExchangeSilverCoinPara stCSReqExchangeSilverCoinPara;
		public CSResExchangeSilverCoinPara stCSResExchangeSilverCoinPara;
		public CSReqGetGiftCar stCSReqGetGiftCar;
		public CSResGetGiftCar stCSResGetGiftCar;
		public CSReqSendChatInfo stCSReqSendChatInfo;
		public CSResSendChatInfo stCSResSendChatInfo;
		/// <summary>
		/// Chat notification that pairs with the send request and response above it.
		/// </summary>
		public CSNtyChatInfo stCSNtyChatInfo;
		public CSReqReportInfo stCSReqReportInfo;
		public CSResReportInfo stCSResReportInfo;
		public CSReqMatchWorldRankingPara stReqMatchWorldRankingPara;
		public CSResMatchWorldRankingPara stResMatchWorldRankingPara;
		public CSReqMatchFriendLastWorldRankPara stReqMatchFriendLastWorldRankPara;
		public CSResMatchFriendLastWorldRankPara stResMatchFriendLastWorldRankPara;
		public CSReqInviteFriendsAwardPara stReqInviteFriendsAwardPara;
		public CSResInviteFriendsAwardPara stResInviteFriendsAwardPara;
		public CSReqInviteFriendsAwardDescPara stReqInviteFriendsAwardDescPara;
		public CSResInviteFriendsAwardDescPara stResInviteFriendsAwardDescPara;
		public CSReqGetTrainTaskListPara stReqGetTrainTaskListPara;
		public CSResGetTrainTaskListPara stResGetTrainTaskListPara;
		public CSReqGetTrainTaskAwardPara stReqGetTrainTaskAwardPara;
		public CSResGetTrainTaskAwardPara stResGetTrainTaskAwardPara;
		/// <summary>
		/// Stand-alone notification for training task updates. It is separate from
		/// stNtyTaskUpdatedPara.
		/// </summary>
		public CSNtyTrainTaskUpdatedPara stNtyTrainTaskUpdatedPara;
		public CSReqGetCDKeyCfg stCSReqGetCDKeyCfg;
		public CSResGetCDKeyCfg stCSResGetCDKeyCfg;
		public CSReqGetFriendChannelID stReqGetFriendChannelID;
		public CSResGetFriendChannelID stResGetFriendChannelID;
		public CSReqGetOutgameFriendListByPage stReqGetOutgameFriendListByPage;
		public CSResGetOutgameFriendListByPage stResGetOutgameFriendListByPage;
		public CSReqReportXgPushInfo stReqReportXgPushInfo;
		public CSResReportXgPushInfo stResReportXgPushInfo;
		/// <summary>
		/// The get and set pairs for the outgame friend last update time are separate messages,
		/// each with its own request and response field.
		/// </summary>
		public CSReqGetOutgameFriendLastUpdateTime stReqGetOutgameFriendLastUpdateTime;
		public CSResGetOutgameFriendLastUpdateTime stResGetOutgameFriendLastUpdateTime;
		public CSReqSetOutgameFriendLastUpdateTime stReqSetOutgameFriendLastUpdateTime;
		public CSResSetOutgameFriendLastUpdateTime stResSetOutgameFriendLastUpdateTime;
	}
}
