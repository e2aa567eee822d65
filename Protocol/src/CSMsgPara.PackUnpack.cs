using tsf4g_tdr_csharp;

namespace Protocol
{
	public partial class CSMsgPara
	{
		public CSReqDelFriendChallengeInfoPara stReqDelFriendChallengeInfoPara;
		public CSResDelFriendChallengeInfoPara stResDelFriendChallengeInfoPara;

		/// <summary>
		/// The selector is CSMsgHead.wMsgID (a CSMSGIDS value). Only the member it names is created;
		/// the others keep what they held. An id with no member creates nothing.
		/// </summary>
		public TdrError.ErrorType construct(long selector)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			switch (selector)
			{
			case (long)CSMSGIDS.CSMSGID_DUMMYRES:
				stDummyResPara = new CSDummyResPara();
				iRet = stDummyResPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQHELLO:
				stReqHelloPara = new CSReqHelloPara();
				iRet = stReqHelloPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESHELLO:
				stResHelloPara = new CSResHelloPara();
				iRet = stResHelloPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQLOGIN:
				stReqLoginPara = new CSReqLoginPara();
				iRet = stReqLoginPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESLOGIN:
				stResLoginPara = new CSResLoginPara();
				iRet = stResLoginPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSVRKICKOFF:
				stNtySvrKickOffPara = new CSNtySvrKickOffPara();
				iRet = stNtySvrKickOffPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDEBUGMSG:
				stReqDebugMsgPara = new CSReqDebugMsgPara();
				iRet = stReqDebugMsgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDEBUGMSG:
				stResDebugMsgPara = new CSResDebugMsgPara();
				iRet = stResDebugMsgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQLOGOUT:
				stReqLogoutPara = new CSReqLogoutPara();
				iRet = stReqLogoutPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESLOGOUT:
				stResLogoutPara = new CSResLogoutPara();
				iRet = stResLogoutPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFILLTIRE:
				stReqRefillTirePara = new CSReqRefillTirePara();
				iRet = stReqRefillTirePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFILLTIRE:
				stResRefillTirePara = new CSResRefillTirePara();
				iRet = stResRefillTirePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMAIL:
				stReqGetMailPara = new CSReqGetMailPara();
				iRet = stReqGetMailPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMAIL:
				stResGetMailPara = new CSResGetMailPara();
				iRet = stResGetMailPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEMAIL:
				stReqDeleteMailPara = new CSReqDeleteMailPara();
				iRet = stReqDeleteMailPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEMAIL:
				stResDeleteMailPara = new CSResDeleteMailPara();
				iRet = stResDeleteMailPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYREFRESHTOKEN:
				stNtyRefreshTokenPara = new CSNtyRefreshTokenPara();
				iRet = stNtyRefreshTokenPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWITCHLANGUAGE:
				stReqSwitchLanguagePara = new CSReqSwitchLanguagePara();
				iRet = stReqSwitchLanguagePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWITCHLANGUAGE:
				stResSwitchLanguagePara = new CSResSwitchLanguagePara();
				iRet = stResSwitchLanguagePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFLOATINGLAYERAD:
				stReqGetFloatingLayerADPara = new CSReqGetFloatingLayerADPara();
				iRet = stReqGetFloatingLayerADPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFLOATINGLAYERAD:
				stResGetFloatingLayerADPara = new CSResGetFloatingLayerADPara();
				iRet = stResGetFloatingLayerADPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSYSTEMBROADCAST:
				stNtySystemBroadcastPara = new CSNtySystemBroadcastPara();
				iRet = stNtySystemBroadcastPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERUPDATETROPHY:
				stNtyTriggerUpdateTrophyPara = new CSNtyTriggerUpdateTrophyPara();
				iRet = stNtyTriggerUpdateTrophyPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDMSGTOSTRANGER:
				stReqSendMsgToStrangerPara = new CSReqSendMsgToStrangerPara();
				iRet = stReqSendMsgToStrangerPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDMSGTOSTRANGER:
				stResSendMsgToStrangerPara = new CSResSendMsgToStrangerPara();
				iRet = stResSendMsgToStrangerPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYACHIEVEMENTUPDATED:
				stNtyAchievementUpdatedPara = new CSNtyAchievementUpdatedPara();
				iRet = stNtyAchievementUpdatedPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDOPENPLATTIPS:
				stReqSendOpenPlatTipsPara = new CSReqSendOpenPlatTipsPara();
				iRet = stReqSendOpenPlatTipsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDOPENPLATTIPS:
				stResSendOpenPlatTipsPara = new CSResSendOpenPlatTipsPara();
				iRet = stResSendOpenPlatTipsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYLEVELUP:
				stNtyLevelUpPara = new CSNtyLevelUpPara();
				iRet = stNtyLevelUpPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTASKUPDATED:
				stNtyTaskUpdatedPara = new CSNtyTaskUpdatedPara();
				iRet = stNtyTaskUpdatedPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEMAILBATCH:
				stReqDeleteMailBatchPara = new CSReqDeleteMailBatchPara();
				iRet = stReqDeleteMailBatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEMAILBATCH:
				stResDeleteMailBatchPara = new CSResDeleteMailBatchPara();
				iRet = stResDeleteMailBatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMAILUPDATED:
				stNtyMailUpdatedPara = new CSNtyMailUpdatedPara();
				iRet = stNtyMailUpdatedPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETROOKIEAWARD:
				stReqGetRookieAwardPara = new CSReqGetRookieAwardPara();
				iRet = stReqGetRookieAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETROOKIEAWARD:
				stResGetRookieAwardPara = new CSResGetRookieAwardPara();
				iRet = stResGetRookieAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADERACERSKILL:
				stReqUpgradeRacerSkillPara = new CSReqUpgradeRacerSkillPara();
				iRet = stReqUpgradeRacerSkillPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADERACERSKILL:
				stResUpgradeRacerSkillPara = new CSResUpgradeRacerSkillPara();
				iRet = stResUpgradeRacerSkillPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETLOTTERYINFO:
				stReqGetLotteryInfoPara = new CSReqGetLotteryInfoPara();
				iRet = stReqGetLotteryInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETLOTTERYINFO:
				stResGetLotteryInfoPara = new CSResGetLotteryInfoPara();
				iRet = stResGetLotteryInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRAWLOTTERY:
				stReqDrawLotteryPara = new CSReqDrawLotteryPara();
				iRet = stReqDrawLotteryPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRAWLOTTERY:
				stResDrawLotteryPara = new CSResDrawLotteryPara();
				iRet = stResDrawLotteryPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRANDOMITEM:
				stReqGetRandomItemPara = new CSReqGetRandomItemPara();
				iRet = stReqGetRandomItemPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRANDOMITEM:
				stResGetRandomItemPara = new CSResGetRandomItemPara();
				iRet = stResGetRandomItemPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMSGSEGMENT:
				stNtyMsgSegmentPara = new CSNtyMsgSegmentPara();
				iRet = stNtyMsgSegmentPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMSGUNPACKFAILED:
				stNtyMsgUnpackFailedPara = new CSNtyMsgUnpackFailedPara();
				iRet = stNtyMsgUnpackFailedPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTANTIDATA:
				stReqReportAntiDataPara = new CSReqReportAntiDataPara();
				iRet = stReqReportAntiDataPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTANTIDATA:
				stResReportAntiDataPara = new CSResReportAntiDataPara();
				iRet = stResReportAntiDataPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYITEMOVERDUE:
				stNtyItemOverduePara = new CSNtyItemOverduePara();
				iRet = stNtyItemOverduePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGAMEMODEINFO:
				stReqGetGameModeInfoPara = new CSReqGetGameModeInfoPara();
				iRet = stReqGetGameModeInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGAMEMODEINFO:
				stResGetGameModeInfoPara = new CSResGetGameModeInfoPara();
				iRet = stResGetGameModeInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDZIPPEDMSG:
				stReqSendZippedMsgPara = new CSReqSendZippedMsgPara();
				iRet = stReqSendZippedMsgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYRECVZIPPEDMSG:
				stNtyRecvZippedMsgPara = new CSNtyRecvZippedMsgPara();
				iRet = stNtyRecvZippedMsgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGEENERGY:
				stReqRechargeEnergyPara = new CSReqRechargeEnergyPara();
				iRet = stReqRechargeEnergyPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGEENERGY:
				stResRechargeEnergyPara = new CSResRechargeEnergyPara();
				iRet = stResRechargeEnergyPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETWAREHOUSEINFO:
				stReqGetWareHouseInfoPara = new CSReqGetWareHouseInfoPara();
				iRet = stReqGetWareHouseInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETWAREHOUSEINFO:
				stResGetWareHouseInfoPara = new CSResGetWareHouseInfoPara();
				iRet = stResGetWareHouseInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETJEWELATTRIPRICECFG:
				stReqGetJewelAttriPriceCfgPara = new CSReqGetJewelAttriPriceCfgPara();
				iRet = stReqGetJewelAttriPriceCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETJEWELATTRIPRICECFG:
				stResGetJewelAttriPriceCfgPara = new CSResGetJewelAttriPriceCfgPara();
				iRet = stResGetJewelAttriPriceCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRELAYMODECFG:
				stReqGetRelayModeCfgPara = new CSReqGetRelayModeCfgPara();
				iRet = stReqGetRelayModeCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRELAYMODECFG:
				stResGetRelayModeCfgPara = new CSResGetRelayModeCfgPara();
				iRet = stResGetRelayModeCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNOBLECFG:
				stCSReqGetNobleCfgPara = new CSReqGetNobleCfgPara();
				iRet = stCSReqGetNobleCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNOBLECFG:
				stCSResGetNobleCfgPara = new CSResGetNobleCfgPara();
				iRet = stCSResGetNobleCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQNOBLEREFRESHSTATIONCD:
				stCSReqNobleRefreshStationCDPara = new CSReqNobleRefreshStationCDPara();
				iRet = stCSReqNobleRefreshStationCDPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESNOBLEREFRESHSTATIONCD:
				stCSResNobleRefreshStationCDPara = new CSResNobleRefreshStationCDPara();
				iRet = stCSResNobleRefreshStationCDPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGLOBALCFG:
				stCSReqGetGlobalCfgPara = new CSReqGetGlobalCfgPara();
				iRet = stCSReqGetGlobalCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGLOBALCFG:
				stCSResGetGlobalCfgPara = new CSResGetGlobalCfgPara();
				iRet = stCSResGetGlobalCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSWEEPTICKETCFG:
				stCSReqGetSweepTicketCfgPara = new CSReqGetSweepTicketCfgPara();
				iRet = stCSReqGetSweepTicketCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSWEEPTICKETCFG:
				stCSResGetSweepTicketCfgPara = new CSResGetSweepTicketCfgPara();
				iRet = stCSResGetSweepTicketCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSWEEPTICKETUPDATED:
				stNtySweepTicketUpdatedPara = new CSNtySweepTicketUpdatedPara();
				iRet = stNtySweepTicketUpdatedPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEINFO:
				stReqGetAnniversaryGameInfoPara = new CSReqGetAnniversaryGameInfoPara();
				iRet = stReqGetAnniversaryGameInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETANNIVERSARYGAMEINFO:
				stResGetAnniversaryGameInfoPara = new CSResGetAnniversaryGameInfoPara();
				iRet = stResGetAnniversaryGameInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEAWARD:
				stReqGetAnniversaryGameAwardPara = new CSReqGetAnniversaryGameAwardPara();
				iRet = stReqGetAnniversaryGameAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETANNIVERSARYGAMEAWARD:
				stResGetAnniversaryGameAwardPara = new CSResGetAnniversaryGameAwardPara();
				iRet = stResGetAnniversaryGameAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUERYHAVEACCOUNT:
				stCSReqQueryHaveAccountPara = new CSReqQueryHaveAccountPara();
				iRet = stCSReqQueryHaveAccountPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUERYHAVEACCOUNT:
				stCSResQueryHaveAccountPara = new CSResQueryHaveAccountPara();
				iRet = stCSResQueryHaveAccountPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUERYBINDACCOUNT:
				stCSReqQueryBindAccountPara = new CSReqQueryBindAccountPara();
				iRet = stCSReqQueryBindAccountPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUERYBINDACCOUNT:
				stCSResQueryBindAccountPara = new CSResQueryBindAccountPara();
				iRet = stCSResQueryBindAccountPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTCARPARTBUYNUMUPDATED:
				stNtyTCarPartBuyNumUpdatedPara = new CSNtyTCarPartBuyNumUpdatedPara();
				iRet = stNtyTCarPartBuyNumUpdatedPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETFIREINFO:
				stCSNtyTriggerGetFireInfoPara = new CSNtyTriggerGetFireInfoPara();
				iRet = stCSNtyTriggerGetFireInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGEPHYSICALPOINT:
				stCSReqRechargePhysicalPointPara = new CSReqRechargePhysicalPointPara();
				iRet = stCSReqRechargePhysicalPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGEPHYSICALPOINT:
				stCSResRechargePhysicalPointPara = new CSResRechargePhysicalPointPara();
				iRet = stCSResRechargePhysicalPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQPLAYERINFO:
				stReqPlayerInfoPara = new CSReqPlayerInfoPara();
				iRet = stReqPlayerInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESPLAYERINFO:
				stResPlayerInfoPara = new CSResPlayerInfoPara();
				iRet = stResPlayerInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETBALANCE:
				stReqGetBalancePara = new CSReqGetBalancePara();
				iRet = stReqGetBalancePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETBALANCE:
				stResGetBalancePara = new CSResGetBalancePara();
				iRet = stResGetBalancePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETPRIVACYFLAG:
				stReqSetPrivacyFlagPara = new CSReqSetPrivacyFlagPara();
				iRet = stReqSetPrivacyFlagPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETPRIVACYFLAG:
				stResSetPrivacyFlagPara = new CSResSetPrivacyFlagPara();
				iRet = stResSetPrivacyFlagPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETOPTIONFLAG:
				stReqSetOptionFlagPara = new CSReqSetOptionFlagPara();
				iRet = stReqSetOptionFlagPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETOPTIONFLAG:
				stResSetOptionFlagPara = new CSResSetOptionFlagPara();
				iRet = stResSetOptionFlagPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPLAYERVISIBLEINFO:
				stReqGetPlayerVisibleInfoPara = new CSReqGetPlayerVisibleInfoPara();
				iRet = stReqGetPlayerVisibleInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPLAYERVISIBLEINFO:
				stResGetPlayerVisibleInfoPara = new CSResGetPlayerVisibleInfoPara();
				iRet = stResGetPlayerVisibleInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETACHIEVEMENTINFO:
				stReqGetAchievementInfoPara = new CSReqGetAchievementInfoPara();
				iRet = stReqGetAchievementInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETACHIEVEMENTINFO:
				stResGetAchievementInfoPara = new CSResGetAchievementInfoPara();
				iRet = stResGetAchievementInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRACERDFSKILL:
				stReqGetRacerDFSkillPara = new CSReqGetDFModeRacerSkillPara();
				iRet = stReqGetRacerDFSkillPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRACERDFSKILL:
				stResGetRacerDFSkillPara = new CSResGetDFModeRacerSkillPara();
				iRet = stResGetRacerDFSkillPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQENLARGEWAREHOUSE:
				stCSReqEnlargeWarehousePara = new CSReqEnlargeWarehousePara();
				iRet = stCSReqEnlargeWarehousePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESENLARGEWAREHOUSE:
				stCSResEnlargeWarehousePara = new CSResEnlargeWarehousePara();
				iRet = stCSResEnlargeWarehousePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETJEWELINFO:
				stCSNtyTriggerGetJewelInfoPara = new CSNtyTriggerGetJewelInfoPara();
				iRet = stCSNtyTriggerGetJewelInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETINSTANCEJEWELINFO:
				stCSReqGetInstanceJewelInfo = new CSReqGetInstanceJewelInfo();
				iRet = stCSReqGetInstanceJewelInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETINSTANCEJEWELINFO:
				stCSResGetInstanceJewelInfo = new CSResGetInstanceJewelInfo();
				iRet = stCSResGetInstanceJewelInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLECOMBATINFO:
				stCSReqGetVehicleCombatInfo = new CSReqGetVehicleCombatInfo();
				iRet = stCSReqGetVehicleCombatInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLECOMBATINFO:
				stCSResGetVehicleCombatInfo = new CSResGetVehicleCombatInfo();
				iRet = stCSResGetVehicleCombatInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNOBLELEVELINFO:
				stCSReqGetNobleLevelInfoPara = new CSReqGetNobleLevelInfoPara();
				iRet = stCSReqGetNobleLevelInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNOBLELEVELINFO:
				stCSResGetNobleLevelInfoPara = new CSResGetNobleLevelInfoPara();
				iRet = stCSResGetNobleLevelInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFRESHPVPNUM:
				stCSReqRefreshPVPNum = new CSReqRefreshPVPNum();
				iRet = stCSReqRefreshPVPNum.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFRESHPVPNUM:
				stCSResRefreshPVPNum = new CSResRefreshPVPNum();
				iRet = stCSResRefreshPVPNum.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQINSTALLPVPSKILL:
				stCSReqInstallPVPSkill = new CSReqInstallPVPSkill();
				iRet = stCSReqInstallPVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESINSTALLPVPSKILL:
				stCSResInstallPVPSkill = new CSResInstallPVPSkill();
				iRet = stCSResInstallPVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEPVPSKILL:
				stCSReqUpgradePVPSkill = new CSReqUpgradePVPSkill();
				iRet = stCSReqUpgradePVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEPVPSKILL:
				stCSResUpgradePVPSkill = new CSResUpgradePVPSkill();
				iRet = stCSResUpgradePVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQCOMPOSEPVPSKILL:
				stCSReqComposePVPSkill = new CSReqComposePVPSkill();
				iRet = stCSReqComposePVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESCOMPOSEPVPSKILL:
				stCSResComposePVPSkill = new CSResComposePVPSkill();
				iRet = stCSResComposePVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFRESHPVPSHOP:
				stCSReqRefreshPVPShop = new CSReqRefreshPVPShop();
				iRet = stCSReqRefreshPVPShop.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFRESHPVPSHOP:
				stCSResRefreshPVPShop = new CSResRefreshPVPShop();
				iRet = stCSResRefreshPVPShop.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYPVPSHOPITEM:
				stCSReqBuyPVPShopItem = new CSReqBuyPVPShopItem();
				iRet = stCSReqBuyPVPShopItem.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYPVPSHOPITEM:
				stCSResBuyPVPShopItem = new CSResBuyPVPShopItem();
				iRet = stCSResBuyPVPShopItem.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNINSTALLPVPSKILL:
				stCSReqUninstallPVPSkill = new CSReqUninstallPVPSkill();
				iRet = stCSReqUninstallPVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNINSTALLPVPSKILL:
				stCSResUninstallPVPSkill = new CSResUninstallPVPSkill();
				iRet = stCSResUninstallPVPSkill.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMULTIPVPINFO:
				stCSReqGetMultiPVPInfo = new CSReqGetMultiPVPInfo();
				iRet = stCSReqGetMultiPVPInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMULTIPVPINFO:
				stCSResGetMultiPVPInfo = new CSResGetMultiPVPInfo();
				iRet = stCSResGetMultiPVPInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNLOCKPVPSHOPITEM:
				stCSReqUnlockPVPShopItem = new CSReqUnlockPVPShopItem();
				iRet = stCSReqUnlockPVPShopItem.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNLOCKPVPSHOPITEM:
				stCSResUnlockPVPShopItem = new CSResUnlockPVPShopItem();
				iRet = stCSResUnlockPVPShopItem.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQRESETVEHICLEFRAG:
				stReqResetVehicleFragPara = new CSReqResetVehicleFragPara();
				iRet = stReqResetVehicleFragPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESRESETVEHICLEFRAG:
				stResResetVehicleFragPara = new CSResResetVehicleFragPara();
				iRet = stResResetVehicleFragPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFIREINFO:
				stCSReqGetFireInfoPara = new CSReqGetFireInfoPara();
				iRet = stCSReqGetFireInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFIREINFO:
				stCSResGetFireInfoPara = new CSResGetFireInfoPara();
				iRet = stCSResGetFireInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQOPENFIREBOX:
				stCSReqOpenFireBoxPara = new CSReqOpenFireBoxPara();
				iRet = stCSReqOpenFireBoxPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESOPENFIREBOX:
				stCSResOpenFireBoxPara = new CSResOpenFireBoxPara();
				iRet = stCSResOpenFireBoxPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETDRIFTCARINFO:
				stCSNtyTriggerGetDriftCarInfoPara = new CSNtyTriggerGetDriftCarInfoPara();
				iRet = stCSNtyTriggerGetDriftCarInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETDRIFTCARINFO:
				stCSReqGetDriftCarInfoPara = new CSReqGetDriftCarInfoPara();
				iRet = stCSReqGetDriftCarInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETDRIFTCARINFO:
				stCSResGetDriftCarInfoPara = new CSResGetDriftCarInfoPara();
				iRet = stCSResGetDriftCarInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPLAYERCOMBATINFO:
				stCSReqGetPlayerCombatInfoPara = new CSReqGetPlayerCombatInfoPara();
				iRet = stCSReqGetPlayerCombatInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPLAYERCOMBATINFO:
				stCSResGetPlayerCombatInfoPara = new CSResGetPlayerCombatInfoPara();
				iRet = stCSResGetPlayerCombatInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWITCHCOUNTRY:
				stReqSwitchCountryPara = new CSReqSwitchCountryPara();
				iRet = stReqSwitchCountryPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWITCHCOUNTRY:
				stResSwitchCountryPara = new CSResSwitchCountryPara();
				iRet = stResSwitchCountryPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQCHECKREPORTPROFILEAWARD:
				stReqCheckReportProfileAwardPara = new CSReqCheckReportProfileAwardPara();
				iRet = stReqCheckReportProfileAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESCHECKREPORTPROFILEAWARD:
				stResCheckReportProfileAwardPara = new CSResCheckReportProfileAwardPara();
				iRet = stResCheckReportProfileAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETREPORTPROFILEAWARD:
				stReqGetReportProfileAwardPara = new CSReqGetReportProfileAwardPara();
				iRet = stReqGetReportProfileAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETREPORTPROFILEAWARD:
				stResGetReportProfileAwardPara = new CSResGetReportProfileAwardPara();
				iRet = stResGetReportProfileAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSNSSHAREAWARD:
				stReqSNSShareAwardPara = new CSReqSNSShareAwardPara();
				iRet = stReqSNSShareAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSNSSHAREAWARD:
				stResSNSShareAwardPara = new CSResSNSShareAwardPara();
				iRet = stResSNSShareAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTGUIDESTATUSOFUI:
				stCSReqReportGuideStatusOfUIPara = new CSReqReportGuideStatusOfUIPara();
				iRet = stCSReqReportGuideStatusOfUIPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTGUIDESTATUSOFUI:
				stCSReSReportGuideStatusOfUIPara = new CSReSReportGuideStatusOfUIPara();
				iRet = stCSReSReportGuideStatusOfUIPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGECDKEY:
				stCSReqExchangeCDkeyPara = new CSReqExchangeCDkeyPara();
				iRet = stCSReqExchangeCDkeyPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGECDKEY:
				stCSResExchangeCDkeyPara = new CSResExchangeCDkeyPara();
				iRet = stCSResExchangeCDkeyPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTSCOREEXCEEDEDFRIENDLIST:
				stReqReportScoreExceededFriendList = new CSReqReportScoreExceededFriendList();
				iRet = stReqReportScoreExceededFriendList.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTSCOREEXCEEDEDFRIENDLIST:
				stResReportScoreExceededFriendList = new CSResReportScoreExceededFriendList();
				iRet = stResReportScoreExceededFriendList.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSTARTGAME:
				stReqStartGamePara = new CSReqStartGamePara();
				iRet = stReqStartGamePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSTARTGAME:
				stResStartGamePara = new CSResStartGamePara();
				iRet = stResStartGamePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQENDGAME:
				stReqEndGamePara = new CSReqEndGamePara();
				iRet = stReqEndGamePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESENDGAME:
				stResEndGamePara = new CSResEndGamePara();
				iRet = stResEndGamePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYEMERGENCYGAS:
				stReqBuyEmergencyGasPara = new CSReqBuyEmergencyGasPara();
				iRet = stReqBuyEmergencyGasPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYEMERGENCYGAS:
				stResBuyEmergencyGasPara = new CSResBuyEmergencyGasPara();
				iRet = stResBuyEmergencyGasPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUSEEMERGENCYGAS:
				stReqUseEmergencyGasPara = new CSReqUseEmergencyGasPara();
				iRet = stReqUseEmergencyGasPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUSEEMERGENCYGAS:
				stResUseEmergencyGasPara = new CSResUseEmergencyGasPara();
				iRet = stResUseEmergencyGasPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMATCHINFO:
				stReqGetMatchInfoPara = new CSReqGetMatchInfoPara();
				iRet = stReqGetMatchInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMATCHINFO:
				stResGetMatchInfoPara = new CSResGetMatchInfoPara();
				iRet = stResGetMatchInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINMATCH:
				stReqJoinMatchPara = new CSReqJoinMatchPara();
				iRet = stReqJoinMatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINMATCH:
				stResJoinMatchPara = new CSResJoinMatchPara();
				iRet = stResJoinMatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQTAKEMATCHAWARD:
				stReqTakeMatchAwardPara = new CSReqTakeMatchAwardPara();
				iRet = stReqTakeMatchAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESTAKEMATCHAWARD:
				stResTakeMatchAwardPara = new CSResTakeMatchAwardPara();
				iRet = stResTakeMatchAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTMATCHCHEAT:
				stReqReportMatchCheatPara = new CSReqReportMatchCheatPara();
				iRet = stReqReportMatchCheatPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTMATCHCHEAT:
				stResReportMatchCheatPara = new CSResReportMatchCheatPara();
				iRet = stResReportMatchCheatPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPVPMATCHINFO:
				stReqGetPVPMatchInfoPara = new CSReqGetPVPMatchInfoPara();
				iRet = stReqGetPVPMatchInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPVPMATCHINFO:
				stResGetPVPMatchInfoPara = new CSResGetPVPMatchInfoPara();
				iRet = stResGetPVPMatchInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINPVPMATCH:
				stReqJoinPVPMatchPara = new CSReqJoinPVPMatchPara();
				iRet = stReqJoinPVPMatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINPVPMATCH:
				stResJoinPVPMatchPara = new CSResJoinPVPMatchPara();
				iRet = stResJoinPVPMatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQCANCELJOINPVPMATCH:
				stReqCancelJoinPVPMatchPara = new CSReqCancelJoinPVPMatchPara();
				iRet = stReqCancelJoinPVPMatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESCANCELJOINPVPMATCH:
				stResCancelJoinPVPMatchPara = new CSResCancelJoinPVPMatchPara();
				iRet = stResCancelJoinPVPMatchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYPVPMATCHREADY:
				stNtyPVPMatchReadyPara = new CSNtyPVPMatchReadyPara();
				iRet = stNtyPVPMatchReadyPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPVPMATCHRIVALINFO:
				stReqGetPVPMatchRivalInfoPara = new CSReqGetPVPMatchRivalInfoPara();
				iRet = stReqGetPVPMatchRivalInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPVPMATCHRIVALINFO:
				stResGetPVPMatchRivalInfoPara = new CSResGetPVPMatchRivalInfoPara();
				iRet = stResGetPVPMatchRivalInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYPVPMATCHINGTIMEOUT:
				stNtyPVPMatchingTimeoutPara = new CSNtyPVPMatchingTimeoutPara();
				iRet = stNtyPVPMatchingTimeoutPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMATCHPLAYERNUMINFO:
				stReqGetMatchPlayerNumInfoPara = new CSReqGetMatchPlayerNumInfoPara();
				iRet = stReqGetMatchPlayerNumInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMATCHPLAYERNUMINFO:
				stResGetMatchPlayerNumInfoPara = new CSResGetMatchPlayerNumInfoPara();
				iRet = stResGetMatchPlayerNumInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTATIONINFO:
				stReqGetStationInfo = new CSReqGetStationInfo();
				iRet = stReqGetStationInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTATIONINFO:
				stResGetStationInfo = new CSResGetStationInfo();
				iRet = stResGetStationInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNLOCKSTATION:
				stReqUnlockStation = new CSReqUnlockStation();
				iRet = stReqUnlockStation.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNLOCKSTATION:
				stResUnlockStation = new CSResUnlockStation();
				iRet = stResUnlockStation.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTATIONCFG:
				stReqGetStationCfg = new CSReqGetStationCfg();
				iRet = stReqGetStationCfg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTATIONCFG:
				stResGetStationCfg = new CSResGetStationCfg();
				iRet = stResGetStationCfg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTARMODECFG:
				stReqGetStarModeCfg = new CSReqGetStarModeCfg();
				iRet = stReqGetStarModeCfg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTARMODECFG:
				stResGetStarModeCfg = new CSResGetStarModeCfg();
				iRet = stResGetStarModeCfg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQMULMATCHING:
				stCSReqMulMatchingPara = new CSReqMulMatchingPara();
				iRet = stCSReqMulMatchingPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESMULMATCHING:
				stCSResMulMatchingPara = new CSResMulMatchingPara();
				iRet = stCSResMulMatchingPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMULMATCHINGRESULT:
				stCSReqGetMulMatchingResultPara = new CSReqGetMulMatchingResultPara();
				iRet = stCSReqGetMulMatchingResultPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMULMATCHINGRESULT:
				stCSResGetMulMatchingResultPara = new CSResGetMulMatchingResultPara();
				iRet = stCSResGetMulMatchingResultPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMULMATCHINGREADY:
				stCSNtyMulMatchingReadyPara = new CSNtyMulMatchingReadyPara();
				iRet = stCSNtyMulMatchingReadyPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWEEPSTATION:
				stReqSweepStationPara = new CSReqSweepStationPara();
				iRet = stReqSweepStationPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWEEPSTATION:
				stResSweepStationPara = new CSResSweepStationPara();
				iRet = stResSweepStationPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMULMATCHINGTIMEOUT:
				stCSNtyMulMatchingTimeoutPara = new CSNtyMulMatchingTimeoutPara();
				iRet = stCSNtyMulMatchingTimeoutPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQMULCANCLEMATCHING:
				stCSReqMulCancleMatchingPara = new CSReqMulCancleMatchingPara();
				iRet = stCSReqMulCancleMatchingPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESMULCANCLEMATCHING:
				stCSResMulCancleMatchingPara = new CSResMulCancleMatchingPara();
				iRet = stCSResMulCancleMatchingPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYCOMMODITY:
				stReqBuyCommodityPara = new CSReqBuyCommodityPara();
				iRet = stReqBuyCommodityPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYCOMMODITY:
				stResBuyCommodityPara = new CSResBuyCommodityPara();
				iRet = stResBuyCommodityPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQIAPRECHARGE:
				stReqIapRechargePara = new CSReqIapRechargePara();
				iRet = stReqIapRechargePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESIAPRECHARGE:
				stResIapRechargePara = new CSResIapRechargePara();
				iRet = stResIapRechargePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYGIFTPACKAGE:
				stReqBuyGiftPackagePara = new CSReqBuyGiftPackagePara();
				iRet = stReqBuyGiftPackagePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYGIFTPACKAGE:
				stResBuyGiftPackagePara = new CSResBuyGiftPackagePara();
				iRet = stResBuyGiftPackagePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQVEHICLEEXCHANGE:
				stReqVehicleExchangePara = new CSReqVehicleExchangePara();
				iRet = stReqVehicleExchangePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESVEHICLEEXCHANGE:
				stResVehicleExchangePara = new CSResVehicleExchangePara();
				iRet = stResVehicleExchangePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUSEITEM:
				stReqUseItemPara = new CSReqUseItemPara();
				iRet = stReqUseItemPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUSEITEM:
				stResUseItemPara = new CSResUseItemPara();
				iRet = stResUseItemPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEWEAPON:
				stReqUpgradeWeaponPara = new CSReqUpgradeWeaponPara();
				iRet = stReqUpgradeWeaponPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEWEAPON:
				stResUpgradeWeaponPara = new CSResUpgradeWeaponPara();
				iRet = stResUpgradeWeaponPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEJEWEL:
				stCSReqUpgradeJewelPara = new CSReqUpgradeJewelPara();
				iRet = stCSReqUpgradeJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEJEWEL:
				stCSResUpgradeJewelPara = new CSResUpgradeJewelPara();
				iRet = stCSResUpgradeJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEJEWEL:
				stCSReqAdvanceJewelPara = new CSReqAdvanceJewelPara();
				iRet = stCSReqAdvanceJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEJEWEL:
				stCSResAdvanceJewelPara = new CSResAdvanceJewelPara();
				iRet = stCSResAdvanceJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQMOUNTJEWEL:
				stCSReqMountJewelPara = new CSReqMountJewelPara();
				iRet = stCSReqMountJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESMOUNTJEWEL:
				stCSResMountJewelPara = new CSResMountJewelPara();
				iRet = stCSResMountJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQTAKEOFFJEWEL:
				stCSReqTakeOffJewelPara = new CSReqTakeOffJewelPara();
				iRet = stCSReqTakeOffJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESTAKEOFFJEWEL:
				stCSResTakeOffJewelPara = new CSResTakeOffJewelPara();
				iRet = stCSResTakeOffJewelPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQPUNCH:
				stCSReqPunchPara = new CSReqPunchPara();
				iRet = stCSReqPunchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESPUNCH:
				stCSResPunchPara = new CSResPunchPara();
				iRet = stCSResPunchPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQRESETANDLOCKJEWELATTRI:
				stCSReqResetAndLockJewelAttriPara = new CSReqResetAndLockJewelAttriPara();
				iRet = stCSReqResetAndLockJewelAttriPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESRESETANDLOCKJEWELATTRI:
				stCSResResetAndLockJewelAttriPara = new CSResResetAndLockJewelAttriPara();
				iRet = stCSResResetAndLockJewelAttriPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETJEWELMATERIALPRICECFG:
				stCSReqGetJewelMaterialPriceCfgPara = new CSReqGetJewelMaterialPriceCfgPara();
				iRet = stCSReqGetJewelMaterialPriceCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETJEWELMATERIALPRICECFG:
				stCSResGetJewelMaterialPriceCfgPara = new CSResGetJewelMaterialPriceCfgPara();
				iRet = stCSResGetJewelMaterialPriceCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSELLJEWELMATERIAL:
				stCSReqSellJewelMaterialPara = new CSReqSellJewelMaterialPara();
				iRet = stCSReqSellJewelMaterialPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSELLJEWELMATERIAL:
				stCSResSellJewelMaterialPara = new CSResSellJewelMaterialPara();
				iRet = stCSResSellJewelMaterialPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEFIRE:
				stCSReqUpGradeFirePara = new CSReqUpGradeFirePara();
				iRet = stCSReqUpGradeFirePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEFIRE:
				stCSResUpGradeFirePara = new CSResUpGradeFirePara();
				iRet = stCSResUpGradeFirePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFIREEXPLOREPOINT:
				stCSReqGetFireExplorePointPara = new CSReqGetFireExplorePointPara();
				iRet = stCSReqGetFireExplorePointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFIREEXPLOREPOINT:
				stCSResGetFireExplorePointPara = new CSResGetFireExplorePointPara();
				iRet = stCSResGetFireExplorePointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXPLOREFIREFRAG:
				stCSReqExploreFireFragPara = new CSReqExploreFireFragPara();
				iRet = stCSReqExploreFireFragPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXPLOREFIREFRAG:
				stCSResExploreFireFragPara = new CSResExploreFireFragPara();
				iRet = stCSResExploreFireFragPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYTCARPART:
				stCSReqBuyTCarPartPara = new CSReqBuyTCarPartPara();
				iRet = stCSReqBuyTCarPartPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYTCARPART:
				stCSResBuyTCarPartPara = new CSResBuyTCarPartPara();
				iRet = stCSResBuyTCarPartPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSELLDRIFTCAR:
				stCSReqSellDriftCarPara = new CSReqSellDriftCarPara();
				iRet = stCSReqSellDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSELLDRIFTCAR:
				stCSResSellDriftCarPara = new CSResSellDriftCarPara();
				iRet = stCSResSellDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETDRIFTCARDEPOSE:
				stCSReqGetDriftCarDeposePara = new CSReqGetDriftCarDeposePara();
				iRet = stCSReqGetDriftCarDeposePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETDRIFTCARDEPOSE:
				stCSResGetDriftCarDeposePara = new CSResGetDriftCarDeposePara();
				iRet = stCSResGetDriftCarDeposePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTCONSUME:
				stCSReqDriftConsumePara = new CSReqDriftConsumePara();
				iRet = stCSReqDriftConsumePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTCONSUME:
				stCSResDriftConsumePara = new CSResDriftConsumePara();
				iRet = stCSResDriftConsumePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDLIST:
				stReqGetFriendListPara = new CSReqGetFriendListPara();
				iRet = stReqGetFriendListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDLIST:
				stResGetFriendListPara = new CSResGetFriendListPara();
				iRet = stResGetFriendListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDCHALLENGEINFO:
				stReqGetFriendChallengeInfoPara = new CSReqGetFriendChallengeInfoPara();
				iRet = stReqGetFriendChallengeInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDCHALLENGEINFO:
				stResGetFriendChallengeInfoPara = new CSResGetFriendChallengeInfoPara();
				iRet = stResGetFriendChallengeInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELFRIENDCHALLENGEINFO:
				stReqDelFriendChallengeInfoPara = new CSReqDelFriendChallengeInfoPara();
				iRet = stReqDelFriendChallengeInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELFRIENDCHALLENGEINFO:
				stResDelFriendChallengeInfoPara = new CSResDelFriendChallengeInfoPara();
				iRet = stResDelFriendChallengeInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDFRIENDTIREGIFT:
				stReqSendFriendTireGiftPara = new CSReqSendFriendTireGiftPara();
				iRet = stReqSendFriendTireGiftPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDFRIENDTIREGIFT:
				stResSendFriendTireGiftPara = new CSResSendFriendTireGiftPara();
				iRet = stResSendFriendTireGiftPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETINVITATIONINFO:
				stReqFriendGetInvitationInfoPara = new CSReqFriendGetInvitationInfoPara();
				iRet = stReqFriendGetInvitationInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETINVITATIONINFO:
				stResFriendGetInvitationInfoPara = new CSResFriendGetInvitationInfoPara();
				iRet = stResFriendGetInvitationInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETINVITATIONAWARD:
				stReqFriendGetInvitationAwardPara = new CSReqFriendGetInvitationAwardPara();
				iRet = stReqFriendGetInvitationAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETINVITATIONAWARD:
				stResFriendGetInvitationAwardPara = new CSResFriendGetInvitationAwardPara();
				iRet = stResFriendGetInvitationAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDCLEARLASTWEEKRANK:
				stReqFriendClearLastWeekRankPara = new CSReqFriendClearLastWeekRankPara();
				iRet = stReqFriendClearLastWeekRankPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDCLEARLASTWEEKRANK:
				stResFriendClearLastWeekRankPara = new CSResFriendClearLastWeekRankPara();
				iRet = stResFriendClearLastWeekRankPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETFUND:
				stReqFriendGetFundPara = new CSReqFriendGetFundPara();
				iRet = stReqFriendGetFundPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETFUND:
				stResFriendGetFundPara = new CSResFriendGetFundPara();
				iRet = stResFriendGetFundPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDRELAYBIND:
				stReqFriendRelayBindPara = new CSReqFriendRelayBindPara();
				iRet = stReqFriendRelayBindPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDRELAYBIND:
				stResFriendRelayBindPara = new CSResFriendRelayBindPara();
				iRet = stResFriendRelayBindPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDRELAYINFO:
				stReqGetFriendRelayInfoPara = new CSReqGetFriendRelayInfoPara();
				iRet = stReqGetFriendRelayInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDRELAYINFO:
				stResGetFriendRelayInfoPara = new CSResGetFriendRelayInfoPara();
				iRet = stResGetFriendRelayInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQADDINGAMEFRIEND:
				stCSReqAddInGameFriendPara = new CSReqAddInGameFriendPara();
				iRet = stCSReqAddInGameFriendPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESADDINGAMEFRIEND:
				stCSResAddInGameFriendPara = new CSResAddInGameFriendPara();
				iRet = stCSResAddInGameFriendPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQFEEDBACKADDINGAMEFRIEND:
				stCSReqFeedBackAddInGameFriendPara = new CSReqFeedBackAddInGameFriendPara();
				iRet = stCSReqFeedBackAddInGameFriendPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESFEEDBACKADDINGAMEFRIEND:
				stCSResFeedBackAddInGameFriendPara = new CSResFeedBackAddInGameFriendPara();
				iRet = stCSResFeedBackAddInGameFriendPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEINGAMEFRIEND:
				stCSReqDeleteInGameFriendPara = new CSReqDeleteInGameFriendPara();
				iRet = stCSReqDeleteInGameFriendPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEINGAMEFRIEND:
				stCSResDeleteInGameFriendPara = new CSResDeleteInGameFriendPara();
				iRet = stCSResDeleteInGameFriendPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDSTATE:
				stCSReqGetFriendState = new CSReqGetFriendState();
				iRet = stCSReqGetFriendState.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDSTATE:
				stCSResGetFriendState = new CSResGetFriendState();
				iRet = stCSResGetFriendState.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRECOMMENDFRIENDS:
				stCSReqGetRecommendFriendsPara = new CSReqGetRecommendFriendsPara();
				iRet = stCSReqGetRecommendFriendsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRECOMMENDFRIENDS:
				stCSResGetRecommendFriendsPara = new CSResGetRecommendFriendsPara();
				iRet = stCSResGetRecommendFriendsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFITVEHICLE:
				stReqRefitVehiclePara = new CSReqRefitVehiclePara();
				iRet = stReqRefitVehiclePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFITVEHICLE:
				stResRefitVehiclePara = new CSResRefitVehiclePara();
				iRet = stResRefitVehiclePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEVEHICLE:
				stReqUpgradeVehiclePara = new CSReqUpgradeVehiclePara();
				iRet = stReqUpgradeVehiclePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEVEHICLE:
				stResUpgradeVehiclePara = new CSResUpgradeVehiclePara();
				iRet = stResUpgradeVehiclePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLEACTIVITYINFO:
				stReqGetVehicleActivityInfoPara = new CSReqGetVehicleActivityInfoPara();
				iRet = stReqGetVehicleActivityInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLEACTIVITYINFO:
				stResGetVehicleActivityInfoPara = new CSResGetVehicleActivityInfoPara();
				iRet = stResGetVehicleActivityInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLEDEFSKILLINFO:
				stCSReqGetVehicleDefSkillInfoPara = new CSReqGetVehicleDefSkillInfoPara();
				iRet = stCSReqGetVehicleDefSkillInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLEDEFSKILLINFO:
				stCSResGetVehicleDefSkillInfoPara = new CSResGetVehicleDefSkillInfoPara();
				iRet = stCSResGetVehicleDefSkillInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLECHANGEPOWERCFG:
				stCSReqGetVehicleChangePowerCfgPara = new CSReqGetVehicleChangePowerCfgPara();
				iRet = stCSReqGetVehicleChangePowerCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLECHANGEPOWERCFG:
				stCSResGetVehicleChangePowerCfgPara = new CSResGetVehicleChangePowerCfgPara();
				iRet = stCSResGetVehicleChangePowerCfgPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQCHANGEPOWER:
				stCSReqChangePowerPara = new CSReqChangePowerPara();
				iRet = stCSReqChangePowerPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESCHANGEPOWER:
				stCSResChangePowerPara = new CSResChangePowerPara();
				iRet = stCSResChangePowerPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSPECIALCARREFIT:
				stCSReqSpecialCarRefitPara = new CSReqSpecialCarRefitPara();
				iRet = stCSReqSpecialCarRefitPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSPECIALCARREFIT:
				stCSResSpecialCarRefitPara = new CSResSpecialCarRefitPara();
				iRet = stCSResSpecialCarRefitPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARREFIT:
				stCSReqTCarRefitPara = new CSReqTCarRefitPara();
				iRet = stCSReqTCarRefitPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARREFIT:
				stCSResTCarRefitPara = new CSResTCarRefitPara();
				iRet = stCSResTCarRefitPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARSKILLUPGRADE:
				stCSReqTCarSkillUpgradePara = new CSReqTCarSkillUpgradePara();
				iRet = stCSReqTCarSkillUpgradePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARSKILLUPGRADE:
				stCSResTCarSkillUpgradePara = new CSResTCarSkillUpgradePara();
				iRet = stCSResTCarSkillUpgradePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARACTIVE:
				stCSReqTCarActivePara = new CSReqTCarActivePara();
				iRet = stCSReqTCarActivePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARACTIVE:
				stCSResTCarActivePara = new CSResTCarActivePara();
				iRet = stCSResTCarActivePara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGEDRIFTCAR:
				stCSReqExchangeDriftCarPara = new CSReqExchangeDriftCarPara();
				iRet = stCSReqExchangeDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGEDRIFTCAR:
				stCSResExchangeDriftCarPara = new CSResExchangeDriftCarPara();
				iRet = stCSResExchangeDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCARPARTS:
				stCSReqUpgradeDriftCarPartsPara = new CSReqUpgradeDriftCarPartsPara();
				iRet = stCSReqUpgradeDriftCarPartsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCARPARTS:
				stCSResUpgradeDriftCarPartsPara = new CSResUpgradeDriftCarPartsPara();
				iRet = stCSResUpgradeDriftCarPartsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEDDRIFTCARPARTS:
				stCSReqAdvancedDriftCarPartsPara = new CSReqAdvancedDriftCarPartsPara();
				iRet = stCSReqAdvancedDriftCarPartsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEDDRIFTCARPARTS:
				stCSResAdvancedDriftCarPartsPara = new CSResAdvancedDriftCarPartsPara();
				iRet = stCSResAdvancedDriftCarPartsPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCAR:
				stCSReqUpgradeDriftCarPara = new CSReqUpgradeDriftCarPara();
				iRet = stCSReqUpgradeDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCAR:
				stCSResUpgradeDriftCarPara = new CSResUpgradeDriftCarPara();
				iRet = stCSResUpgradeDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEDDRIFTCAR:
				stCSReqAdvancedDriftCarPara = new CSReqAdvancedDriftCarPara();
				iRet = stCSReqAdvancedDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEDDRIFTCAR:
				stCSResAdvancedDriftCarPara = new CSResAdvancedDriftCarPara();
				iRet = stCSResAdvancedDriftCarPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQCOMBINEREFORMMATERIAL:
				stCSReqCombineReformMaterialPara = new CSReqCombineReformMaterialPara();
				iRet = stCSReqCombineReformMaterialPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESCOMBINEREFORMMATERIAL:
				stCSResCombineReformMaterialPara = new CSResCombineReformMaterialPara();
				iRet = stCSResCombineReformMaterialPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCARSKILL:
				stCSReqUpgradeDriftCarSkillPara = new CSReqUpgradeDriftCarSkillPara();
				iRet = stCSReqUpgradeDriftCarSkillPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCARSKILL:
				stCSResUpgradeDriftCarSkillPara = new CSResUpgradeDriftCarSkillPara();
				iRet = stCSResUpgradeDriftCarSkillPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETPLAYERPOSITION:
				stReqSetPlayerPositionPara = new CSReqSetPlayerPositionPara();
				iRet = stReqSetPlayerPositionPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETPLAYERPOSITION:
				stResSetPlayerPositionPara = new CSResSetPlayerPositionPara();
				iRet = stResSetPlayerPositionPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELPLAYERPOSITION:
				stReqDelPlayerPositionPara = new CSReqDelPlayerPositionPara();
				iRet = stReqDelPlayerPositionPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELPLAYERPOSITION:
				stResDelPlayerPositionPara = new CSResDelPlayerPositionPara();
				iRet = stResDelPlayerPositionPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNEARPLAYERLIST:
				stReqGetNearPlayerListPara = new CSReqGetNearPlayerListPara();
				iRet = stReqGetNearPlayerListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNEARPLAYERLIST:
				stResGetNearPlayerListPara = new CSResGetNearPlayerListPara();
				iRet = stResGetNearPlayerListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTASKLIST:
				stReqGetTaskListPara = new CSReqGetTaskListPara();
				iRet = stReqGetTaskListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTASKLIST:
				stResGetTaskListPara = new CSResGetTaskListPara();
				iRet = stResGetTaskListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTASKAWARD:
				stReqGetTaskAwardPara = new CSReqGetTaskAwardPara();
				iRet = stReqGetTaskAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTASKAWARD:
				stResGetTaskAwardPara = new CSResGetTaskAwardPara();
				iRet = stResGetTaskAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETACCLOGINTASKINFO:
				stReqGetAccLoginTaskInfoPara = new CSReqGetAccLoginTaskInfoPara();
				iRet = stReqGetAccLoginTaskInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETACCLOGINTASKINFO:
				stResGetAccLoginTaskInfoPara = new CSResGetAccLoginTaskInfoPara();
				iRet = stResGetAccLoginTaskInfoPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCONTINUEDLOGINAWARD:
				stReqGetContinuedLoginAwardPara = new CSReqGetContinuedLoginAwardPara();
				iRet = stReqGetContinuedLoginAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCONTINUEDLOGINAWARD:
				stResGetContinuedLoginAwardPara = new CSResGetContinuedLoginAwardPara();
				iRet = stResGetContinuedLoginAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCONTINUEDLOGINAWARDIMPL:
				stReqGetContinuedLoginAwardImplPara = new CSReqGetConLoginAwardImplPara();
				iRet = stReqGetContinuedLoginAwardImplPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCONTINUEDLOGINAWARDIMPL:
				stResGetContinuedLoginAwardImplPara = new CSResGetConLoginAwardImplPara();
				iRet = stResGetContinuedLoginAwardImplPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMONACCLOGINAWARDIMPL:
				stReqGetMonAccLoginAwardImplPara = new CSReqGetMonAccLoginAwardImplPara();
				iRet = stReqGetMonAccLoginAwardImplPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMONACCLOGINAWARDIMPL:
				stResGetMonAccLoginAwardImplPara = new CSResGetMonAccLoginAwardImplPara();
				iRet = stResGetMonAccLoginAwardImplPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQTRIGGLERTASKPROCESS:
				stCSReqTrigglerTaskProcessPara = new CSReqTrigglerTaskProcessPara();
				iRet = stCSReqTrigglerTaskProcessPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESTRIGGLERTASKPROCESS:
				stCSResTrigglerTaskProcessPara = new CSResTrigglerTaskProcessPara();
				iRet = stCSResTrigglerTaskProcessPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMYGUILDINFO:
				stReqGetMyGuildInfo = new CSReqGetMyGuildInfo();
				iRet = stReqGetMyGuildInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMYGUILDINFO:
				stResGetMyGuildInfo = new CSResGetMyGuildInfo();
				iRet = stResGetMyGuildInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQENABLEMSGPUSH:
				stReqEnableMsgPush = new CSReqEnableMsgPush();
				iRet = stReqEnableMsgPush.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESENABLEMSGPUSH:
				stResEnableMsgPush = new CSResEnableMsgPush();
				iRet = stResEnableMsgPush.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDISABLEMSGPUSH:
				stReqDisableMsgPush = new CSReqDisableMsgPush();
				iRet = stReqDisableMsgPush.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDISABLEMSGPUSH:
				stResDisableMsgPush = new CSResDisableMsgPush();
				iRet = stResDisableMsgPush.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYGUILDMSG:
				stNtyGuildMsg = new CSNtyGuildMsg();
				iRet = stNtyGuildMsg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCHATMSG:
				stReqGetChatMsg = new CSReqGetChatMsg();
				iRet = stReqGetChatMsg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCHATMSG:
				stResGetChatMsg = new CSResGetChatMsg();
				iRet = stResGetChatMsg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGUILDLIST:
				stReqGetGuildList = new CSReqGetGuildList();
				iRet = stReqGetGuildList.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGUILDLIST:
				stResGetGuildList = new CSResGetGuildList();
				iRet = stResGetGuildList.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQCREATEGUILD:
				stReqCreateGuild = new CSReqCreateGuild();
				iRet = stReqCreateGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESCREATEGUILD:
				stResCreateGuild = new CSResCreateGuild();
				iRet = stResCreateGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQFINDGUILD:
				stReqFindGuild = new CSReqFindGuild();
				iRet = stReqFindGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESFINDGUILD:
				stResFindGuild = new CSResFindGuild();
				iRet = stResFindGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINGUILD:
				stReqJoinGuild = new CSReqJoinGuild();
				iRet = stReqJoinGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINGUILD:
				stResJoinGuild = new CSResJoinGuild();
				iRet = stResJoinGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQAGREEJOINGUILD:
				stReqAgreeJoinGuild = new CSReqAgreeJoinGuild();
				iRet = stReqAgreeJoinGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESAGREEJOINGUILD:
				stResAgreeJoinGuild = new CSResAgreeJoinGuild();
				iRet = stResAgreeJoinGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQMEMBERAPPOINT:
				stReqMemberAppoint = new CSReqMemberAppoint();
				iRet = stReqMemberAppoint.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESMEMBERAPPOINT:
				stResMemberAppoint = new CSResMemberAppoint();
				iRet = stResMemberAppoint.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUITGUILD:
				stReqQuitGuild = new CSReqQuitGuild();
				iRet = stReqQuitGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUITGUILD:
				stResQuitGuild = new CSResQuitGuild();
				iRet = stResQuitGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETGUILDINFO:
				stReqSetGuildInfo = new CSReqSetGuildInfo();
				iRet = stReqSetGuildInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETGUILDINFO:
				stResSetGuildInfo = new CSResSetGuildInfo();
				iRet = stResSetGuildInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDCHATMSG:
				stReqSendChatMsg = new CSReqSendChatMsg();
				iRet = stReqSendChatMsg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDCHATMSG:
				stResSendChatMsg = new CSResSendChatMsg();
				iRet = stResSendChatMsg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETBATCHNAMEPORTRAIT:
				stReqGetBatchNamePortrait = new CSReqGetBatchNamePortrait();
				iRet = stReqGetBatchNamePortrait.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETBATCHNAMEPORTRAIT:
				stResGetBatchNamePortrait = new CSResGetBatchNamePortrait();
				iRet = stResGetBatchNamePortrait.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEJOINGUILD:
				stCSReqInviteJoinGuild = new CSReqInviteJoinGuild();
				iRet = stCSReqInviteJoinGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEJOINGUILD:
				stCSResInviteJoinGuild = new CSResInviteJoinGuild();
				iRet = stCSResInviteJoinGuild.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGUILDAWARD:
				stCSReqGetGuildAward = new CSReqGetGuildAward();
				iRet = stCSReqGetGuildAward.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGUILDAWARD:
				stCSResGetGuildAward = new CSResGetGuildAward();
				iRet = stCSResGetGuildAward.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYDRIFTCHALLNUM:
				stCSReqBuyDriftChallNum = new CSReqBuyDriftChallNum();
				iRet = stCSReqBuyDriftChallNum.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYDRIFTCHALLNUM:
				stCSResBuyDriftChallNum = new CSResBuyDriftChallNum();
				iRet = stCSResBuyDriftChallNum.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQTUTORIALDONE:
				stCSReqTutorialDone = new CSReqTutorialDone();
				iRet = stCSReqTutorialDone.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESTUTORIALDONE:
				stCSResTutorialDone = new CSResTutorialDone();
				iRet = stCSResTutorialDone.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTSTARTROUND:
				stCSReqDriftStartRound = new CSReqDriftStartRound();
				iRet = stCSReqDriftStartRound.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTSTARTROUND:
				stCSResDriftStartRound = new CSResDriftStartRound();
				iRet = stCSResDriftStartRound.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTENDROUND:
				stCSReqDriftEndRound = new CSReqDriftEndRound();
				iRet = stCSReqDriftEndRound.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTENDROUND:
				stCSResDriftEndRound = new CSResDriftEndRound();
				iRet = stCSResDriftEndRound.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTSWEEP:
				stCSReqDriftSweep = new CSReqDriftSweep();
				iRet = stCSReqDriftSweep.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTSWEEP:
				stCSResDriftSweep = new CSResDriftSweep();
				iRet = stCSResDriftSweep.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYPHYSICALPOINT:
				stCSReqBuyPhysicalPointPara = new CSReqBuyPhysicalPointPara();
				iRet = stCSReqBuyPhysicalPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYPHYSICALPOINT:
				stCSResBuyPhysicalPointPara = new CSResBuyPhysicalPointPara();
				iRet = stCSResBuyPhysicalPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYDRIFTLEVELUP:
				stCSNtyDriftLevelUpPara = new CSNtyDriftLevelUpPara();
				iRet = stCSNtyDriftLevelUpPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGETECHNOLOGYPOINT:
				stCSReqRechargeTechnologyPointPara = new CSReqRechargeTechnologyPointPara();
				iRet = stCSReqRechargeTechnologyPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGETECHNOLOGYPOINT:
				stCSResRechargeTechnologyPointPara = new CSResRechargeTechnologyPointPara();
				iRet = stCSResRechargeTechnologyPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYTECHNOLOGYPOINT:
				stCSReqBuyTechnologyPointPara = new CSReqBuyTechnologyPointPara();
				iRet = stCSReqBuyTechnologyPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYTECHNOLOGYPOINT:
				stCSResBuyTechnologyPointPara = new CSResBuyTechnologyPointPara();
				iRet = stCSResBuyTechnologyPointPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYDRIFTSWEEPTICKET:
				stCSReqBuyDriftSweepTicket = new CSReqBuyDriftSweepTicket();
				iRet = stCSReqBuyDriftSweepTicket.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYDRIFTSWEEPTICKET:
				stCSResBuyDriftSweepTicket = new CSResBuyDriftSweepTicket();
				iRet = stCSResBuyDriftSweepTicket.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGESILVERCOIN:
				stCSReqExchangeSilverCoinPara = new CSReqExchangeSilverCoinPara();
				iRet = stCSReqExchangeSilverCoinPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGESILVERCOIN:
				stCSResExchangeSilverCoinPara = new CSResExchangeSilverCoinPara();
				iRet = stCSResExchangeSilverCoinPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGIFTCAR:
				stCSReqGetGiftCar = new CSReqGetGiftCar();
				iRet = stCSReqGetGiftCar.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGIFTCAR:
				stCSResGetGiftCar = new CSResGetGiftCar();
				iRet = stCSResGetGiftCar.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDCHATINFO:
				stCSReqSendChatInfo = new CSReqSendChatInfo();
				iRet = stCSReqSendChatInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDCHATINFO:
				stCSResSendChatInfo = new CSResSendChatInfo();
				iRet = stCSResSendChatInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYCHATINFO:
				stCSNtyChatInfo = new CSNtyChatInfo();
				iRet = stCSNtyChatInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTINFO:
				stCSReqReportInfo = new CSReqReportInfo();
				iRet = stCSReqReportInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTINFO:
				stCSResReportInfo = new CSResReportInfo();
				iRet = stCSResReportInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQMATCHWORLDRANKING:
				stReqMatchWorldRankingPara = new CSReqMatchWorldRankingPara();
				iRet = stReqMatchWorldRankingPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESMATCHWORLDRANKING:
				stResMatchWorldRankingPara = new CSResMatchWorldRankingPara();
				iRet = stResMatchWorldRankingPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQMATCHFRIENDLASTWORLDRANK:
				stReqMatchFriendLastWorldRankPara = new CSReqMatchFriendLastWorldRankPara();
				iRet = stReqMatchFriendLastWorldRankPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESMATCHFRIENDLASTWORLDRANK:
				stResMatchFriendLastWorldRankPara = new CSResMatchFriendLastWorldRankPara();
				iRet = stResMatchFriendLastWorldRankPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEFRIENDSAWARD:
				stReqInviteFriendsAwardPara = new CSReqInviteFriendsAwardPara();
				iRet = stReqInviteFriendsAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEFRIENDSAWARD:
				stResInviteFriendsAwardPara = new CSResInviteFriendsAwardPara();
				iRet = stResInviteFriendsAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEFRIENDSAWARDDESC:
				stReqInviteFriendsAwardDescPara = new CSReqInviteFriendsAwardDescPara();
				iRet = stReqInviteFriendsAwardDescPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEFRIENDSAWARDDESC:
				stResInviteFriendsAwardDescPara = new CSResInviteFriendsAwardDescPara();
				iRet = stResInviteFriendsAwardDescPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTRAINTASKLIST:
				stReqGetTrainTaskListPara = new CSReqGetTrainTaskListPara();
				iRet = stReqGetTrainTaskListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTRAINTASKLIST:
				stResGetTrainTaskListPara = new CSResGetTrainTaskListPara();
				iRet = stResGetTrainTaskListPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTRAINTASKAWARD:
				stReqGetTrainTaskAwardPara = new CSReqGetTrainTaskAwardPara();
				iRet = stReqGetTrainTaskAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTRAINTASKAWARD:
				stResGetTrainTaskAwardPara = new CSResGetTrainTaskAwardPara();
				iRet = stResGetTrainTaskAwardPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRAINTASKUPDATED:
				stNtyTrainTaskUpdatedPara = new CSNtyTrainTaskUpdatedPara();
				iRet = stNtyTrainTaskUpdatedPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCDKEYCFG:
				stCSReqGetCDKeyCfg = new CSReqGetCDKeyCfg();
				iRet = stCSReqGetCDKeyCfg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCDKEYCFG:
				stCSResGetCDKeyCfg = new CSResGetCDKeyCfg();
				iRet = stCSResGetCDKeyCfg.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDCHANNELID:
				stReqGetFriendChannelID = new CSReqGetFriendChannelID();
				iRet = stReqGetFriendChannelID.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDCHANNELID:
				stResGetFriendChannelID = new CSResGetFriendChannelID();
				iRet = stResGetFriendChannelID.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETOUTGAMEFRIENDLISTBYPAGE:
				stReqGetOutgameFriendListByPage = new CSReqGetOutgameFriendListByPage();
				iRet = stReqGetOutgameFriendListByPage.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETOUTGAMEFRIENDLISTBYPAGE:
				stResGetOutgameFriendListByPage = new CSResGetOutgameFriendListByPage();
				iRet = stResGetOutgameFriendListByPage.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETOUTGAMEFRIENDLASTUPDATETIME:
				stReqGetOutgameFriendLastUpdateTime = new CSReqGetOutgameFriendLastUpdateTime();
				iRet = stReqGetOutgameFriendLastUpdateTime.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETOUTGAMEFRIENDLASTUPDATETIME:
				stResGetOutgameFriendLastUpdateTime = new CSResGetOutgameFriendLastUpdateTime();
				iRet = stResGetOutgameFriendLastUpdateTime.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETOUTGAMEFRIENDLASTUPDATETIME:
				stReqSetOutgameFriendLastUpdateTime = new CSReqSetOutgameFriendLastUpdateTime();
				iRet = stReqSetOutgameFriendLastUpdateTime.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETOUTGAMEFRIENDLASTUPDATETIME:
				stResSetOutgameFriendLastUpdateTime = new CSResSetOutgameFriendLastUpdateTime();
				iRet = stResSetOutgameFriendLastUpdateTime.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_MULMSGHOLDER:
				stCSMulMsgHolderPara = new CSMulMsgHolderPara();
				iRet = stCSMulMsgHolderPara.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTXGPUSHINFO:
				stReqReportXgPushInfo = new CSReqReportXgPushInfo();
				iRet = stReqReportXgPushInfo.construct();
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTXGPUSHINFO:
				stResReportXgPushInfo = new CSResReportXgPushInfo();
				iRet = stResReportXgPushInfo.construct();
				break;
			default:
				break;
			}
			return iRet;
		}

		/// <summary>
		/// Packs only the member the selector names. A member whose VERSION_ number is above cutVer
		/// is left out, so the body is empty; an unknown selector also packs nothing. A selected
		/// member that was never created is TDR_ERR_ARG_IS_NULL.
		/// </summary>
		public TdrError.ErrorType pack(long selector, ref TdrWriteBuf destBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			switch (selector)
			{
			case (long)CSMSGIDS.CSMSGID_DUMMYRES:
				if (null == stDummyResPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stDummyResPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQHELLO:
				if (null == stReqHelloPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqHelloPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESHELLO:
				if (null == stResHelloPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResHelloPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQLOGIN:
				if (null == stReqLoginPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqLoginPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESLOGIN:
				if (null == stResLoginPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResLoginPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSVRKICKOFF:
				if (null == stNtySvrKickOffPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtySvrKickOffPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDEBUGMSG:
				if (null == stReqDebugMsgPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqDebugMsgPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDEBUGMSG:
				if (null == stResDebugMsgPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResDebugMsgPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQLOGOUT:
				if (null == stReqLogoutPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqLogoutPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESLOGOUT:
				if (null == stResLogoutPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResLogoutPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFILLTIRE:
				if (null == stReqRefillTirePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqRefillTirePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFILLTIRE:
				if (null == stResRefillTirePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResRefillTirePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMAIL:
				if (null == stReqGetMailPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetMailPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMAIL:
				if (null == stResGetMailPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetMailPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEMAIL:
				if (null == stReqDeleteMailPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqDeleteMailPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEMAIL:
				if (null == stResDeleteMailPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResDeleteMailPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYREFRESHTOKEN:
				if (null == stNtyRefreshTokenPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyRefreshTokenPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWITCHLANGUAGE:
				if (null == stReqSwitchLanguagePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqSwitchLanguagePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWITCHLANGUAGE:
				if (null == stResSwitchLanguagePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSwitchLanguagePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFLOATINGLAYERAD:
				if (null == stReqGetFloatingLayerADPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetFloatingLayerADPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFLOATINGLAYERAD:
				if (null == stResGetFloatingLayerADPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetFloatingLayerADPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSYSTEMBROADCAST:
				if (null == stNtySystemBroadcastPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtySystemBroadcastPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERUPDATETROPHY:
				if (null == stNtyTriggerUpdateTrophyPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyTriggerUpdateTrophyPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDMSGTOSTRANGER:
				if (null == stReqSendMsgToStrangerPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqSendMsgToStrangerPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDMSGTOSTRANGER:
				if (null == stResSendMsgToStrangerPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSendMsgToStrangerPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYACHIEVEMENTUPDATED:
				if (null == stNtyAchievementUpdatedPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyAchievementUpdatedPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDOPENPLATTIPS:
				if (null == stReqSendOpenPlatTipsPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqSendOpenPlatTipsPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDOPENPLATTIPS:
				if (null == stResSendOpenPlatTipsPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSendOpenPlatTipsPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYLEVELUP:
				if (null == stNtyLevelUpPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyLevelUpPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTASKUPDATED:
				if (null == stNtyTaskUpdatedPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyTaskUpdatedPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEMAILBATCH:
				if (null == stReqDeleteMailBatchPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqDeleteMailBatchPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEMAILBATCH:
				if (null == stResDeleteMailBatchPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResDeleteMailBatchPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMAILUPDATED:
				if (null == stNtyMailUpdatedPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyMailUpdatedPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETROOKIEAWARD:
				if (null == stReqGetRookieAwardPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetRookieAwardPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETROOKIEAWARD:
				if (null == stResGetRookieAwardPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetRookieAwardPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADERACERSKILL:
				if (null == stReqUpgradeRacerSkillPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqUpgradeRacerSkillPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADERACERSKILL:
				if (null == stResUpgradeRacerSkillPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResUpgradeRacerSkillPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETLOTTERYINFO:
				if (null == stReqGetLotteryInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetLotteryInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETLOTTERYINFO:
				if (null == stResGetLotteryInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetLotteryInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRAWLOTTERY:
				if (null == stReqDrawLotteryPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqDrawLotteryPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRAWLOTTERY:
				if (null == stResDrawLotteryPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResDrawLotteryPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRANDOMITEM:
				if (null == stReqGetRandomItemPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetRandomItemPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRANDOMITEM:
				if (null == stResGetRandomItemPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetRandomItemPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMSGSEGMENT:
				if (null == stNtyMsgSegmentPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyMsgSegmentPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMSGUNPACKFAILED:
				if (null == stNtyMsgUnpackFailedPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stNtyMsgUnpackFailedPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTANTIDATA:
				if (VERSION_stReqReportAntiDataPara <= cutVer)
				{
					if (null == stReqReportAntiDataPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqReportAntiDataPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTANTIDATA:
				if (VERSION_stResReportAntiDataPara <= cutVer)
				{
					if (null == stResReportAntiDataPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResReportAntiDataPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYITEMOVERDUE:
				if (VERSION_stNtyItemOverduePara <= cutVer)
				{
					if (null == stNtyItemOverduePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtyItemOverduePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGAMEMODEINFO:
				if (VERSION_stReqGetGameModeInfoPara <= cutVer)
				{
					if (null == stReqGetGameModeInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetGameModeInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGAMEMODEINFO:
				if (VERSION_stResGetGameModeInfoPara <= cutVer)
				{
					if (null == stResGetGameModeInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetGameModeInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDZIPPEDMSG:
				if (VERSION_stReqSendZippedMsgPara <= cutVer)
				{
					if (null == stReqSendZippedMsgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqSendZippedMsgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYRECVZIPPEDMSG:
				if (VERSION_stNtyRecvZippedMsgPara <= cutVer)
				{
					if (null == stNtyRecvZippedMsgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtyRecvZippedMsgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGEENERGY:
				if (VERSION_stReqRechargeEnergyPara <= cutVer)
				{
					if (null == stReqRechargeEnergyPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqRechargeEnergyPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGEENERGY:
				if (VERSION_stResRechargeEnergyPara <= cutVer)
				{
					if (null == stResRechargeEnergyPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResRechargeEnergyPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETWAREHOUSEINFO:
				if (VERSION_stReqGetWareHouseInfoPara <= cutVer)
				{
					if (null == stReqGetWareHouseInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetWareHouseInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETWAREHOUSEINFO:
				if (VERSION_stResGetWareHouseInfoPara <= cutVer)
				{
					if (null == stResGetWareHouseInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetWareHouseInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETJEWELATTRIPRICECFG:
				if (VERSION_stReqGetJewelAttriPriceCfgPara <= cutVer)
				{
					if (null == stReqGetJewelAttriPriceCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetJewelAttriPriceCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETJEWELATTRIPRICECFG:
				if (VERSION_stResGetJewelAttriPriceCfgPara <= cutVer)
				{
					if (null == stResGetJewelAttriPriceCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetJewelAttriPriceCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRELAYMODECFG:
				if (VERSION_stReqGetRelayModeCfgPara <= cutVer)
				{
					if (null == stReqGetRelayModeCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetRelayModeCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRELAYMODECFG:
				if (VERSION_stResGetRelayModeCfgPara <= cutVer)
				{
					if (null == stResGetRelayModeCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetRelayModeCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNOBLECFG:
				if (VERSION_stCSReqGetNobleCfgPara <= cutVer)
				{
					if (null == stCSReqGetNobleCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetNobleCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNOBLECFG:
				if (VERSION_stCSResGetNobleCfgPara <= cutVer)
				{
					if (null == stCSResGetNobleCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetNobleCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQNOBLEREFRESHSTATIONCD:
				if (VERSION_stCSReqNobleRefreshStationCDPara <= cutVer)
				{
					if (null == stCSReqNobleRefreshStationCDPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqNobleRefreshStationCDPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESNOBLEREFRESHSTATIONCD:
				if (VERSION_stCSResNobleRefreshStationCDPara <= cutVer)
				{
					if (null == stCSResNobleRefreshStationCDPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResNobleRefreshStationCDPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGLOBALCFG:
				if (VERSION_stCSReqGetGlobalCfgPara <= cutVer)
				{
					if (null == stCSReqGetGlobalCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetGlobalCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGLOBALCFG:
				if (VERSION_stCSResGetGlobalCfgPara <= cutVer)
				{
					if (null == stCSResGetGlobalCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetGlobalCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSWEEPTICKETCFG:
				if (VERSION_stCSReqGetSweepTicketCfgPara <= cutVer)
				{
					if (null == stCSReqGetSweepTicketCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetSweepTicketCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSWEEPTICKETCFG:
				if (VERSION_stCSResGetSweepTicketCfgPara <= cutVer)
				{
					if (null == stCSResGetSweepTicketCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetSweepTicketCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSWEEPTICKETUPDATED:
				if (VERSION_stNtySweepTicketUpdatedPara <= cutVer)
				{
					if (null == stNtySweepTicketUpdatedPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtySweepTicketUpdatedPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEINFO:
				if (VERSION_stReqGetAnniversaryGameInfoPara <= cutVer)
				{
					if (null == stReqGetAnniversaryGameInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetAnniversaryGameInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETANNIVERSARYGAMEINFO:
				if (VERSION_stResGetAnniversaryGameInfoPara <= cutVer)
				{
					if (null == stResGetAnniversaryGameInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetAnniversaryGameInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEAWARD:
				if (VERSION_stReqGetAnniversaryGameAwardPara <= cutVer)
				{
					if (null == stReqGetAnniversaryGameAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetAnniversaryGameAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETANNIVERSARYGAMEAWARD:
				if (VERSION_stResGetAnniversaryGameAwardPara <= cutVer)
				{
					if (null == stResGetAnniversaryGameAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetAnniversaryGameAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUERYHAVEACCOUNT:
				if (VERSION_stCSReqQueryHaveAccountPara <= cutVer)
				{
					if (null == stCSReqQueryHaveAccountPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqQueryHaveAccountPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUERYHAVEACCOUNT:
				if (VERSION_stCSResQueryHaveAccountPara <= cutVer)
				{
					if (null == stCSResQueryHaveAccountPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResQueryHaveAccountPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUERYBINDACCOUNT:
				if (VERSION_stCSReqQueryBindAccountPara <= cutVer)
				{
					if (null == stCSReqQueryBindAccountPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqQueryBindAccountPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUERYBINDACCOUNT:
				if (VERSION_stCSResQueryBindAccountPara <= cutVer)
				{
					if (null == stCSResQueryBindAccountPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResQueryBindAccountPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTCARPARTBUYNUMUPDATED:
				if (VERSION_stNtyTCarPartBuyNumUpdatedPara <= cutVer)
				{
					if (null == stNtyTCarPartBuyNumUpdatedPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtyTCarPartBuyNumUpdatedPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETFIREINFO:
				if (VERSION_stCSNtyTriggerGetFireInfoPara <= cutVer)
				{
					if (null == stCSNtyTriggerGetFireInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSNtyTriggerGetFireInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGEPHYSICALPOINT:
				if (VERSION_stCSReqRechargePhysicalPointPara <= cutVer)
				{
					if (null == stCSReqRechargePhysicalPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqRechargePhysicalPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGEPHYSICALPOINT:
				if (VERSION_stCSResRechargePhysicalPointPara <= cutVer)
				{
					if (null == stCSResRechargePhysicalPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResRechargePhysicalPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQPLAYERINFO:
				if (null == stReqPlayerInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqPlayerInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESPLAYERINFO:
				if (null == stResPlayerInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResPlayerInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETBALANCE:
				if (null == stReqGetBalancePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetBalancePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETBALANCE:
				if (null == stResGetBalancePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetBalancePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETPRIVACYFLAG:
				if (null == stReqSetPrivacyFlagPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqSetPrivacyFlagPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETPRIVACYFLAG:
				if (null == stResSetPrivacyFlagPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSetPrivacyFlagPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETOPTIONFLAG:
				if (null == stReqSetOptionFlagPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqSetOptionFlagPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETOPTIONFLAG:
				if (null == stResSetOptionFlagPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSetOptionFlagPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPLAYERVISIBLEINFO:
				if (null == stReqGetPlayerVisibleInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetPlayerVisibleInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPLAYERVISIBLEINFO:
				if (null == stResGetPlayerVisibleInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetPlayerVisibleInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETACHIEVEMENTINFO:
				if (null == stReqGetAchievementInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetAchievementInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETACHIEVEMENTINFO:
				if (null == stResGetAchievementInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetAchievementInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRACERDFSKILL:
				if (VERSION_stReqGetRacerDFSkillPara <= cutVer)
				{
					if (null == stReqGetRacerDFSkillPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetRacerDFSkillPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRACERDFSKILL:
				if (VERSION_stResGetRacerDFSkillPara <= cutVer)
				{
					if (null == stResGetRacerDFSkillPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetRacerDFSkillPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQENLARGEWAREHOUSE:
				if (VERSION_stCSReqEnlargeWarehousePara <= cutVer)
				{
					if (null == stCSReqEnlargeWarehousePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqEnlargeWarehousePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESENLARGEWAREHOUSE:
				if (VERSION_stCSResEnlargeWarehousePara <= cutVer)
				{
					if (null == stCSResEnlargeWarehousePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResEnlargeWarehousePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETJEWELINFO:
				if (VERSION_stCSNtyTriggerGetJewelInfoPara <= cutVer)
				{
					if (null == stCSNtyTriggerGetJewelInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSNtyTriggerGetJewelInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETINSTANCEJEWELINFO:
				if (VERSION_stCSReqGetInstanceJewelInfo <= cutVer)
				{
					if (null == stCSReqGetInstanceJewelInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetInstanceJewelInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETINSTANCEJEWELINFO:
				if (VERSION_stCSResGetInstanceJewelInfo <= cutVer)
				{
					if (null == stCSResGetInstanceJewelInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetInstanceJewelInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLECOMBATINFO:
				if (VERSION_stCSReqGetVehicleCombatInfo <= cutVer)
				{
					if (null == stCSReqGetVehicleCombatInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetVehicleCombatInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLECOMBATINFO:
				if (VERSION_stCSResGetVehicleCombatInfo <= cutVer)
				{
					if (null == stCSResGetVehicleCombatInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetVehicleCombatInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNOBLELEVELINFO:
				if (VERSION_stCSReqGetNobleLevelInfoPara <= cutVer)
				{
					if (null == stCSReqGetNobleLevelInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetNobleLevelInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNOBLELEVELINFO:
				if (VERSION_stCSResGetNobleLevelInfoPara <= cutVer)
				{
					if (null == stCSResGetNobleLevelInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetNobleLevelInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFRESHPVPNUM:
				if (VERSION_stCSReqRefreshPVPNum <= cutVer)
				{
					if (null == stCSReqRefreshPVPNum)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqRefreshPVPNum.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFRESHPVPNUM:
				if (VERSION_stCSResRefreshPVPNum <= cutVer)
				{
					if (null == stCSResRefreshPVPNum)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResRefreshPVPNum.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQINSTALLPVPSKILL:
				if (VERSION_stCSReqInstallPVPSkill <= cutVer)
				{
					if (null == stCSReqInstallPVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqInstallPVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINSTALLPVPSKILL:
				if (VERSION_stCSResInstallPVPSkill <= cutVer)
				{
					if (null == stCSResInstallPVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResInstallPVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEPVPSKILL:
				if (VERSION_stCSReqUpgradePVPSkill <= cutVer)
				{
					if (null == stCSReqUpgradePVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUpgradePVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEPVPSKILL:
				if (VERSION_stCSResUpgradePVPSkill <= cutVer)
				{
					if (null == stCSResUpgradePVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUpgradePVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCOMPOSEPVPSKILL:
				if (VERSION_stCSReqComposePVPSkill <= cutVer)
				{
					if (null == stCSReqComposePVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqComposePVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCOMPOSEPVPSKILL:
				if (VERSION_stCSResComposePVPSkill <= cutVer)
				{
					if (null == stCSResComposePVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResComposePVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFRESHPVPSHOP:
				if (VERSION_stCSReqRefreshPVPShop <= cutVer)
				{
					if (null == stCSReqRefreshPVPShop)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqRefreshPVPShop.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFRESHPVPSHOP:
				if (VERSION_stCSResRefreshPVPShop <= cutVer)
				{
					if (null == stCSResRefreshPVPShop)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResRefreshPVPShop.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYPVPSHOPITEM:
				if (VERSION_stCSReqBuyPVPShopItem <= cutVer)
				{
					if (null == stCSReqBuyPVPShopItem)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqBuyPVPShopItem.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYPVPSHOPITEM:
				if (VERSION_stCSResBuyPVPShopItem <= cutVer)
				{
					if (null == stCSResBuyPVPShopItem)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResBuyPVPShopItem.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNINSTALLPVPSKILL:
				if (VERSION_stCSReqUninstallPVPSkill <= cutVer)
				{
					if (null == stCSReqUninstallPVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUninstallPVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNINSTALLPVPSKILL:
				if (VERSION_stCSResUninstallPVPSkill <= cutVer)
				{
					if (null == stCSResUninstallPVPSkill)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUninstallPVPSkill.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMULTIPVPINFO:
				if (VERSION_stCSReqGetMultiPVPInfo <= cutVer)
				{
					if (null == stCSReqGetMultiPVPInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetMultiPVPInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMULTIPVPINFO:
				if (VERSION_stCSResGetMultiPVPInfo <= cutVer)
				{
					if (null == stCSResGetMultiPVPInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetMultiPVPInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNLOCKPVPSHOPITEM:
				if (VERSION_stCSReqUnlockPVPShopItem <= cutVer)
				{
					if (null == stCSReqUnlockPVPShopItem)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUnlockPVPShopItem.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNLOCKPVPSHOPITEM:
				if (VERSION_stCSResUnlockPVPShopItem <= cutVer)
				{
					if (null == stCSResUnlockPVPShopItem)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUnlockPVPShopItem.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRESETVEHICLEFRAG:
				if (VERSION_stReqResetVehicleFragPara <= cutVer)
				{
					if (null == stReqResetVehicleFragPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqResetVehicleFragPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRESETVEHICLEFRAG:
				if (VERSION_stResResetVehicleFragPara <= cutVer)
				{
					if (null == stResResetVehicleFragPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResResetVehicleFragPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFIREINFO:
				if (VERSION_stCSReqGetFireInfoPara <= cutVer)
				{
					if (null == stCSReqGetFireInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetFireInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFIREINFO:
				if (VERSION_stCSResGetFireInfoPara <= cutVer)
				{
					if (null == stCSResGetFireInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetFireInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQOPENFIREBOX:
				if (VERSION_stCSReqOpenFireBoxPara <= cutVer)
				{
					if (null == stCSReqOpenFireBoxPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqOpenFireBoxPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESOPENFIREBOX:
				if (VERSION_stCSResOpenFireBoxPara <= cutVer)
				{
					if (null == stCSResOpenFireBoxPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResOpenFireBoxPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETDRIFTCARINFO:
				if (VERSION_stCSNtyTriggerGetDriftCarInfoPara <= cutVer)
				{
					if (null == stCSNtyTriggerGetDriftCarInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSNtyTriggerGetDriftCarInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETDRIFTCARINFO:
				if (VERSION_stCSReqGetDriftCarInfoPara <= cutVer)
				{
					if (null == stCSReqGetDriftCarInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetDriftCarInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETDRIFTCARINFO:
				if (VERSION_stCSResGetDriftCarInfoPara <= cutVer)
				{
					if (null == stCSResGetDriftCarInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetDriftCarInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPLAYERCOMBATINFO:
				if (VERSION_stCSReqGetPlayerCombatInfoPara <= cutVer)
				{
					if (null == stCSReqGetPlayerCombatInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetPlayerCombatInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPLAYERCOMBATINFO:
				if (VERSION_stCSResGetPlayerCombatInfoPara <= cutVer)
				{
					if (null == stCSResGetPlayerCombatInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetPlayerCombatInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWITCHCOUNTRY:
				if (null == stReqSwitchCountryPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqSwitchCountryPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWITCHCOUNTRY:
				if (null == stResSwitchCountryPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSwitchCountryPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQCHECKREPORTPROFILEAWARD:
				if (VERSION_stReqCheckReportProfileAwardPara <= cutVer)
				{
					if (null == stReqCheckReportProfileAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqCheckReportProfileAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCHECKREPORTPROFILEAWARD:
				if (VERSION_stResCheckReportProfileAwardPara <= cutVer)
				{
					if (null == stResCheckReportProfileAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResCheckReportProfileAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETREPORTPROFILEAWARD:
				if (VERSION_stReqGetReportProfileAwardPara <= cutVer)
				{
					if (null == stReqGetReportProfileAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetReportProfileAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETREPORTPROFILEAWARD:
				if (VERSION_stResGetReportProfileAwardPara <= cutVer)
				{
					if (null == stResGetReportProfileAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetReportProfileAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSNSSHAREAWARD:
				if (VERSION_stReqSNSShareAwardPara <= cutVer)
				{
					if (null == stReqSNSShareAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqSNSShareAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSNSSHAREAWARD:
				if (VERSION_stResSNSShareAwardPara <= cutVer)
				{
					if (null == stResSNSShareAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResSNSShareAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTGUIDESTATUSOFUI:
				if (VERSION_stCSReqReportGuideStatusOfUIPara <= cutVer)
				{
					if (null == stCSReqReportGuideStatusOfUIPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqReportGuideStatusOfUIPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTGUIDESTATUSOFUI:
				if (VERSION_stCSReSReportGuideStatusOfUIPara <= cutVer)
				{
					if (null == stCSReSReportGuideStatusOfUIPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReSReportGuideStatusOfUIPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGECDKEY:
				if (VERSION_stCSReqExchangeCDkeyPara <= cutVer)
				{
					if (null == stCSReqExchangeCDkeyPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqExchangeCDkeyPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGECDKEY:
				if (VERSION_stCSResExchangeCDkeyPara <= cutVer)
				{
					if (null == stCSResExchangeCDkeyPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResExchangeCDkeyPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTSCOREEXCEEDEDFRIENDLIST:
				if (VERSION_stReqReportScoreExceededFriendList <= cutVer)
				{
					if (null == stReqReportScoreExceededFriendList)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqReportScoreExceededFriendList.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTSCOREEXCEEDEDFRIENDLIST:
				if (VERSION_stResReportScoreExceededFriendList <= cutVer)
				{
					if (null == stResReportScoreExceededFriendList)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResReportScoreExceededFriendList.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSTARTGAME:
				if (null == stReqStartGamePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqStartGamePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSTARTGAME:
				if (null == stResStartGamePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResStartGamePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQENDGAME:
				if (null == stReqEndGamePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqEndGamePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESENDGAME:
				if (null == stResEndGamePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResEndGamePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYEMERGENCYGAS:
				if (null == stReqBuyEmergencyGasPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqBuyEmergencyGasPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYEMERGENCYGAS:
				if (null == stResBuyEmergencyGasPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResBuyEmergencyGasPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUSEEMERGENCYGAS:
				if (null == stReqUseEmergencyGasPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqUseEmergencyGasPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUSEEMERGENCYGAS:
				if (null == stResUseEmergencyGasPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResUseEmergencyGasPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMATCHINFO:
				if (VERSION_stReqGetMatchInfoPara <= cutVer)
				{
					if (null == stReqGetMatchInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetMatchInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMATCHINFO:
				if (VERSION_stResGetMatchInfoPara <= cutVer)
				{
					if (null == stResGetMatchInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetMatchInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINMATCH:
				if (VERSION_stReqJoinMatchPara <= cutVer)
				{
					if (null == stReqJoinMatchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqJoinMatchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINMATCH:
				if (VERSION_stResJoinMatchPara <= cutVer)
				{
					if (null == stResJoinMatchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResJoinMatchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTAKEMATCHAWARD:
				if (VERSION_stReqTakeMatchAwardPara <= cutVer)
				{
					if (null == stReqTakeMatchAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqTakeMatchAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTAKEMATCHAWARD:
				if (VERSION_stResTakeMatchAwardPara <= cutVer)
				{
					if (null == stResTakeMatchAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResTakeMatchAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTMATCHCHEAT:
				if (VERSION_stReqReportMatchCheatPara <= cutVer)
				{
					if (null == stReqReportMatchCheatPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqReportMatchCheatPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTMATCHCHEAT:
				if (VERSION_stResReportMatchCheatPara <= cutVer)
				{
					if (null == stResReportMatchCheatPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResReportMatchCheatPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPVPMATCHINFO:
				if (VERSION_stReqGetPVPMatchInfoPara <= cutVer)
				{
					if (null == stReqGetPVPMatchInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetPVPMatchInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPVPMATCHINFO:
				if (VERSION_stResGetPVPMatchInfoPara <= cutVer)
				{
					if (null == stResGetPVPMatchInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetPVPMatchInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINPVPMATCH:
				if (VERSION_stReqJoinPVPMatchPara <= cutVer)
				{
					if (null == stReqJoinPVPMatchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqJoinPVPMatchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINPVPMATCH:
				if (VERSION_stResJoinPVPMatchPara <= cutVer)
				{
					if (null == stResJoinPVPMatchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResJoinPVPMatchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCANCELJOINPVPMATCH:
				if (VERSION_stReqCancelJoinPVPMatchPara <= cutVer)
				{
					if (null == stReqCancelJoinPVPMatchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqCancelJoinPVPMatchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCANCELJOINPVPMATCH:
				if (VERSION_stResCancelJoinPVPMatchPara <= cutVer)
				{
					if (null == stResCancelJoinPVPMatchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResCancelJoinPVPMatchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYPVPMATCHREADY:
				if (VERSION_stNtyPVPMatchReadyPara <= cutVer)
				{
					if (null == stNtyPVPMatchReadyPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtyPVPMatchReadyPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPVPMATCHRIVALINFO:
				if (VERSION_stReqGetPVPMatchRivalInfoPara <= cutVer)
				{
					if (null == stReqGetPVPMatchRivalInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetPVPMatchRivalInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPVPMATCHRIVALINFO:
				if (VERSION_stResGetPVPMatchRivalInfoPara <= cutVer)
				{
					if (null == stResGetPVPMatchRivalInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetPVPMatchRivalInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYPVPMATCHINGTIMEOUT:
				if (VERSION_stNtyPVPMatchingTimeoutPara <= cutVer)
				{
					if (null == stNtyPVPMatchingTimeoutPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtyPVPMatchingTimeoutPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMATCHPLAYERNUMINFO:
				if (VERSION_stReqGetMatchPlayerNumInfoPara <= cutVer)
				{
					if (null == stReqGetMatchPlayerNumInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetMatchPlayerNumInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMATCHPLAYERNUMINFO:
				if (VERSION_stResGetMatchPlayerNumInfoPara <= cutVer)
				{
					if (null == stResGetMatchPlayerNumInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetMatchPlayerNumInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTATIONINFO:
				if (VERSION_stReqGetStationInfo <= cutVer)
				{
					if (null == stReqGetStationInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetStationInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTATIONINFO:
				if (VERSION_stResGetStationInfo <= cutVer)
				{
					if (null == stResGetStationInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetStationInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNLOCKSTATION:
				if (VERSION_stReqUnlockStation <= cutVer)
				{
					if (null == stReqUnlockStation)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqUnlockStation.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNLOCKSTATION:
				if (VERSION_stResUnlockStation <= cutVer)
				{
					if (null == stResUnlockStation)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResUnlockStation.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTATIONCFG:
				if (VERSION_stReqGetStationCfg <= cutVer)
				{
					if (null == stReqGetStationCfg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetStationCfg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTATIONCFG:
				if (VERSION_stResGetStationCfg <= cutVer)
				{
					if (null == stResGetStationCfg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetStationCfg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTARMODECFG:
				if (VERSION_stReqGetStarModeCfg <= cutVer)
				{
					if (null == stReqGetStarModeCfg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetStarModeCfg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTARMODECFG:
				if (VERSION_stResGetStarModeCfg <= cutVer)
				{
					if (null == stResGetStarModeCfg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetStarModeCfg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMULMATCHING:
				if (VERSION_stCSReqMulMatchingPara <= cutVer)
				{
					if (null == stCSReqMulMatchingPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqMulMatchingPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMULMATCHING:
				if (VERSION_stCSResMulMatchingPara <= cutVer)
				{
					if (null == stCSResMulMatchingPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResMulMatchingPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMULMATCHINGRESULT:
				if (VERSION_stCSReqGetMulMatchingResultPara <= cutVer)
				{
					if (null == stCSReqGetMulMatchingResultPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetMulMatchingResultPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMULMATCHINGRESULT:
				if (VERSION_stCSResGetMulMatchingResultPara <= cutVer)
				{
					if (null == stCSResGetMulMatchingResultPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetMulMatchingResultPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMULMATCHINGREADY:
				if (VERSION_stCSNtyMulMatchingReadyPara <= cutVer)
				{
					if (null == stCSNtyMulMatchingReadyPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSNtyMulMatchingReadyPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWEEPSTATION:
				if (VERSION_stReqSweepStationPara <= cutVer)
				{
					if (null == stReqSweepStationPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqSweepStationPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWEEPSTATION:
				if (VERSION_stResSweepStationPara <= cutVer)
				{
					if (null == stResSweepStationPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResSweepStationPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMULMATCHINGTIMEOUT:
				if (VERSION_stCSNtyMulMatchingTimeoutPara <= cutVer)
				{
					if (null == stCSNtyMulMatchingTimeoutPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSNtyMulMatchingTimeoutPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMULCANCLEMATCHING:
				if (VERSION_stCSReqMulCancleMatchingPara <= cutVer)
				{
					if (null == stCSReqMulCancleMatchingPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqMulCancleMatchingPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMULCANCLEMATCHING:
				if (VERSION_stCSResMulCancleMatchingPara <= cutVer)
				{
					if (null == stCSResMulCancleMatchingPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResMulCancleMatchingPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYCOMMODITY:
				if (null == stReqBuyCommodityPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqBuyCommodityPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYCOMMODITY:
				if (null == stResBuyCommodityPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResBuyCommodityPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQIAPRECHARGE:
				if (null == stReqIapRechargePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqIapRechargePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESIAPRECHARGE:
				if (null == stResIapRechargePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResIapRechargePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYGIFTPACKAGE:
				if (VERSION_stReqBuyGiftPackagePara <= cutVer)
				{
					if (null == stReqBuyGiftPackagePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqBuyGiftPackagePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYGIFTPACKAGE:
				if (VERSION_stResBuyGiftPackagePara <= cutVer)
				{
					if (null == stResBuyGiftPackagePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResBuyGiftPackagePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQVEHICLEEXCHANGE:
				if (VERSION_stReqVehicleExchangePara <= cutVer)
				{
					if (null == stReqVehicleExchangePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqVehicleExchangePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESVEHICLEEXCHANGE:
				if (VERSION_stResVehicleExchangePara <= cutVer)
				{
					if (null == stResVehicleExchangePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResVehicleExchangePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUSEITEM:
				if (null == stReqUseItemPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqUseItemPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUSEITEM:
				if (null == stResUseItemPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResUseItemPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEWEAPON:
				if (VERSION_stReqUpgradeWeaponPara <= cutVer)
				{
					if (null == stReqUpgradeWeaponPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqUpgradeWeaponPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEWEAPON:
				if (VERSION_stResUpgradeWeaponPara <= cutVer)
				{
					if (null == stResUpgradeWeaponPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResUpgradeWeaponPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEJEWEL:
				if (VERSION_stCSReqUpgradeJewelPara <= cutVer)
				{
					if (null == stCSReqUpgradeJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUpgradeJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEJEWEL:
				if (VERSION_stCSResUpgradeJewelPara <= cutVer)
				{
					if (null == stCSResUpgradeJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUpgradeJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEJEWEL:
				if (VERSION_stCSReqAdvanceJewelPara <= cutVer)
				{
					if (null == stCSReqAdvanceJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqAdvanceJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEJEWEL:
				if (VERSION_stCSResAdvanceJewelPara <= cutVer)
				{
					if (null == stCSResAdvanceJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResAdvanceJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMOUNTJEWEL:
				if (VERSION_stCSReqMountJewelPara <= cutVer)
				{
					if (null == stCSReqMountJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqMountJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMOUNTJEWEL:
				if (VERSION_stCSResMountJewelPara <= cutVer)
				{
					if (null == stCSResMountJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResMountJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTAKEOFFJEWEL:
				if (VERSION_stCSReqTakeOffJewelPara <= cutVer)
				{
					if (null == stCSReqTakeOffJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqTakeOffJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTAKEOFFJEWEL:
				if (VERSION_stCSResTakeOffJewelPara <= cutVer)
				{
					if (null == stCSResTakeOffJewelPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResTakeOffJewelPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQPUNCH:
				if (VERSION_stCSReqPunchPara <= cutVer)
				{
					if (null == stCSReqPunchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqPunchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESPUNCH:
				if (VERSION_stCSResPunchPara <= cutVer)
				{
					if (null == stCSResPunchPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResPunchPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRESETANDLOCKJEWELATTRI:
				if (VERSION_stCSReqResetAndLockJewelAttriPara <= cutVer)
				{
					if (null == stCSReqResetAndLockJewelAttriPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqResetAndLockJewelAttriPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRESETANDLOCKJEWELATTRI:
				if (VERSION_stCSResResetAndLockJewelAttriPara <= cutVer)
				{
					if (null == stCSResResetAndLockJewelAttriPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResResetAndLockJewelAttriPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETJEWELMATERIALPRICECFG:
				if (VERSION_stCSReqGetJewelMaterialPriceCfgPara <= cutVer)
				{
					if (null == stCSReqGetJewelMaterialPriceCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetJewelMaterialPriceCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETJEWELMATERIALPRICECFG:
				if (VERSION_stCSResGetJewelMaterialPriceCfgPara <= cutVer)
				{
					if (null == stCSResGetJewelMaterialPriceCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetJewelMaterialPriceCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSELLJEWELMATERIAL:
				if (VERSION_stCSReqSellJewelMaterialPara <= cutVer)
				{
					if (null == stCSReqSellJewelMaterialPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqSellJewelMaterialPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSELLJEWELMATERIAL:
				if (VERSION_stCSResSellJewelMaterialPara <= cutVer)
				{
					if (null == stCSResSellJewelMaterialPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResSellJewelMaterialPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEFIRE:
				if (VERSION_stCSReqUpGradeFirePara <= cutVer)
				{
					if (null == stCSReqUpGradeFirePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUpGradeFirePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEFIRE:
				if (VERSION_stCSResUpGradeFirePara <= cutVer)
				{
					if (null == stCSResUpGradeFirePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUpGradeFirePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFIREEXPLOREPOINT:
				if (VERSION_stCSReqGetFireExplorePointPara <= cutVer)
				{
					if (null == stCSReqGetFireExplorePointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetFireExplorePointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFIREEXPLOREPOINT:
				if (VERSION_stCSResGetFireExplorePointPara <= cutVer)
				{
					if (null == stCSResGetFireExplorePointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetFireExplorePointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXPLOREFIREFRAG:
				if (VERSION_stCSReqExploreFireFragPara <= cutVer)
				{
					if (null == stCSReqExploreFireFragPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqExploreFireFragPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXPLOREFIREFRAG:
				if (VERSION_stCSResExploreFireFragPara <= cutVer)
				{
					if (null == stCSResExploreFireFragPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResExploreFireFragPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYTCARPART:
				if (VERSION_stCSReqBuyTCarPartPara <= cutVer)
				{
					if (null == stCSReqBuyTCarPartPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqBuyTCarPartPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYTCARPART:
				if (VERSION_stCSResBuyTCarPartPara <= cutVer)
				{
					if (null == stCSResBuyTCarPartPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResBuyTCarPartPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSELLDRIFTCAR:
				if (VERSION_stCSReqSellDriftCarPara <= cutVer)
				{
					if (null == stCSReqSellDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqSellDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSELLDRIFTCAR:
				if (VERSION_stCSResSellDriftCarPara <= cutVer)
				{
					if (null == stCSResSellDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResSellDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETDRIFTCARDEPOSE:
				if (VERSION_stCSReqGetDriftCarDeposePara <= cutVer)
				{
					if (null == stCSReqGetDriftCarDeposePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetDriftCarDeposePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETDRIFTCARDEPOSE:
				if (VERSION_stCSResGetDriftCarDeposePara <= cutVer)
				{
					if (null == stCSResGetDriftCarDeposePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetDriftCarDeposePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTCONSUME:
				if (VERSION_stCSReqDriftConsumePara <= cutVer)
				{
					if (null == stCSReqDriftConsumePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqDriftConsumePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTCONSUME:
				if (VERSION_stCSResDriftConsumePara <= cutVer)
				{
					if (null == stCSResDriftConsumePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResDriftConsumePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDLIST:
				if (null == stReqGetFriendListPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetFriendListPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDLIST:
				if (null == stResGetFriendListPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetFriendListPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDCHALLENGEINFO:
				if (null == stReqGetFriendChallengeInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetFriendChallengeInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDCHALLENGEINFO:
				if (null == stResGetFriendChallengeInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetFriendChallengeInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELFRIENDCHALLENGEINFO:
				if (null == stReqDelFriendChallengeInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqDelFriendChallengeInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELFRIENDCHALLENGEINFO:
				if (null == stResDelFriendChallengeInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResDelFriendChallengeInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDFRIENDTIREGIFT:
				if (VERSION_stReqSendFriendTireGiftPara <= cutVer)
				{
					if (null == stReqSendFriendTireGiftPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqSendFriendTireGiftPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDFRIENDTIREGIFT:
				if (null == stResSendFriendTireGiftPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSendFriendTireGiftPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETINVITATIONINFO:
				if (null == stReqFriendGetInvitationInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqFriendGetInvitationInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETINVITATIONINFO:
				if (null == stResFriendGetInvitationInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResFriendGetInvitationInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETINVITATIONAWARD:
				if (null == stReqFriendGetInvitationAwardPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqFriendGetInvitationAwardPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETINVITATIONAWARD:
				if (null == stResFriendGetInvitationAwardPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResFriendGetInvitationAwardPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDCLEARLASTWEEKRANK:
				if (null == stReqFriendClearLastWeekRankPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqFriendClearLastWeekRankPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDCLEARLASTWEEKRANK:
				if (null == stResFriendClearLastWeekRankPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResFriendClearLastWeekRankPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETFUND:
				if (null == stReqFriendGetFundPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqFriendGetFundPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETFUND:
				if (null == stResFriendGetFundPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResFriendGetFundPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDRELAYBIND:
				if (VERSION_stReqFriendRelayBindPara <= cutVer)
				{
					if (null == stReqFriendRelayBindPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqFriendRelayBindPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDRELAYBIND:
				if (VERSION_stResFriendRelayBindPara <= cutVer)
				{
					if (null == stResFriendRelayBindPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResFriendRelayBindPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDRELAYINFO:
				if (VERSION_stReqGetFriendRelayInfoPara <= cutVer)
				{
					if (null == stReqGetFriendRelayInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetFriendRelayInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDRELAYINFO:
				if (VERSION_stResGetFriendRelayInfoPara <= cutVer)
				{
					if (null == stResGetFriendRelayInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetFriendRelayInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADDINGAMEFRIEND:
				if (VERSION_stCSReqAddInGameFriendPara <= cutVer)
				{
					if (null == stCSReqAddInGameFriendPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqAddInGameFriendPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADDINGAMEFRIEND:
				if (VERSION_stCSResAddInGameFriendPara <= cutVer)
				{
					if (null == stCSResAddInGameFriendPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResAddInGameFriendPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQFEEDBACKADDINGAMEFRIEND:
				if (VERSION_stCSReqFeedBackAddInGameFriendPara <= cutVer)
				{
					if (null == stCSReqFeedBackAddInGameFriendPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqFeedBackAddInGameFriendPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESFEEDBACKADDINGAMEFRIEND:
				if (VERSION_stCSResFeedBackAddInGameFriendPara <= cutVer)
				{
					if (null == stCSResFeedBackAddInGameFriendPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResFeedBackAddInGameFriendPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEINGAMEFRIEND:
				if (VERSION_stCSReqDeleteInGameFriendPara <= cutVer)
				{
					if (null == stCSReqDeleteInGameFriendPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqDeleteInGameFriendPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEINGAMEFRIEND:
				if (VERSION_stCSResDeleteInGameFriendPara <= cutVer)
				{
					if (null == stCSResDeleteInGameFriendPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResDeleteInGameFriendPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDSTATE:
				if (VERSION_stCSReqGetFriendState <= cutVer)
				{
					if (null == stCSReqGetFriendState)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetFriendState.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDSTATE:
				if (VERSION_stCSResGetFriendState <= cutVer)
				{
					if (null == stCSResGetFriendState)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetFriendState.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRECOMMENDFRIENDS:
				if (VERSION_stCSReqGetRecommendFriendsPara <= cutVer)
				{
					if (null == stCSReqGetRecommendFriendsPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetRecommendFriendsPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRECOMMENDFRIENDS:
				if (VERSION_stCSResGetRecommendFriendsPara <= cutVer)
				{
					if (null == stCSResGetRecommendFriendsPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetRecommendFriendsPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFITVEHICLE:
				if (null == stReqRefitVehiclePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqRefitVehiclePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFITVEHICLE:
				if (null == stResRefitVehiclePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResRefitVehiclePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEVEHICLE:
				if (null == stReqUpgradeVehiclePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqUpgradeVehiclePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEVEHICLE:
				if (null == stResUpgradeVehiclePara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResUpgradeVehiclePara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLEACTIVITYINFO:
				if (VERSION_stReqGetVehicleActivityInfoPara <= cutVer)
				{
					if (null == stReqGetVehicleActivityInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetVehicleActivityInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLEACTIVITYINFO:
				if (VERSION_stResGetVehicleActivityInfoPara <= cutVer)
				{
					if (null == stResGetVehicleActivityInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetVehicleActivityInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLEDEFSKILLINFO:
				if (VERSION_stCSReqGetVehicleDefSkillInfoPara <= cutVer)
				{
					if (null == stCSReqGetVehicleDefSkillInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetVehicleDefSkillInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLEDEFSKILLINFO:
				if (VERSION_stCSResGetVehicleDefSkillInfoPara <= cutVer)
				{
					if (null == stCSResGetVehicleDefSkillInfoPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetVehicleDefSkillInfoPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLECHANGEPOWERCFG:
				if (VERSION_stCSReqGetVehicleChangePowerCfgPara <= cutVer)
				{
					if (null == stCSReqGetVehicleChangePowerCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetVehicleChangePowerCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLECHANGEPOWERCFG:
				if (VERSION_stCSResGetVehicleChangePowerCfgPara <= cutVer)
				{
					if (null == stCSResGetVehicleChangePowerCfgPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetVehicleChangePowerCfgPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCHANGEPOWER:
				if (VERSION_stCSReqChangePowerPara <= cutVer)
				{
					if (null == stCSReqChangePowerPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqChangePowerPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCHANGEPOWER:
				if (VERSION_stCSResChangePowerPara <= cutVer)
				{
					if (null == stCSResChangePowerPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResChangePowerPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSPECIALCARREFIT:
				if (VERSION_stCSReqSpecialCarRefitPara <= cutVer)
				{
					if (null == stCSReqSpecialCarRefitPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqSpecialCarRefitPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSPECIALCARREFIT:
				if (VERSION_stCSResSpecialCarRefitPara <= cutVer)
				{
					if (null == stCSResSpecialCarRefitPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResSpecialCarRefitPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARREFIT:
				if (VERSION_stCSReqTCarRefitPara <= cutVer)
				{
					if (null == stCSReqTCarRefitPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqTCarRefitPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARREFIT:
				if (VERSION_stCSResTCarRefitPara <= cutVer)
				{
					if (null == stCSResTCarRefitPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResTCarRefitPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARSKILLUPGRADE:
				if (VERSION_stCSReqTCarSkillUpgradePara <= cutVer)
				{
					if (null == stCSReqTCarSkillUpgradePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqTCarSkillUpgradePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARSKILLUPGRADE:
				if (VERSION_stCSResTCarSkillUpgradePara <= cutVer)
				{
					if (null == stCSResTCarSkillUpgradePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResTCarSkillUpgradePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARACTIVE:
				if (VERSION_stCSReqTCarActivePara <= cutVer)
				{
					if (null == stCSReqTCarActivePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqTCarActivePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARACTIVE:
				if (VERSION_stCSResTCarActivePara <= cutVer)
				{
					if (null == stCSResTCarActivePara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResTCarActivePara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGEDRIFTCAR:
				if (VERSION_stCSReqExchangeDriftCarPara <= cutVer)
				{
					if (null == stCSReqExchangeDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqExchangeDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGEDRIFTCAR:
				if (VERSION_stCSResExchangeDriftCarPara <= cutVer)
				{
					if (null == stCSResExchangeDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResExchangeDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCARPARTS:
				if (VERSION_stCSReqUpgradeDriftCarPartsPara <= cutVer)
				{
					if (null == stCSReqUpgradeDriftCarPartsPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUpgradeDriftCarPartsPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCARPARTS:
				if (VERSION_stCSResUpgradeDriftCarPartsPara <= cutVer)
				{
					if (null == stCSResUpgradeDriftCarPartsPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUpgradeDriftCarPartsPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEDDRIFTCARPARTS:
				if (VERSION_stCSReqAdvancedDriftCarPartsPara <= cutVer)
				{
					if (null == stCSReqAdvancedDriftCarPartsPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqAdvancedDriftCarPartsPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEDDRIFTCARPARTS:
				if (VERSION_stCSResAdvancedDriftCarPartsPara <= cutVer)
				{
					if (null == stCSResAdvancedDriftCarPartsPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResAdvancedDriftCarPartsPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCAR:
				if (VERSION_stCSReqUpgradeDriftCarPara <= cutVer)
				{
					if (null == stCSReqUpgradeDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUpgradeDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCAR:
				if (VERSION_stCSResUpgradeDriftCarPara <= cutVer)
				{
					if (null == stCSResUpgradeDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUpgradeDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEDDRIFTCAR:
				if (VERSION_stCSReqAdvancedDriftCarPara <= cutVer)
				{
					if (null == stCSReqAdvancedDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqAdvancedDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEDDRIFTCAR:
				if (VERSION_stCSResAdvancedDriftCarPara <= cutVer)
				{
					if (null == stCSResAdvancedDriftCarPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResAdvancedDriftCarPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCOMBINEREFORMMATERIAL:
				if (VERSION_stCSReqCombineReformMaterialPara <= cutVer)
				{
					if (null == stCSReqCombineReformMaterialPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqCombineReformMaterialPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCOMBINEREFORMMATERIAL:
				if (VERSION_stCSResCombineReformMaterialPara <= cutVer)
				{
					if (null == stCSResCombineReformMaterialPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResCombineReformMaterialPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCARSKILL:
				if (VERSION_stCSReqUpgradeDriftCarSkillPara <= cutVer)
				{
					if (null == stCSReqUpgradeDriftCarSkillPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqUpgradeDriftCarSkillPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCARSKILL:
				if (VERSION_stCSResUpgradeDriftCarSkillPara <= cutVer)
				{
					if (null == stCSResUpgradeDriftCarSkillPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResUpgradeDriftCarSkillPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETPLAYERPOSITION:
				if (null == stReqSetPlayerPositionPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqSetPlayerPositionPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETPLAYERPOSITION:
				if (null == stResSetPlayerPositionPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResSetPlayerPositionPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELPLAYERPOSITION:
				if (null == stReqDelPlayerPositionPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqDelPlayerPositionPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELPLAYERPOSITION:
				if (null == stResDelPlayerPositionPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResDelPlayerPositionPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNEARPLAYERLIST:
				if (null == stReqGetNearPlayerListPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetNearPlayerListPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNEARPLAYERLIST:
				if (null == stResGetNearPlayerListPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetNearPlayerListPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTASKLIST:
				if (null == stReqGetTaskListPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetTaskListPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTASKLIST:
				if (null == stResGetTaskListPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetTaskListPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTASKAWARD:
				if (null == stReqGetTaskAwardPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetTaskAwardPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTASKAWARD:
				if (null == stResGetTaskAwardPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetTaskAwardPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETACCLOGINTASKINFO:
				if (null == stReqGetAccLoginTaskInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqGetAccLoginTaskInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETACCLOGINTASKINFO:
				if (null == stResGetAccLoginTaskInfoPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResGetAccLoginTaskInfoPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCONTINUEDLOGINAWARD:
				if (VERSION_stReqGetContinuedLoginAwardPara <= cutVer)
				{
					if (null == stReqGetContinuedLoginAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetContinuedLoginAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCONTINUEDLOGINAWARD:
				if (VERSION_stResGetContinuedLoginAwardPara <= cutVer)
				{
					if (null == stResGetContinuedLoginAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetContinuedLoginAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCONTINUEDLOGINAWARDIMPL:
				if (VERSION_stReqGetContinuedLoginAwardImplPara <= cutVer)
				{
					if (null == stReqGetContinuedLoginAwardImplPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetContinuedLoginAwardImplPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCONTINUEDLOGINAWARDIMPL:
				if (VERSION_stResGetContinuedLoginAwardImplPara <= cutVer)
				{
					if (null == stResGetContinuedLoginAwardImplPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetContinuedLoginAwardImplPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMONACCLOGINAWARDIMPL:
				if (VERSION_stReqGetMonAccLoginAwardImplPara <= cutVer)
				{
					if (null == stReqGetMonAccLoginAwardImplPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetMonAccLoginAwardImplPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMONACCLOGINAWARDIMPL:
				if (VERSION_stResGetMonAccLoginAwardImplPara <= cutVer)
				{
					if (null == stResGetMonAccLoginAwardImplPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetMonAccLoginAwardImplPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTRIGGLERTASKPROCESS:
				if (VERSION_stCSReqTrigglerTaskProcessPara <= cutVer)
				{
					if (null == stCSReqTrigglerTaskProcessPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqTrigglerTaskProcessPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTRIGGLERTASKPROCESS:
				if (VERSION_stCSResTrigglerTaskProcessPara <= cutVer)
				{
					if (null == stCSResTrigglerTaskProcessPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResTrigglerTaskProcessPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMYGUILDINFO:
				if (VERSION_stReqGetMyGuildInfo <= cutVer)
				{
					if (null == stReqGetMyGuildInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetMyGuildInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMYGUILDINFO:
				if (VERSION_stResGetMyGuildInfo <= cutVer)
				{
					if (null == stResGetMyGuildInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetMyGuildInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQENABLEMSGPUSH:
				if (VERSION_stReqEnableMsgPush <= cutVer)
				{
					if (null == stReqEnableMsgPush)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqEnableMsgPush.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESENABLEMSGPUSH:
				if (VERSION_stResEnableMsgPush <= cutVer)
				{
					if (null == stResEnableMsgPush)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResEnableMsgPush.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDISABLEMSGPUSH:
				if (VERSION_stReqDisableMsgPush <= cutVer)
				{
					if (null == stReqDisableMsgPush)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqDisableMsgPush.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDISABLEMSGPUSH:
				if (VERSION_stResDisableMsgPush <= cutVer)
				{
					if (null == stResDisableMsgPush)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResDisableMsgPush.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYGUILDMSG:
				if (VERSION_stNtyGuildMsg <= cutVer)
				{
					if (null == stNtyGuildMsg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtyGuildMsg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCHATMSG:
				if (VERSION_stReqGetChatMsg <= cutVer)
				{
					if (null == stReqGetChatMsg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetChatMsg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCHATMSG:
				if (VERSION_stResGetChatMsg <= cutVer)
				{
					if (null == stResGetChatMsg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetChatMsg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGUILDLIST:
				if (VERSION_stReqGetGuildList <= cutVer)
				{
					if (null == stReqGetGuildList)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetGuildList.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGUILDLIST:
				if (VERSION_stResGetGuildList <= cutVer)
				{
					if (null == stResGetGuildList)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetGuildList.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCREATEGUILD:
				if (VERSION_stReqCreateGuild <= cutVer)
				{
					if (null == stReqCreateGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqCreateGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCREATEGUILD:
				if (VERSION_stResCreateGuild <= cutVer)
				{
					if (null == stResCreateGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResCreateGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQFINDGUILD:
				if (VERSION_stReqFindGuild <= cutVer)
				{
					if (null == stReqFindGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqFindGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESFINDGUILD:
				if (VERSION_stResFindGuild <= cutVer)
				{
					if (null == stResFindGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResFindGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINGUILD:
				if (VERSION_stReqJoinGuild <= cutVer)
				{
					if (null == stReqJoinGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqJoinGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINGUILD:
				if (VERSION_stResJoinGuild <= cutVer)
				{
					if (null == stResJoinGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResJoinGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQAGREEJOINGUILD:
				if (VERSION_stReqAgreeJoinGuild <= cutVer)
				{
					if (null == stReqAgreeJoinGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqAgreeJoinGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESAGREEJOINGUILD:
				if (VERSION_stResAgreeJoinGuild <= cutVer)
				{
					if (null == stResAgreeJoinGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResAgreeJoinGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMEMBERAPPOINT:
				if (VERSION_stReqMemberAppoint <= cutVer)
				{
					if (null == stReqMemberAppoint)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqMemberAppoint.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMEMBERAPPOINT:
				if (VERSION_stResMemberAppoint <= cutVer)
				{
					if (null == stResMemberAppoint)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResMemberAppoint.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUITGUILD:
				if (VERSION_stReqQuitGuild <= cutVer)
				{
					if (null == stReqQuitGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqQuitGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUITGUILD:
				if (VERSION_stResQuitGuild <= cutVer)
				{
					if (null == stResQuitGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResQuitGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETGUILDINFO:
				if (VERSION_stReqSetGuildInfo <= cutVer)
				{
					if (null == stReqSetGuildInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqSetGuildInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETGUILDINFO:
				if (VERSION_stResSetGuildInfo <= cutVer)
				{
					if (null == stResSetGuildInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResSetGuildInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDCHATMSG:
				if (VERSION_stReqSendChatMsg <= cutVer)
				{
					if (null == stReqSendChatMsg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqSendChatMsg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDCHATMSG:
				if (VERSION_stResSendChatMsg <= cutVer)
				{
					if (null == stResSendChatMsg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResSendChatMsg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETBATCHNAMEPORTRAIT:
				if (VERSION_stReqGetBatchNamePortrait <= cutVer)
				{
					if (null == stReqGetBatchNamePortrait)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetBatchNamePortrait.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETBATCHNAMEPORTRAIT:
				if (VERSION_stResGetBatchNamePortrait <= cutVer)
				{
					if (null == stResGetBatchNamePortrait)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetBatchNamePortrait.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEJOINGUILD:
				if (VERSION_stCSReqInviteJoinGuild <= cutVer)
				{
					if (null == stCSReqInviteJoinGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqInviteJoinGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEJOINGUILD:
				if (VERSION_stCSResInviteJoinGuild <= cutVer)
				{
					if (null == stCSResInviteJoinGuild)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResInviteJoinGuild.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGUILDAWARD:
				if (VERSION_stCSReqGetGuildAward <= cutVer)
				{
					if (null == stCSReqGetGuildAward)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetGuildAward.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGUILDAWARD:
				if (VERSION_stCSResGetGuildAward <= cutVer)
				{
					if (null == stCSResGetGuildAward)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetGuildAward.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYDRIFTCHALLNUM:
				if (VERSION_stCSReqBuyDriftChallNum <= cutVer)
				{
					if (null == stCSReqBuyDriftChallNum)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqBuyDriftChallNum.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYDRIFTCHALLNUM:
				if (VERSION_stCSResBuyDriftChallNum <= cutVer)
				{
					if (null == stCSResBuyDriftChallNum)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResBuyDriftChallNum.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTUTORIALDONE:
				if (VERSION_stCSReqTutorialDone <= cutVer)
				{
					if (null == stCSReqTutorialDone)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqTutorialDone.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTUTORIALDONE:
				if (VERSION_stCSResTutorialDone <= cutVer)
				{
					if (null == stCSResTutorialDone)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResTutorialDone.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTSTARTROUND:
				if (VERSION_stCSReqDriftStartRound <= cutVer)
				{
					if (null == stCSReqDriftStartRound)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqDriftStartRound.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTSTARTROUND:
				if (VERSION_stCSResDriftStartRound <= cutVer)
				{
					if (null == stCSResDriftStartRound)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResDriftStartRound.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTENDROUND:
				if (VERSION_stCSReqDriftEndRound <= cutVer)
				{
					if (null == stCSReqDriftEndRound)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqDriftEndRound.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTENDROUND:
				if (VERSION_stCSResDriftEndRound <= cutVer)
				{
					if (null == stCSResDriftEndRound)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResDriftEndRound.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTSWEEP:
				if (VERSION_stCSReqDriftSweep <= cutVer)
				{
					if (null == stCSReqDriftSweep)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqDriftSweep.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTSWEEP:
				if (VERSION_stCSResDriftSweep <= cutVer)
				{
					if (null == stCSResDriftSweep)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResDriftSweep.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYPHYSICALPOINT:
				if (VERSION_stCSReqBuyPhysicalPointPara <= cutVer)
				{
					if (null == stCSReqBuyPhysicalPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqBuyPhysicalPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYPHYSICALPOINT:
				if (VERSION_stCSResBuyPhysicalPointPara <= cutVer)
				{
					if (null == stCSResBuyPhysicalPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResBuyPhysicalPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYDRIFTLEVELUP:
				if (VERSION_stCSNtyDriftLevelUpPara <= cutVer)
				{
					if (null == stCSNtyDriftLevelUpPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSNtyDriftLevelUpPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGETECHNOLOGYPOINT:
				if (VERSION_stCSReqRechargeTechnologyPointPara <= cutVer)
				{
					if (null == stCSReqRechargeTechnologyPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqRechargeTechnologyPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGETECHNOLOGYPOINT:
				if (VERSION_stCSResRechargeTechnologyPointPara <= cutVer)
				{
					if (null == stCSResRechargeTechnologyPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResRechargeTechnologyPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYTECHNOLOGYPOINT:
				if (VERSION_stCSReqBuyTechnologyPointPara <= cutVer)
				{
					if (null == stCSReqBuyTechnologyPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqBuyTechnologyPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYTECHNOLOGYPOINT:
				if (VERSION_stCSResBuyTechnologyPointPara <= cutVer)
				{
					if (null == stCSResBuyTechnologyPointPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResBuyTechnologyPointPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYDRIFTSWEEPTICKET:
				if (VERSION_stCSReqBuyDriftSweepTicket <= cutVer)
				{
					if (null == stCSReqBuyDriftSweepTicket)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqBuyDriftSweepTicket.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYDRIFTSWEEPTICKET:
				if (VERSION_stCSResBuyDriftSweepTicket <= cutVer)
				{
					if (null == stCSResBuyDriftSweepTicket)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResBuyDriftSweepTicket.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGESILVERCOIN:
				if (VERSION_stCSReqExchangeSilverCoinPara <= cutVer)
				{
					if (null == stCSReqExchangeSilverCoinPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqExchangeSilverCoinPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGESILVERCOIN:
				if (VERSION_stCSResExchangeSilverCoinPara <= cutVer)
				{
					if (null == stCSResExchangeSilverCoinPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResExchangeSilverCoinPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGIFTCAR:
				if (VERSION_stCSReqGetGiftCar <= cutVer)
				{
					if (null == stCSReqGetGiftCar)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetGiftCar.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGIFTCAR:
				if (VERSION_stCSResGetGiftCar <= cutVer)
				{
					if (null == stCSResGetGiftCar)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetGiftCar.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDCHATINFO:
				if (VERSION_stCSReqSendChatInfo <= cutVer)
				{
					if (null == stCSReqSendChatInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqSendChatInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDCHATINFO:
				if (VERSION_stCSResSendChatInfo <= cutVer)
				{
					if (null == stCSResSendChatInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResSendChatInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYCHATINFO:
				if (VERSION_stCSNtyChatInfo <= cutVer)
				{
					if (null == stCSNtyChatInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSNtyChatInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTINFO:
				if (VERSION_stCSReqReportInfo <= cutVer)
				{
					if (null == stCSReqReportInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqReportInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTINFO:
				if (VERSION_stCSResReportInfo <= cutVer)
				{
					if (null == stCSResReportInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResReportInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMATCHWORLDRANKING:
				if (null == stReqMatchWorldRankingPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqMatchWorldRankingPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESMATCHWORLDRANKING:
				if (null == stResMatchWorldRankingPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResMatchWorldRankingPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQMATCHFRIENDLASTWORLDRANK:
				if (null == stReqMatchFriendLastWorldRankPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stReqMatchFriendLastWorldRankPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESMATCHFRIENDLASTWORLDRANK:
				if (null == stResMatchFriendLastWorldRankPara)
				{
					return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
				}
				iRet = stResMatchFriendLastWorldRankPara.pack(ref destBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEFRIENDSAWARD:
				if (VERSION_stReqInviteFriendsAwardPara <= cutVer)
				{
					if (null == stReqInviteFriendsAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqInviteFriendsAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEFRIENDSAWARD:
				if (VERSION_stResInviteFriendsAwardPara <= cutVer)
				{
					if (null == stResInviteFriendsAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResInviteFriendsAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEFRIENDSAWARDDESC:
				if (VERSION_stReqInviteFriendsAwardDescPara <= cutVer)
				{
					if (null == stReqInviteFriendsAwardDescPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqInviteFriendsAwardDescPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEFRIENDSAWARDDESC:
				if (VERSION_stResInviteFriendsAwardDescPara <= cutVer)
				{
					if (null == stResInviteFriendsAwardDescPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResInviteFriendsAwardDescPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTRAINTASKLIST:
				if (VERSION_stReqGetTrainTaskListPara <= cutVer)
				{
					if (null == stReqGetTrainTaskListPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetTrainTaskListPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTRAINTASKLIST:
				if (VERSION_stResGetTrainTaskListPara <= cutVer)
				{
					if (null == stResGetTrainTaskListPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetTrainTaskListPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTRAINTASKAWARD:
				if (VERSION_stReqGetTrainTaskAwardPara <= cutVer)
				{
					if (null == stReqGetTrainTaskAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetTrainTaskAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTRAINTASKAWARD:
				if (VERSION_stResGetTrainTaskAwardPara <= cutVer)
				{
					if (null == stResGetTrainTaskAwardPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetTrainTaskAwardPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRAINTASKUPDATED:
				if (VERSION_stNtyTrainTaskUpdatedPara <= cutVer)
				{
					if (null == stNtyTrainTaskUpdatedPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stNtyTrainTaskUpdatedPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCDKEYCFG:
				if (VERSION_stCSReqGetCDKeyCfg <= cutVer)
				{
					if (null == stCSReqGetCDKeyCfg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSReqGetCDKeyCfg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCDKEYCFG:
				if (VERSION_stCSResGetCDKeyCfg <= cutVer)
				{
					if (null == stCSResGetCDKeyCfg)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSResGetCDKeyCfg.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDCHANNELID:
				if (VERSION_stReqGetFriendChannelID <= cutVer)
				{
					if (null == stReqGetFriendChannelID)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetFriendChannelID.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDCHANNELID:
				if (VERSION_stResGetFriendChannelID <= cutVer)
				{
					if (null == stResGetFriendChannelID)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetFriendChannelID.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETOUTGAMEFRIENDLISTBYPAGE:
				if (VERSION_stReqGetOutgameFriendListByPage <= cutVer)
				{
					if (null == stReqGetOutgameFriendListByPage)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetOutgameFriendListByPage.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETOUTGAMEFRIENDLISTBYPAGE:
				if (VERSION_stResGetOutgameFriendListByPage <= cutVer)
				{
					if (null == stResGetOutgameFriendListByPage)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetOutgameFriendListByPage.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stReqGetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stReqGetOutgameFriendLastUpdateTime)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqGetOutgameFriendLastUpdateTime.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stResGetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stResGetOutgameFriendLastUpdateTime)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResGetOutgameFriendLastUpdateTime.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stReqSetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stReqSetOutgameFriendLastUpdateTime)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqSetOutgameFriendLastUpdateTime.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stResSetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stResSetOutgameFriendLastUpdateTime)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResSetOutgameFriendLastUpdateTime.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_MULMSGHOLDER:
				if (VERSION_stCSMulMsgHolderPara <= cutVer)
				{
					if (null == stCSMulMsgHolderPara)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stCSMulMsgHolderPara.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTXGPUSHINFO:
				if (VERSION_stReqReportXgPushInfo <= cutVer)
				{
					if (null == stReqReportXgPushInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stReqReportXgPushInfo.pack(ref destBuf, cutVer);
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTXGPUSHINFO:
				if (VERSION_stResReportXgPushInfo <= cutVer)
				{
					if (null == stResReportXgPushInfo)
					{
						return TdrError.ErrorType.TDR_ERR_ARG_IS_NULL;
					}
					iRet = stResReportXgPushInfo.pack(ref destBuf, cutVer);
				}
				break;
			default:
				break;
			}
			return iRet;
		}

		/// <summary>
		/// Unpacks the member the selector names, creating it when missing. A member newer than
		/// cutVer is not on the wire and is reset to its constructed state.
		/// </summary>
		public TdrError.ErrorType unpack(long selector, ref TdrReadBuf srcBuf, uint cutVer)
		{
			TdrError.ErrorType iRet = TdrError.ErrorType.TDR_NO_ERROR;
			if (0 == cutVer || CURRVERSION < cutVer)
			{
				cutVer = CURRVERSION;
			}
			if (BASEVERSION > cutVer)
			{
				return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
			}
			switch (selector)
			{
			case (long)CSMSGIDS.CSMSGID_DUMMYRES:
				if (null == stDummyResPara)
				{
					stDummyResPara = new CSDummyResPara();
				}
				iRet = stDummyResPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQHELLO:
				if (null == stReqHelloPara)
				{
					stReqHelloPara = new CSReqHelloPara();
				}
				iRet = stReqHelloPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESHELLO:
				if (null == stResHelloPara)
				{
					stResHelloPara = new CSResHelloPara();
				}
				iRet = stResHelloPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQLOGIN:
				if (null == stReqLoginPara)
				{
					stReqLoginPara = new CSReqLoginPara();
				}
				iRet = stReqLoginPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESLOGIN:
				if (null == stResLoginPara)
				{
					stResLoginPara = new CSResLoginPara();
				}
				iRet = stResLoginPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSVRKICKOFF:
				if (null == stNtySvrKickOffPara)
				{
					stNtySvrKickOffPara = new CSNtySvrKickOffPara();
				}
				iRet = stNtySvrKickOffPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDEBUGMSG:
				if (null == stReqDebugMsgPara)
				{
					stReqDebugMsgPara = new CSReqDebugMsgPara();
				}
				iRet = stReqDebugMsgPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDEBUGMSG:
				if (null == stResDebugMsgPara)
				{
					stResDebugMsgPara = new CSResDebugMsgPara();
				}
				iRet = stResDebugMsgPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQLOGOUT:
				if (null == stReqLogoutPara)
				{
					stReqLogoutPara = new CSReqLogoutPara();
				}
				iRet = stReqLogoutPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESLOGOUT:
				if (null == stResLogoutPara)
				{
					stResLogoutPara = new CSResLogoutPara();
				}
				iRet = stResLogoutPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFILLTIRE:
				if (null == stReqRefillTirePara)
				{
					stReqRefillTirePara = new CSReqRefillTirePara();
				}
				iRet = stReqRefillTirePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFILLTIRE:
				if (null == stResRefillTirePara)
				{
					stResRefillTirePara = new CSResRefillTirePara();
				}
				iRet = stResRefillTirePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMAIL:
				if (null == stReqGetMailPara)
				{
					stReqGetMailPara = new CSReqGetMailPara();
				}
				iRet = stReqGetMailPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMAIL:
				if (null == stResGetMailPara)
				{
					stResGetMailPara = new CSResGetMailPara();
				}
				iRet = stResGetMailPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEMAIL:
				if (null == stReqDeleteMailPara)
				{
					stReqDeleteMailPara = new CSReqDeleteMailPara();
				}
				iRet = stReqDeleteMailPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEMAIL:
				if (null == stResDeleteMailPara)
				{
					stResDeleteMailPara = new CSResDeleteMailPara();
				}
				iRet = stResDeleteMailPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYREFRESHTOKEN:
				if (null == stNtyRefreshTokenPara)
				{
					stNtyRefreshTokenPara = new CSNtyRefreshTokenPara();
				}
				iRet = stNtyRefreshTokenPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWITCHLANGUAGE:
				if (null == stReqSwitchLanguagePara)
				{
					stReqSwitchLanguagePara = new CSReqSwitchLanguagePara();
				}
				iRet = stReqSwitchLanguagePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWITCHLANGUAGE:
				if (null == stResSwitchLanguagePara)
				{
					stResSwitchLanguagePara = new CSResSwitchLanguagePara();
				}
				iRet = stResSwitchLanguagePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFLOATINGLAYERAD:
				if (null == stReqGetFloatingLayerADPara)
				{
					stReqGetFloatingLayerADPara = new CSReqGetFloatingLayerADPara();
				}
				iRet = stReqGetFloatingLayerADPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFLOATINGLAYERAD:
				if (null == stResGetFloatingLayerADPara)
				{
					stResGetFloatingLayerADPara = new CSResGetFloatingLayerADPara();
				}
				iRet = stResGetFloatingLayerADPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSYSTEMBROADCAST:
				if (null == stNtySystemBroadcastPara)
				{
					stNtySystemBroadcastPara = new CSNtySystemBroadcastPara();
				}
				iRet = stNtySystemBroadcastPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERUPDATETROPHY:
				if (null == stNtyTriggerUpdateTrophyPara)
				{
					stNtyTriggerUpdateTrophyPara = new CSNtyTriggerUpdateTrophyPara();
				}
				iRet = stNtyTriggerUpdateTrophyPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDMSGTOSTRANGER:
				if (null == stReqSendMsgToStrangerPara)
				{
					stReqSendMsgToStrangerPara = new CSReqSendMsgToStrangerPara();
				}
				iRet = stReqSendMsgToStrangerPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDMSGTOSTRANGER:
				if (null == stResSendMsgToStrangerPara)
				{
					stResSendMsgToStrangerPara = new CSResSendMsgToStrangerPara();
				}
				iRet = stResSendMsgToStrangerPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYACHIEVEMENTUPDATED:
				if (null == stNtyAchievementUpdatedPara)
				{
					stNtyAchievementUpdatedPara = new CSNtyAchievementUpdatedPara();
				}
				iRet = stNtyAchievementUpdatedPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDOPENPLATTIPS:
				if (null == stReqSendOpenPlatTipsPara)
				{
					stReqSendOpenPlatTipsPara = new CSReqSendOpenPlatTipsPara();
				}
				iRet = stReqSendOpenPlatTipsPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDOPENPLATTIPS:
				if (null == stResSendOpenPlatTipsPara)
				{
					stResSendOpenPlatTipsPara = new CSResSendOpenPlatTipsPara();
				}
				iRet = stResSendOpenPlatTipsPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYLEVELUP:
				if (null == stNtyLevelUpPara)
				{
					stNtyLevelUpPara = new CSNtyLevelUpPara();
				}
				iRet = stNtyLevelUpPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTASKUPDATED:
				if (null == stNtyTaskUpdatedPara)
				{
					stNtyTaskUpdatedPara = new CSNtyTaskUpdatedPara();
				}
				iRet = stNtyTaskUpdatedPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEMAILBATCH:
				if (null == stReqDeleteMailBatchPara)
				{
					stReqDeleteMailBatchPara = new CSReqDeleteMailBatchPara();
				}
				iRet = stReqDeleteMailBatchPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEMAILBATCH:
				if (null == stResDeleteMailBatchPara)
				{
					stResDeleteMailBatchPara = new CSResDeleteMailBatchPara();
				}
				iRet = stResDeleteMailBatchPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMAILUPDATED:
				if (null == stNtyMailUpdatedPara)
				{
					stNtyMailUpdatedPara = new CSNtyMailUpdatedPara();
				}
				iRet = stNtyMailUpdatedPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETROOKIEAWARD:
				if (null == stReqGetRookieAwardPara)
				{
					stReqGetRookieAwardPara = new CSReqGetRookieAwardPara();
				}
				iRet = stReqGetRookieAwardPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETROOKIEAWARD:
				if (null == stResGetRookieAwardPara)
				{
					stResGetRookieAwardPara = new CSResGetRookieAwardPara();
				}
				iRet = stResGetRookieAwardPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADERACERSKILL:
				if (null == stReqUpgradeRacerSkillPara)
				{
					stReqUpgradeRacerSkillPara = new CSReqUpgradeRacerSkillPara();
				}
				iRet = stReqUpgradeRacerSkillPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADERACERSKILL:
				if (null == stResUpgradeRacerSkillPara)
				{
					stResUpgradeRacerSkillPara = new CSResUpgradeRacerSkillPara();
				}
				iRet = stResUpgradeRacerSkillPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETLOTTERYINFO:
				if (null == stReqGetLotteryInfoPara)
				{
					stReqGetLotteryInfoPara = new CSReqGetLotteryInfoPara();
				}
				iRet = stReqGetLotteryInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETLOTTERYINFO:
				if (null == stResGetLotteryInfoPara)
				{
					stResGetLotteryInfoPara = new CSResGetLotteryInfoPara();
				}
				iRet = stResGetLotteryInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRAWLOTTERY:
				if (null == stReqDrawLotteryPara)
				{
					stReqDrawLotteryPara = new CSReqDrawLotteryPara();
				}
				iRet = stReqDrawLotteryPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRAWLOTTERY:
				if (null == stResDrawLotteryPara)
				{
					stResDrawLotteryPara = new CSResDrawLotteryPara();
				}
				iRet = stResDrawLotteryPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRANDOMITEM:
				if (null == stReqGetRandomItemPara)
				{
					stReqGetRandomItemPara = new CSReqGetRandomItemPara();
				}
				iRet = stReqGetRandomItemPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRANDOMITEM:
				if (null == stResGetRandomItemPara)
				{
					stResGetRandomItemPara = new CSResGetRandomItemPara();
				}
				iRet = stResGetRandomItemPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMSGSEGMENT:
				if (null == stNtyMsgSegmentPara)
				{
					stNtyMsgSegmentPara = new CSNtyMsgSegmentPara();
				}
				iRet = stNtyMsgSegmentPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMSGUNPACKFAILED:
				if (null == stNtyMsgUnpackFailedPara)
				{
					stNtyMsgUnpackFailedPara = new CSNtyMsgUnpackFailedPara();
				}
				iRet = stNtyMsgUnpackFailedPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTANTIDATA:
				if (VERSION_stReqReportAntiDataPara <= cutVer)
				{
					if (null == stReqReportAntiDataPara)
					{
						stReqReportAntiDataPara = new CSReqReportAntiDataPara();
					}
					iRet = stReqReportAntiDataPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqReportAntiDataPara = new CSReqReportAntiDataPara();
					iRet = stReqReportAntiDataPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTANTIDATA:
				if (VERSION_stResReportAntiDataPara <= cutVer)
				{
					if (null == stResReportAntiDataPara)
					{
						stResReportAntiDataPara = new CSResReportAntiDataPara();
					}
					iRet = stResReportAntiDataPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResReportAntiDataPara = new CSResReportAntiDataPara();
					iRet = stResReportAntiDataPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYITEMOVERDUE:
				if (VERSION_stNtyItemOverduePara <= cutVer)
				{
					if (null == stNtyItemOverduePara)
					{
						stNtyItemOverduePara = new CSNtyItemOverduePara();
					}
					iRet = stNtyItemOverduePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtyItemOverduePara = new CSNtyItemOverduePara();
					iRet = stNtyItemOverduePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGAMEMODEINFO:
				if (VERSION_stReqGetGameModeInfoPara <= cutVer)
				{
					if (null == stReqGetGameModeInfoPara)
					{
						stReqGetGameModeInfoPara = new CSReqGetGameModeInfoPara();
					}
					iRet = stReqGetGameModeInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetGameModeInfoPara = new CSReqGetGameModeInfoPara();
					iRet = stReqGetGameModeInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGAMEMODEINFO:
				if (VERSION_stResGetGameModeInfoPara <= cutVer)
				{
					if (null == stResGetGameModeInfoPara)
					{
						stResGetGameModeInfoPara = new CSResGetGameModeInfoPara();
					}
					iRet = stResGetGameModeInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetGameModeInfoPara = new CSResGetGameModeInfoPara();
					iRet = stResGetGameModeInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDZIPPEDMSG:
				if (VERSION_stReqSendZippedMsgPara <= cutVer)
				{
					if (null == stReqSendZippedMsgPara)
					{
						stReqSendZippedMsgPara = new CSReqSendZippedMsgPara();
					}
					iRet = stReqSendZippedMsgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqSendZippedMsgPara = new CSReqSendZippedMsgPara();
					iRet = stReqSendZippedMsgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYRECVZIPPEDMSG:
				if (VERSION_stNtyRecvZippedMsgPara <= cutVer)
				{
					if (null == stNtyRecvZippedMsgPara)
					{
						stNtyRecvZippedMsgPara = new CSNtyRecvZippedMsgPara();
					}
					iRet = stNtyRecvZippedMsgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtyRecvZippedMsgPara = new CSNtyRecvZippedMsgPara();
					iRet = stNtyRecvZippedMsgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGEENERGY:
				if (VERSION_stReqRechargeEnergyPara <= cutVer)
				{
					if (null == stReqRechargeEnergyPara)
					{
						stReqRechargeEnergyPara = new CSReqRechargeEnergyPara();
					}
					iRet = stReqRechargeEnergyPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqRechargeEnergyPara = new CSReqRechargeEnergyPara();
					iRet = stReqRechargeEnergyPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGEENERGY:
				if (VERSION_stResRechargeEnergyPara <= cutVer)
				{
					if (null == stResRechargeEnergyPara)
					{
						stResRechargeEnergyPara = new CSResRechargeEnergyPara();
					}
					iRet = stResRechargeEnergyPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResRechargeEnergyPara = new CSResRechargeEnergyPara();
					iRet = stResRechargeEnergyPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETWAREHOUSEINFO:
				if (VERSION_stReqGetWareHouseInfoPara <= cutVer)
				{
					if (null == stReqGetWareHouseInfoPara)
					{
						stReqGetWareHouseInfoPara = new CSReqGetWareHouseInfoPara();
					}
					iRet = stReqGetWareHouseInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetWareHouseInfoPara = new CSReqGetWareHouseInfoPara();
					iRet = stReqGetWareHouseInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETWAREHOUSEINFO:
				if (VERSION_stResGetWareHouseInfoPara <= cutVer)
				{
					if (null == stResGetWareHouseInfoPara)
					{
						stResGetWareHouseInfoPara = new CSResGetWareHouseInfoPara();
					}
					iRet = stResGetWareHouseInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetWareHouseInfoPara = new CSResGetWareHouseInfoPara();
					iRet = stResGetWareHouseInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETJEWELATTRIPRICECFG:
				if (VERSION_stReqGetJewelAttriPriceCfgPara <= cutVer)
				{
					if (null == stReqGetJewelAttriPriceCfgPara)
					{
						stReqGetJewelAttriPriceCfgPara = new CSReqGetJewelAttriPriceCfgPara();
					}
					iRet = stReqGetJewelAttriPriceCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetJewelAttriPriceCfgPara = new CSReqGetJewelAttriPriceCfgPara();
					iRet = stReqGetJewelAttriPriceCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETJEWELATTRIPRICECFG:
				if (VERSION_stResGetJewelAttriPriceCfgPara <= cutVer)
				{
					if (null == stResGetJewelAttriPriceCfgPara)
					{
						stResGetJewelAttriPriceCfgPara = new CSResGetJewelAttriPriceCfgPara();
					}
					iRet = stResGetJewelAttriPriceCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetJewelAttriPriceCfgPara = new CSResGetJewelAttriPriceCfgPara();
					iRet = stResGetJewelAttriPriceCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRELAYMODECFG:
				if (VERSION_stReqGetRelayModeCfgPara <= cutVer)
				{
					if (null == stReqGetRelayModeCfgPara)
					{
						stReqGetRelayModeCfgPara = new CSReqGetRelayModeCfgPara();
					}
					iRet = stReqGetRelayModeCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetRelayModeCfgPara = new CSReqGetRelayModeCfgPara();
					iRet = stReqGetRelayModeCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRELAYMODECFG:
				if (VERSION_stResGetRelayModeCfgPara <= cutVer)
				{
					if (null == stResGetRelayModeCfgPara)
					{
						stResGetRelayModeCfgPara = new CSResGetRelayModeCfgPara();
					}
					iRet = stResGetRelayModeCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetRelayModeCfgPara = new CSResGetRelayModeCfgPara();
					iRet = stResGetRelayModeCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNOBLECFG:
				if (VERSION_stCSReqGetNobleCfgPara <= cutVer)
				{
					if (null == stCSReqGetNobleCfgPara)
					{
						stCSReqGetNobleCfgPara = new CSReqGetNobleCfgPara();
					}
					iRet = stCSReqGetNobleCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetNobleCfgPara = new CSReqGetNobleCfgPara();
					iRet = stCSReqGetNobleCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNOBLECFG:
				if (VERSION_stCSResGetNobleCfgPara <= cutVer)
				{
					if (null == stCSResGetNobleCfgPara)
					{
						stCSResGetNobleCfgPara = new CSResGetNobleCfgPara();
					}
					iRet = stCSResGetNobleCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetNobleCfgPara = new CSResGetNobleCfgPara();
					iRet = stCSResGetNobleCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQNOBLEREFRESHSTATIONCD:
				if (VERSION_stCSReqNobleRefreshStationCDPara <= cutVer)
				{
					if (null == stCSReqNobleRefreshStationCDPara)
					{
						stCSReqNobleRefreshStationCDPara = new CSReqNobleRefreshStationCDPara();
					}
					iRet = stCSReqNobleRefreshStationCDPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqNobleRefreshStationCDPara = new CSReqNobleRefreshStationCDPara();
					iRet = stCSReqNobleRefreshStationCDPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESNOBLEREFRESHSTATIONCD:
				if (VERSION_stCSResNobleRefreshStationCDPara <= cutVer)
				{
					if (null == stCSResNobleRefreshStationCDPara)
					{
						stCSResNobleRefreshStationCDPara = new CSResNobleRefreshStationCDPara();
					}
					iRet = stCSResNobleRefreshStationCDPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResNobleRefreshStationCDPara = new CSResNobleRefreshStationCDPara();
					iRet = stCSResNobleRefreshStationCDPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGLOBALCFG:
				if (VERSION_stCSReqGetGlobalCfgPara <= cutVer)
				{
					if (null == stCSReqGetGlobalCfgPara)
					{
						stCSReqGetGlobalCfgPara = new CSReqGetGlobalCfgPara();
					}
					iRet = stCSReqGetGlobalCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetGlobalCfgPara = new CSReqGetGlobalCfgPara();
					iRet = stCSReqGetGlobalCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGLOBALCFG:
				if (VERSION_stCSResGetGlobalCfgPara <= cutVer)
				{
					if (null == stCSResGetGlobalCfgPara)
					{
						stCSResGetGlobalCfgPara = new CSResGetGlobalCfgPara();
					}
					iRet = stCSResGetGlobalCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetGlobalCfgPara = new CSResGetGlobalCfgPara();
					iRet = stCSResGetGlobalCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSWEEPTICKETCFG:
				if (VERSION_stCSReqGetSweepTicketCfgPara <= cutVer)
				{
					if (null == stCSReqGetSweepTicketCfgPara)
					{
						stCSReqGetSweepTicketCfgPara = new CSReqGetSweepTicketCfgPara();
					}
					iRet = stCSReqGetSweepTicketCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetSweepTicketCfgPara = new CSReqGetSweepTicketCfgPara();
					iRet = stCSReqGetSweepTicketCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSWEEPTICKETCFG:
				if (VERSION_stCSResGetSweepTicketCfgPara <= cutVer)
				{
					if (null == stCSResGetSweepTicketCfgPara)
					{
						stCSResGetSweepTicketCfgPara = new CSResGetSweepTicketCfgPara();
					}
					iRet = stCSResGetSweepTicketCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetSweepTicketCfgPara = new CSResGetSweepTicketCfgPara();
					iRet = stCSResGetSweepTicketCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYSWEEPTICKETUPDATED:
				if (VERSION_stNtySweepTicketUpdatedPara <= cutVer)
				{
					if (null == stNtySweepTicketUpdatedPara)
					{
						stNtySweepTicketUpdatedPara = new CSNtySweepTicketUpdatedPara();
					}
					iRet = stNtySweepTicketUpdatedPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtySweepTicketUpdatedPara = new CSNtySweepTicketUpdatedPara();
					iRet = stNtySweepTicketUpdatedPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEINFO:
				if (VERSION_stReqGetAnniversaryGameInfoPara <= cutVer)
				{
					if (null == stReqGetAnniversaryGameInfoPara)
					{
						stReqGetAnniversaryGameInfoPara = new CSReqGetAnniversaryGameInfoPara();
					}
					iRet = stReqGetAnniversaryGameInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetAnniversaryGameInfoPara = new CSReqGetAnniversaryGameInfoPara();
					iRet = stReqGetAnniversaryGameInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETANNIVERSARYGAMEINFO:
				if (VERSION_stResGetAnniversaryGameInfoPara <= cutVer)
				{
					if (null == stResGetAnniversaryGameInfoPara)
					{
						stResGetAnniversaryGameInfoPara = new CSResGetAnniversaryGameInfoPara();
					}
					iRet = stResGetAnniversaryGameInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetAnniversaryGameInfoPara = new CSResGetAnniversaryGameInfoPara();
					iRet = stResGetAnniversaryGameInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETANNIVERSARYGAMEAWARD:
				if (VERSION_stReqGetAnniversaryGameAwardPara <= cutVer)
				{
					if (null == stReqGetAnniversaryGameAwardPara)
					{
						stReqGetAnniversaryGameAwardPara = new CSReqGetAnniversaryGameAwardPara();
					}
					iRet = stReqGetAnniversaryGameAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetAnniversaryGameAwardPara = new CSReqGetAnniversaryGameAwardPara();
					iRet = stReqGetAnniversaryGameAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETANNIVERSARYGAMEAWARD:
				if (VERSION_stResGetAnniversaryGameAwardPara <= cutVer)
				{
					if (null == stResGetAnniversaryGameAwardPara)
					{
						stResGetAnniversaryGameAwardPara = new CSResGetAnniversaryGameAwardPara();
					}
					iRet = stResGetAnniversaryGameAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetAnniversaryGameAwardPara = new CSResGetAnniversaryGameAwardPara();
					iRet = stResGetAnniversaryGameAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUERYHAVEACCOUNT:
				if (VERSION_stCSReqQueryHaveAccountPara <= cutVer)
				{
					if (null == stCSReqQueryHaveAccountPara)
					{
						stCSReqQueryHaveAccountPara = new CSReqQueryHaveAccountPara();
					}
					iRet = stCSReqQueryHaveAccountPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqQueryHaveAccountPara = new CSReqQueryHaveAccountPara();
					iRet = stCSReqQueryHaveAccountPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUERYHAVEACCOUNT:
				if (VERSION_stCSResQueryHaveAccountPara <= cutVer)
				{
					if (null == stCSResQueryHaveAccountPara)
					{
						stCSResQueryHaveAccountPara = new CSResQueryHaveAccountPara();
					}
					iRet = stCSResQueryHaveAccountPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResQueryHaveAccountPara = new CSResQueryHaveAccountPara();
					iRet = stCSResQueryHaveAccountPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUERYBINDACCOUNT:
				if (VERSION_stCSReqQueryBindAccountPara <= cutVer)
				{
					if (null == stCSReqQueryBindAccountPara)
					{
						stCSReqQueryBindAccountPara = new CSReqQueryBindAccountPara();
					}
					iRet = stCSReqQueryBindAccountPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqQueryBindAccountPara = new CSReqQueryBindAccountPara();
					iRet = stCSReqQueryBindAccountPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUERYBINDACCOUNT:
				if (VERSION_stCSResQueryBindAccountPara <= cutVer)
				{
					if (null == stCSResQueryBindAccountPara)
					{
						stCSResQueryBindAccountPara = new CSResQueryBindAccountPara();
					}
					iRet = stCSResQueryBindAccountPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResQueryBindAccountPara = new CSResQueryBindAccountPara();
					iRet = stCSResQueryBindAccountPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTCARPARTBUYNUMUPDATED:
				if (VERSION_stNtyTCarPartBuyNumUpdatedPara <= cutVer)
				{
					if (null == stNtyTCarPartBuyNumUpdatedPara)
					{
						stNtyTCarPartBuyNumUpdatedPara = new CSNtyTCarPartBuyNumUpdatedPara();
					}
					iRet = stNtyTCarPartBuyNumUpdatedPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtyTCarPartBuyNumUpdatedPara = new CSNtyTCarPartBuyNumUpdatedPara();
					iRet = stNtyTCarPartBuyNumUpdatedPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETFIREINFO:
				if (VERSION_stCSNtyTriggerGetFireInfoPara <= cutVer)
				{
					if (null == stCSNtyTriggerGetFireInfoPara)
					{
						stCSNtyTriggerGetFireInfoPara = new CSNtyTriggerGetFireInfoPara();
					}
					iRet = stCSNtyTriggerGetFireInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSNtyTriggerGetFireInfoPara = new CSNtyTriggerGetFireInfoPara();
					iRet = stCSNtyTriggerGetFireInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGEPHYSICALPOINT:
				if (VERSION_stCSReqRechargePhysicalPointPara <= cutVer)
				{
					if (null == stCSReqRechargePhysicalPointPara)
					{
						stCSReqRechargePhysicalPointPara = new CSReqRechargePhysicalPointPara();
					}
					iRet = stCSReqRechargePhysicalPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqRechargePhysicalPointPara = new CSReqRechargePhysicalPointPara();
					iRet = stCSReqRechargePhysicalPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGEPHYSICALPOINT:
				if (VERSION_stCSResRechargePhysicalPointPara <= cutVer)
				{
					if (null == stCSResRechargePhysicalPointPara)
					{
						stCSResRechargePhysicalPointPara = new CSResRechargePhysicalPointPara();
					}
					iRet = stCSResRechargePhysicalPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResRechargePhysicalPointPara = new CSResRechargePhysicalPointPara();
					iRet = stCSResRechargePhysicalPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQPLAYERINFO:
				if (null == stReqPlayerInfoPara)
				{
					stReqPlayerInfoPara = new CSReqPlayerInfoPara();
				}
				iRet = stReqPlayerInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESPLAYERINFO:
				if (null == stResPlayerInfoPara)
				{
					stResPlayerInfoPara = new CSResPlayerInfoPara();
				}
				iRet = stResPlayerInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETBALANCE:
				if (null == stReqGetBalancePara)
				{
					stReqGetBalancePara = new CSReqGetBalancePara();
				}
				iRet = stReqGetBalancePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETBALANCE:
				if (null == stResGetBalancePara)
				{
					stResGetBalancePara = new CSResGetBalancePara();
				}
				iRet = stResGetBalancePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETPRIVACYFLAG:
				if (null == stReqSetPrivacyFlagPara)
				{
					stReqSetPrivacyFlagPara = new CSReqSetPrivacyFlagPara();
				}
				iRet = stReqSetPrivacyFlagPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETPRIVACYFLAG:
				if (null == stResSetPrivacyFlagPara)
				{
					stResSetPrivacyFlagPara = new CSResSetPrivacyFlagPara();
				}
				iRet = stResSetPrivacyFlagPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETOPTIONFLAG:
				if (null == stReqSetOptionFlagPara)
				{
					stReqSetOptionFlagPara = new CSReqSetOptionFlagPara();
				}
				iRet = stReqSetOptionFlagPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETOPTIONFLAG:
				if (null == stResSetOptionFlagPara)
				{
					stResSetOptionFlagPara = new CSResSetOptionFlagPara();
				}
				iRet = stResSetOptionFlagPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPLAYERVISIBLEINFO:
				if (null == stReqGetPlayerVisibleInfoPara)
				{
					stReqGetPlayerVisibleInfoPara = new CSReqGetPlayerVisibleInfoPara();
				}
				iRet = stReqGetPlayerVisibleInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPLAYERVISIBLEINFO:
				if (null == stResGetPlayerVisibleInfoPara)
				{
					stResGetPlayerVisibleInfoPara = new CSResGetPlayerVisibleInfoPara();
				}
				iRet = stResGetPlayerVisibleInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETACHIEVEMENTINFO:
				if (null == stReqGetAchievementInfoPara)
				{
					stReqGetAchievementInfoPara = new CSReqGetAchievementInfoPara();
				}
				iRet = stReqGetAchievementInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETACHIEVEMENTINFO:
				if (null == stResGetAchievementInfoPara)
				{
					stResGetAchievementInfoPara = new CSResGetAchievementInfoPara();
				}
				iRet = stResGetAchievementInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRACERDFSKILL:
				if (VERSION_stReqGetRacerDFSkillPara <= cutVer)
				{
					if (null == stReqGetRacerDFSkillPara)
					{
						stReqGetRacerDFSkillPara = new CSReqGetDFModeRacerSkillPara();
					}
					iRet = stReqGetRacerDFSkillPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetRacerDFSkillPara = new CSReqGetDFModeRacerSkillPara();
					iRet = stReqGetRacerDFSkillPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRACERDFSKILL:
				if (VERSION_stResGetRacerDFSkillPara <= cutVer)
				{
					if (null == stResGetRacerDFSkillPara)
					{
						stResGetRacerDFSkillPara = new CSResGetDFModeRacerSkillPara();
					}
					iRet = stResGetRacerDFSkillPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetRacerDFSkillPara = new CSResGetDFModeRacerSkillPara();
					iRet = stResGetRacerDFSkillPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQENLARGEWAREHOUSE:
				if (VERSION_stCSReqEnlargeWarehousePara <= cutVer)
				{
					if (null == stCSReqEnlargeWarehousePara)
					{
						stCSReqEnlargeWarehousePara = new CSReqEnlargeWarehousePara();
					}
					iRet = stCSReqEnlargeWarehousePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqEnlargeWarehousePara = new CSReqEnlargeWarehousePara();
					iRet = stCSReqEnlargeWarehousePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESENLARGEWAREHOUSE:
				if (VERSION_stCSResEnlargeWarehousePara <= cutVer)
				{
					if (null == stCSResEnlargeWarehousePara)
					{
						stCSResEnlargeWarehousePara = new CSResEnlargeWarehousePara();
					}
					iRet = stCSResEnlargeWarehousePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResEnlargeWarehousePara = new CSResEnlargeWarehousePara();
					iRet = stCSResEnlargeWarehousePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETJEWELINFO:
				if (VERSION_stCSNtyTriggerGetJewelInfoPara <= cutVer)
				{
					if (null == stCSNtyTriggerGetJewelInfoPara)
					{
						stCSNtyTriggerGetJewelInfoPara = new CSNtyTriggerGetJewelInfoPara();
					}
					iRet = stCSNtyTriggerGetJewelInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSNtyTriggerGetJewelInfoPara = new CSNtyTriggerGetJewelInfoPara();
					iRet = stCSNtyTriggerGetJewelInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETINSTANCEJEWELINFO:
				if (VERSION_stCSReqGetInstanceJewelInfo <= cutVer)
				{
					if (null == stCSReqGetInstanceJewelInfo)
					{
						stCSReqGetInstanceJewelInfo = new CSReqGetInstanceJewelInfo();
					}
					iRet = stCSReqGetInstanceJewelInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetInstanceJewelInfo = new CSReqGetInstanceJewelInfo();
					iRet = stCSReqGetInstanceJewelInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETINSTANCEJEWELINFO:
				if (VERSION_stCSResGetInstanceJewelInfo <= cutVer)
				{
					if (null == stCSResGetInstanceJewelInfo)
					{
						stCSResGetInstanceJewelInfo = new CSResGetInstanceJewelInfo();
					}
					iRet = stCSResGetInstanceJewelInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetInstanceJewelInfo = new CSResGetInstanceJewelInfo();
					iRet = stCSResGetInstanceJewelInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLECOMBATINFO:
				if (VERSION_stCSReqGetVehicleCombatInfo <= cutVer)
				{
					if (null == stCSReqGetVehicleCombatInfo)
					{
						stCSReqGetVehicleCombatInfo = new CSReqGetVehicleCombatInfo();
					}
					iRet = stCSReqGetVehicleCombatInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetVehicleCombatInfo = new CSReqGetVehicleCombatInfo();
					iRet = stCSReqGetVehicleCombatInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLECOMBATINFO:
				if (VERSION_stCSResGetVehicleCombatInfo <= cutVer)
				{
					if (null == stCSResGetVehicleCombatInfo)
					{
						stCSResGetVehicleCombatInfo = new CSResGetVehicleCombatInfo();
					}
					iRet = stCSResGetVehicleCombatInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetVehicleCombatInfo = new CSResGetVehicleCombatInfo();
					iRet = stCSResGetVehicleCombatInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNOBLELEVELINFO:
				if (VERSION_stCSReqGetNobleLevelInfoPara <= cutVer)
				{
					if (null == stCSReqGetNobleLevelInfoPara)
					{
						stCSReqGetNobleLevelInfoPara = new CSReqGetNobleLevelInfoPara();
					}
					iRet = stCSReqGetNobleLevelInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetNobleLevelInfoPara = new CSReqGetNobleLevelInfoPara();
					iRet = stCSReqGetNobleLevelInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNOBLELEVELINFO:
				if (VERSION_stCSResGetNobleLevelInfoPara <= cutVer)
				{
					if (null == stCSResGetNobleLevelInfoPara)
					{
						stCSResGetNobleLevelInfoPara = new CSResGetNobleLevelInfoPara();
					}
					iRet = stCSResGetNobleLevelInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetNobleLevelInfoPara = new CSResGetNobleLevelInfoPara();
					iRet = stCSResGetNobleLevelInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFRESHPVPNUM:
				if (VERSION_stCSReqRefreshPVPNum <= cutVer)
				{
					if (null == stCSReqRefreshPVPNum)
					{
						stCSReqRefreshPVPNum = new CSReqRefreshPVPNum();
					}
					iRet = stCSReqRefreshPVPNum.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqRefreshPVPNum = new CSReqRefreshPVPNum();
					iRet = stCSReqRefreshPVPNum.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFRESHPVPNUM:
				if (VERSION_stCSResRefreshPVPNum <= cutVer)
				{
					if (null == stCSResRefreshPVPNum)
					{
						stCSResRefreshPVPNum = new CSResRefreshPVPNum();
					}
					iRet = stCSResRefreshPVPNum.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResRefreshPVPNum = new CSResRefreshPVPNum();
					iRet = stCSResRefreshPVPNum.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQINSTALLPVPSKILL:
				if (VERSION_stCSReqInstallPVPSkill <= cutVer)
				{
					if (null == stCSReqInstallPVPSkill)
					{
						stCSReqInstallPVPSkill = new CSReqInstallPVPSkill();
					}
					iRet = stCSReqInstallPVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqInstallPVPSkill = new CSReqInstallPVPSkill();
					iRet = stCSReqInstallPVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINSTALLPVPSKILL:
				if (VERSION_stCSResInstallPVPSkill <= cutVer)
				{
					if (null == stCSResInstallPVPSkill)
					{
						stCSResInstallPVPSkill = new CSResInstallPVPSkill();
					}
					iRet = stCSResInstallPVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResInstallPVPSkill = new CSResInstallPVPSkill();
					iRet = stCSResInstallPVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEPVPSKILL:
				if (VERSION_stCSReqUpgradePVPSkill <= cutVer)
				{
					if (null == stCSReqUpgradePVPSkill)
					{
						stCSReqUpgradePVPSkill = new CSReqUpgradePVPSkill();
					}
					iRet = stCSReqUpgradePVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUpgradePVPSkill = new CSReqUpgradePVPSkill();
					iRet = stCSReqUpgradePVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEPVPSKILL:
				if (VERSION_stCSResUpgradePVPSkill <= cutVer)
				{
					if (null == stCSResUpgradePVPSkill)
					{
						stCSResUpgradePVPSkill = new CSResUpgradePVPSkill();
					}
					iRet = stCSResUpgradePVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUpgradePVPSkill = new CSResUpgradePVPSkill();
					iRet = stCSResUpgradePVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCOMPOSEPVPSKILL:
				if (VERSION_stCSReqComposePVPSkill <= cutVer)
				{
					if (null == stCSReqComposePVPSkill)
					{
						stCSReqComposePVPSkill = new CSReqComposePVPSkill();
					}
					iRet = stCSReqComposePVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqComposePVPSkill = new CSReqComposePVPSkill();
					iRet = stCSReqComposePVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCOMPOSEPVPSKILL:
				if (VERSION_stCSResComposePVPSkill <= cutVer)
				{
					if (null == stCSResComposePVPSkill)
					{
						stCSResComposePVPSkill = new CSResComposePVPSkill();
					}
					iRet = stCSResComposePVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResComposePVPSkill = new CSResComposePVPSkill();
					iRet = stCSResComposePVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFRESHPVPSHOP:
				if (VERSION_stCSReqRefreshPVPShop <= cutVer)
				{
					if (null == stCSReqRefreshPVPShop)
					{
						stCSReqRefreshPVPShop = new CSReqRefreshPVPShop();
					}
					iRet = stCSReqRefreshPVPShop.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqRefreshPVPShop = new CSReqRefreshPVPShop();
					iRet = stCSReqRefreshPVPShop.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFRESHPVPSHOP:
				if (VERSION_stCSResRefreshPVPShop <= cutVer)
				{
					if (null == stCSResRefreshPVPShop)
					{
						stCSResRefreshPVPShop = new CSResRefreshPVPShop();
					}
					iRet = stCSResRefreshPVPShop.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResRefreshPVPShop = new CSResRefreshPVPShop();
					iRet = stCSResRefreshPVPShop.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYPVPSHOPITEM:
				if (VERSION_stCSReqBuyPVPShopItem <= cutVer)
				{
					if (null == stCSReqBuyPVPShopItem)
					{
						stCSReqBuyPVPShopItem = new CSReqBuyPVPShopItem();
					}
					iRet = stCSReqBuyPVPShopItem.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqBuyPVPShopItem = new CSReqBuyPVPShopItem();
					iRet = stCSReqBuyPVPShopItem.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYPVPSHOPITEM:
				if (VERSION_stCSResBuyPVPShopItem <= cutVer)
				{
					if (null == stCSResBuyPVPShopItem)
					{
						stCSResBuyPVPShopItem = new CSResBuyPVPShopItem();
					}
					iRet = stCSResBuyPVPShopItem.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResBuyPVPShopItem = new CSResBuyPVPShopItem();
					iRet = stCSResBuyPVPShopItem.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNINSTALLPVPSKILL:
				if (VERSION_stCSReqUninstallPVPSkill <= cutVer)
				{
					if (null == stCSReqUninstallPVPSkill)
					{
						stCSReqUninstallPVPSkill = new CSReqUninstallPVPSkill();
					}
					iRet = stCSReqUninstallPVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUninstallPVPSkill = new CSReqUninstallPVPSkill();
					iRet = stCSReqUninstallPVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNINSTALLPVPSKILL:
				if (VERSION_stCSResUninstallPVPSkill <= cutVer)
				{
					if (null == stCSResUninstallPVPSkill)
					{
						stCSResUninstallPVPSkill = new CSResUninstallPVPSkill();
					}
					iRet = stCSResUninstallPVPSkill.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUninstallPVPSkill = new CSResUninstallPVPSkill();
					iRet = stCSResUninstallPVPSkill.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMULTIPVPINFO:
				if (VERSION_stCSReqGetMultiPVPInfo <= cutVer)
				{
					if (null == stCSReqGetMultiPVPInfo)
					{
						stCSReqGetMultiPVPInfo = new CSReqGetMultiPVPInfo();
					}
					iRet = stCSReqGetMultiPVPInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetMultiPVPInfo = new CSReqGetMultiPVPInfo();
					iRet = stCSReqGetMultiPVPInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMULTIPVPINFO:
				if (VERSION_stCSResGetMultiPVPInfo <= cutVer)
				{
					if (null == stCSResGetMultiPVPInfo)
					{
						stCSResGetMultiPVPInfo = new CSResGetMultiPVPInfo();
					}
					iRet = stCSResGetMultiPVPInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetMultiPVPInfo = new CSResGetMultiPVPInfo();
					iRet = stCSResGetMultiPVPInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNLOCKPVPSHOPITEM:
				if (VERSION_stCSReqUnlockPVPShopItem <= cutVer)
				{
					if (null == stCSReqUnlockPVPShopItem)
					{
						stCSReqUnlockPVPShopItem = new CSReqUnlockPVPShopItem();
					}
					iRet = stCSReqUnlockPVPShopItem.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUnlockPVPShopItem = new CSReqUnlockPVPShopItem();
					iRet = stCSReqUnlockPVPShopItem.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNLOCKPVPSHOPITEM:
				if (VERSION_stCSResUnlockPVPShopItem <= cutVer)
				{
					if (null == stCSResUnlockPVPShopItem)
					{
						stCSResUnlockPVPShopItem = new CSResUnlockPVPShopItem();
					}
					iRet = stCSResUnlockPVPShopItem.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUnlockPVPShopItem = new CSResUnlockPVPShopItem();
					iRet = stCSResUnlockPVPShopItem.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRESETVEHICLEFRAG:
				if (VERSION_stReqResetVehicleFragPara <= cutVer)
				{
					if (null == stReqResetVehicleFragPara)
					{
						stReqResetVehicleFragPara = new CSReqResetVehicleFragPara();
					}
					iRet = stReqResetVehicleFragPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqResetVehicleFragPara = new CSReqResetVehicleFragPara();
					iRet = stReqResetVehicleFragPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRESETVEHICLEFRAG:
				if (VERSION_stResResetVehicleFragPara <= cutVer)
				{
					if (null == stResResetVehicleFragPara)
					{
						stResResetVehicleFragPara = new CSResResetVehicleFragPara();
					}
					iRet = stResResetVehicleFragPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResResetVehicleFragPara = new CSResResetVehicleFragPara();
					iRet = stResResetVehicleFragPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFIREINFO:
				if (VERSION_stCSReqGetFireInfoPara <= cutVer)
				{
					if (null == stCSReqGetFireInfoPara)
					{
						stCSReqGetFireInfoPara = new CSReqGetFireInfoPara();
					}
					iRet = stCSReqGetFireInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetFireInfoPara = new CSReqGetFireInfoPara();
					iRet = stCSReqGetFireInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFIREINFO:
				if (VERSION_stCSResGetFireInfoPara <= cutVer)
				{
					if (null == stCSResGetFireInfoPara)
					{
						stCSResGetFireInfoPara = new CSResGetFireInfoPara();
					}
					iRet = stCSResGetFireInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetFireInfoPara = new CSResGetFireInfoPara();
					iRet = stCSResGetFireInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQOPENFIREBOX:
				if (VERSION_stCSReqOpenFireBoxPara <= cutVer)
				{
					if (null == stCSReqOpenFireBoxPara)
					{
						stCSReqOpenFireBoxPara = new CSReqOpenFireBoxPara();
					}
					iRet = stCSReqOpenFireBoxPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqOpenFireBoxPara = new CSReqOpenFireBoxPara();
					iRet = stCSReqOpenFireBoxPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESOPENFIREBOX:
				if (VERSION_stCSResOpenFireBoxPara <= cutVer)
				{
					if (null == stCSResOpenFireBoxPara)
					{
						stCSResOpenFireBoxPara = new CSResOpenFireBoxPara();
					}
					iRet = stCSResOpenFireBoxPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResOpenFireBoxPara = new CSResOpenFireBoxPara();
					iRet = stCSResOpenFireBoxPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRIGGERGETDRIFTCARINFO:
				if (VERSION_stCSNtyTriggerGetDriftCarInfoPara <= cutVer)
				{
					if (null == stCSNtyTriggerGetDriftCarInfoPara)
					{
						stCSNtyTriggerGetDriftCarInfoPara = new CSNtyTriggerGetDriftCarInfoPara();
					}
					iRet = stCSNtyTriggerGetDriftCarInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSNtyTriggerGetDriftCarInfoPara = new CSNtyTriggerGetDriftCarInfoPara();
					iRet = stCSNtyTriggerGetDriftCarInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETDRIFTCARINFO:
				if (VERSION_stCSReqGetDriftCarInfoPara <= cutVer)
				{
					if (null == stCSReqGetDriftCarInfoPara)
					{
						stCSReqGetDriftCarInfoPara = new CSReqGetDriftCarInfoPara();
					}
					iRet = stCSReqGetDriftCarInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetDriftCarInfoPara = new CSReqGetDriftCarInfoPara();
					iRet = stCSReqGetDriftCarInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETDRIFTCARINFO:
				if (VERSION_stCSResGetDriftCarInfoPara <= cutVer)
				{
					if (null == stCSResGetDriftCarInfoPara)
					{
						stCSResGetDriftCarInfoPara = new CSResGetDriftCarInfoPara();
					}
					iRet = stCSResGetDriftCarInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetDriftCarInfoPara = new CSResGetDriftCarInfoPara();
					iRet = stCSResGetDriftCarInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPLAYERCOMBATINFO:
				if (VERSION_stCSReqGetPlayerCombatInfoPara <= cutVer)
				{
					if (null == stCSReqGetPlayerCombatInfoPara)
					{
						stCSReqGetPlayerCombatInfoPara = new CSReqGetPlayerCombatInfoPara();
					}
					iRet = stCSReqGetPlayerCombatInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetPlayerCombatInfoPara = new CSReqGetPlayerCombatInfoPara();
					iRet = stCSReqGetPlayerCombatInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPLAYERCOMBATINFO:
				if (VERSION_stCSResGetPlayerCombatInfoPara <= cutVer)
				{
					if (null == stCSResGetPlayerCombatInfoPara)
					{
						stCSResGetPlayerCombatInfoPara = new CSResGetPlayerCombatInfoPara();
					}
					iRet = stCSResGetPlayerCombatInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetPlayerCombatInfoPara = new CSResGetPlayerCombatInfoPara();
					iRet = stCSResGetPlayerCombatInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWITCHCOUNTRY:
				if (null == stReqSwitchCountryPara)
				{
					stReqSwitchCountryPara = new CSReqSwitchCountryPara();
				}
				iRet = stReqSwitchCountryPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWITCHCOUNTRY:
				if (null == stResSwitchCountryPara)
				{
					stResSwitchCountryPara = new CSResSwitchCountryPara();
				}
				iRet = stResSwitchCountryPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQCHECKREPORTPROFILEAWARD:
				if (VERSION_stReqCheckReportProfileAwardPara <= cutVer)
				{
					if (null == stReqCheckReportProfileAwardPara)
					{
						stReqCheckReportProfileAwardPara = new CSReqCheckReportProfileAwardPara();
					}
					iRet = stReqCheckReportProfileAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqCheckReportProfileAwardPara = new CSReqCheckReportProfileAwardPara();
					iRet = stReqCheckReportProfileAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCHECKREPORTPROFILEAWARD:
				if (VERSION_stResCheckReportProfileAwardPara <= cutVer)
				{
					if (null == stResCheckReportProfileAwardPara)
					{
						stResCheckReportProfileAwardPara = new CSResCheckReportProfileAwardPara();
					}
					iRet = stResCheckReportProfileAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResCheckReportProfileAwardPara = new CSResCheckReportProfileAwardPara();
					iRet = stResCheckReportProfileAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETREPORTPROFILEAWARD:
				if (VERSION_stReqGetReportProfileAwardPara <= cutVer)
				{
					if (null == stReqGetReportProfileAwardPara)
					{
						stReqGetReportProfileAwardPara = new CSReqGetReportProfileAwardPara();
					}
					iRet = stReqGetReportProfileAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetReportProfileAwardPara = new CSReqGetReportProfileAwardPara();
					iRet = stReqGetReportProfileAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETREPORTPROFILEAWARD:
				if (VERSION_stResGetReportProfileAwardPara <= cutVer)
				{
					if (null == stResGetReportProfileAwardPara)
					{
						stResGetReportProfileAwardPara = new CSResGetReportProfileAwardPara();
					}
					iRet = stResGetReportProfileAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetReportProfileAwardPara = new CSResGetReportProfileAwardPara();
					iRet = stResGetReportProfileAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSNSSHAREAWARD:
				if (VERSION_stReqSNSShareAwardPara <= cutVer)
				{
					if (null == stReqSNSShareAwardPara)
					{
						stReqSNSShareAwardPara = new CSReqSNSShareAwardPara();
					}
					iRet = stReqSNSShareAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqSNSShareAwardPara = new CSReqSNSShareAwardPara();
					iRet = stReqSNSShareAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSNSSHAREAWARD:
				if (VERSION_stResSNSShareAwardPara <= cutVer)
				{
					if (null == stResSNSShareAwardPara)
					{
						stResSNSShareAwardPara = new CSResSNSShareAwardPara();
					}
					iRet = stResSNSShareAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResSNSShareAwardPara = new CSResSNSShareAwardPara();
					iRet = stResSNSShareAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTGUIDESTATUSOFUI:
				if (VERSION_stCSReqReportGuideStatusOfUIPara <= cutVer)
				{
					if (null == stCSReqReportGuideStatusOfUIPara)
					{
						stCSReqReportGuideStatusOfUIPara = new CSReqReportGuideStatusOfUIPara();
					}
					iRet = stCSReqReportGuideStatusOfUIPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqReportGuideStatusOfUIPara = new CSReqReportGuideStatusOfUIPara();
					iRet = stCSReqReportGuideStatusOfUIPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTGUIDESTATUSOFUI:
				if (VERSION_stCSReSReportGuideStatusOfUIPara <= cutVer)
				{
					if (null == stCSReSReportGuideStatusOfUIPara)
					{
						stCSReSReportGuideStatusOfUIPara = new CSReSReportGuideStatusOfUIPara();
					}
					iRet = stCSReSReportGuideStatusOfUIPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReSReportGuideStatusOfUIPara = new CSReSReportGuideStatusOfUIPara();
					iRet = stCSReSReportGuideStatusOfUIPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGECDKEY:
				if (VERSION_stCSReqExchangeCDkeyPara <= cutVer)
				{
					if (null == stCSReqExchangeCDkeyPara)
					{
						stCSReqExchangeCDkeyPara = new CSReqExchangeCDkeyPara();
					}
					iRet = stCSReqExchangeCDkeyPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqExchangeCDkeyPara = new CSReqExchangeCDkeyPara();
					iRet = stCSReqExchangeCDkeyPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGECDKEY:
				if (VERSION_stCSResExchangeCDkeyPara <= cutVer)
				{
					if (null == stCSResExchangeCDkeyPara)
					{
						stCSResExchangeCDkeyPara = new CSResExchangeCDkeyPara();
					}
					iRet = stCSResExchangeCDkeyPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResExchangeCDkeyPara = new CSResExchangeCDkeyPara();
					iRet = stCSResExchangeCDkeyPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTSCOREEXCEEDEDFRIENDLIST:
				if (VERSION_stReqReportScoreExceededFriendList <= cutVer)
				{
					if (null == stReqReportScoreExceededFriendList)
					{
						stReqReportScoreExceededFriendList = new CSReqReportScoreExceededFriendList();
					}
					iRet = stReqReportScoreExceededFriendList.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqReportScoreExceededFriendList = new CSReqReportScoreExceededFriendList();
					iRet = stReqReportScoreExceededFriendList.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTSCOREEXCEEDEDFRIENDLIST:
				if (VERSION_stResReportScoreExceededFriendList <= cutVer)
				{
					if (null == stResReportScoreExceededFriendList)
					{
						stResReportScoreExceededFriendList = new CSResReportScoreExceededFriendList();
					}
					iRet = stResReportScoreExceededFriendList.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResReportScoreExceededFriendList = new CSResReportScoreExceededFriendList();
					iRet = stResReportScoreExceededFriendList.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSTARTGAME:
				if (null == stReqStartGamePara)
				{
					stReqStartGamePara = new CSReqStartGamePara();
				}
				iRet = stReqStartGamePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSTARTGAME:
				if (null == stResStartGamePara)
				{
					stResStartGamePara = new CSResStartGamePara();
				}
				iRet = stResStartGamePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQENDGAME:
				if (null == stReqEndGamePara)
				{
					stReqEndGamePara = new CSReqEndGamePara();
				}
				iRet = stReqEndGamePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESENDGAME:
				if (null == stResEndGamePara)
				{
					stResEndGamePara = new CSResEndGamePara();
				}
				iRet = stResEndGamePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYEMERGENCYGAS:
				if (null == stReqBuyEmergencyGasPara)
				{
					stReqBuyEmergencyGasPara = new CSReqBuyEmergencyGasPara();
				}
				iRet = stReqBuyEmergencyGasPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYEMERGENCYGAS:
				if (null == stResBuyEmergencyGasPara)
				{
					stResBuyEmergencyGasPara = new CSResBuyEmergencyGasPara();
				}
				iRet = stResBuyEmergencyGasPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUSEEMERGENCYGAS:
				if (null == stReqUseEmergencyGasPara)
				{
					stReqUseEmergencyGasPara = new CSReqUseEmergencyGasPara();
				}
				iRet = stReqUseEmergencyGasPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUSEEMERGENCYGAS:
				if (null == stResUseEmergencyGasPara)
				{
					stResUseEmergencyGasPara = new CSResUseEmergencyGasPara();
				}
				iRet = stResUseEmergencyGasPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMATCHINFO:
				if (VERSION_stReqGetMatchInfoPara <= cutVer)
				{
					if (null == stReqGetMatchInfoPara)
					{
						stReqGetMatchInfoPara = new CSReqGetMatchInfoPara();
					}
					iRet = stReqGetMatchInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetMatchInfoPara = new CSReqGetMatchInfoPara();
					iRet = stReqGetMatchInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMATCHINFO:
				if (VERSION_stResGetMatchInfoPara <= cutVer)
				{
					if (null == stResGetMatchInfoPara)
					{
						stResGetMatchInfoPara = new CSResGetMatchInfoPara();
					}
					iRet = stResGetMatchInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetMatchInfoPara = new CSResGetMatchInfoPara();
					iRet = stResGetMatchInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINMATCH:
				if (VERSION_stReqJoinMatchPara <= cutVer)
				{
					if (null == stReqJoinMatchPara)
					{
						stReqJoinMatchPara = new CSReqJoinMatchPara();
					}
					iRet = stReqJoinMatchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqJoinMatchPara = new CSReqJoinMatchPara();
					iRet = stReqJoinMatchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINMATCH:
				if (VERSION_stResJoinMatchPara <= cutVer)
				{
					if (null == stResJoinMatchPara)
					{
						stResJoinMatchPara = new CSResJoinMatchPara();
					}
					iRet = stResJoinMatchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResJoinMatchPara = new CSResJoinMatchPara();
					iRet = stResJoinMatchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTAKEMATCHAWARD:
				if (VERSION_stReqTakeMatchAwardPara <= cutVer)
				{
					if (null == stReqTakeMatchAwardPara)
					{
						stReqTakeMatchAwardPara = new CSReqTakeMatchAwardPara();
					}
					iRet = stReqTakeMatchAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqTakeMatchAwardPara = new CSReqTakeMatchAwardPara();
					iRet = stReqTakeMatchAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTAKEMATCHAWARD:
				if (VERSION_stResTakeMatchAwardPara <= cutVer)
				{
					if (null == stResTakeMatchAwardPara)
					{
						stResTakeMatchAwardPara = new CSResTakeMatchAwardPara();
					}
					iRet = stResTakeMatchAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResTakeMatchAwardPara = new CSResTakeMatchAwardPara();
					iRet = stResTakeMatchAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTMATCHCHEAT:
				if (VERSION_stReqReportMatchCheatPara <= cutVer)
				{
					if (null == stReqReportMatchCheatPara)
					{
						stReqReportMatchCheatPara = new CSReqReportMatchCheatPara();
					}
					iRet = stReqReportMatchCheatPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqReportMatchCheatPara = new CSReqReportMatchCheatPara();
					iRet = stReqReportMatchCheatPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTMATCHCHEAT:
				if (VERSION_stResReportMatchCheatPara <= cutVer)
				{
					if (null == stResReportMatchCheatPara)
					{
						stResReportMatchCheatPara = new CSResReportMatchCheatPara();
					}
					iRet = stResReportMatchCheatPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResReportMatchCheatPara = new CSResReportMatchCheatPara();
					iRet = stResReportMatchCheatPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPVPMATCHINFO:
				if (VERSION_stReqGetPVPMatchInfoPara <= cutVer)
				{
					if (null == stReqGetPVPMatchInfoPara)
					{
						stReqGetPVPMatchInfoPara = new CSReqGetPVPMatchInfoPara();
					}
					iRet = stReqGetPVPMatchInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetPVPMatchInfoPara = new CSReqGetPVPMatchInfoPara();
					iRet = stReqGetPVPMatchInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPVPMATCHINFO:
				if (VERSION_stResGetPVPMatchInfoPara <= cutVer)
				{
					if (null == stResGetPVPMatchInfoPara)
					{
						stResGetPVPMatchInfoPara = new CSResGetPVPMatchInfoPara();
					}
					iRet = stResGetPVPMatchInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetPVPMatchInfoPara = new CSResGetPVPMatchInfoPara();
					iRet = stResGetPVPMatchInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINPVPMATCH:
				if (VERSION_stReqJoinPVPMatchPara <= cutVer)
				{
					if (null == stReqJoinPVPMatchPara)
					{
						stReqJoinPVPMatchPara = new CSReqJoinPVPMatchPara();
					}
					iRet = stReqJoinPVPMatchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqJoinPVPMatchPara = new CSReqJoinPVPMatchPara();
					iRet = stReqJoinPVPMatchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINPVPMATCH:
				if (VERSION_stResJoinPVPMatchPara <= cutVer)
				{
					if (null == stResJoinPVPMatchPara)
					{
						stResJoinPVPMatchPara = new CSResJoinPVPMatchPara();
					}
					iRet = stResJoinPVPMatchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResJoinPVPMatchPara = new CSResJoinPVPMatchPara();
					iRet = stResJoinPVPMatchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCANCELJOINPVPMATCH:
				if (VERSION_stReqCancelJoinPVPMatchPara <= cutVer)
				{
					if (null == stReqCancelJoinPVPMatchPara)
					{
						stReqCancelJoinPVPMatchPara = new CSReqCancelJoinPVPMatchPara();
					}
					iRet = stReqCancelJoinPVPMatchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqCancelJoinPVPMatchPara = new CSReqCancelJoinPVPMatchPara();
					iRet = stReqCancelJoinPVPMatchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCANCELJOINPVPMATCH:
				if (VERSION_stResCancelJoinPVPMatchPara <= cutVer)
				{
					if (null == stResCancelJoinPVPMatchPara)
					{
						stResCancelJoinPVPMatchPara = new CSResCancelJoinPVPMatchPara();
					}
					iRet = stResCancelJoinPVPMatchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResCancelJoinPVPMatchPara = new CSResCancelJoinPVPMatchPara();
					iRet = stResCancelJoinPVPMatchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYPVPMATCHREADY:
				if (VERSION_stNtyPVPMatchReadyPara <= cutVer)
				{
					if (null == stNtyPVPMatchReadyPara)
					{
						stNtyPVPMatchReadyPara = new CSNtyPVPMatchReadyPara();
					}
					iRet = stNtyPVPMatchReadyPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtyPVPMatchReadyPara = new CSNtyPVPMatchReadyPara();
					iRet = stNtyPVPMatchReadyPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETPVPMATCHRIVALINFO:
				if (VERSION_stReqGetPVPMatchRivalInfoPara <= cutVer)
				{
					if (null == stReqGetPVPMatchRivalInfoPara)
					{
						stReqGetPVPMatchRivalInfoPara = new CSReqGetPVPMatchRivalInfoPara();
					}
					iRet = stReqGetPVPMatchRivalInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetPVPMatchRivalInfoPara = new CSReqGetPVPMatchRivalInfoPara();
					iRet = stReqGetPVPMatchRivalInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETPVPMATCHRIVALINFO:
				if (VERSION_stResGetPVPMatchRivalInfoPara <= cutVer)
				{
					if (null == stResGetPVPMatchRivalInfoPara)
					{
						stResGetPVPMatchRivalInfoPara = new CSResGetPVPMatchRivalInfoPara();
					}
					iRet = stResGetPVPMatchRivalInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetPVPMatchRivalInfoPara = new CSResGetPVPMatchRivalInfoPara();
					iRet = stResGetPVPMatchRivalInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYPVPMATCHINGTIMEOUT:
				if (VERSION_stNtyPVPMatchingTimeoutPara <= cutVer)
				{
					if (null == stNtyPVPMatchingTimeoutPara)
					{
						stNtyPVPMatchingTimeoutPara = new CSNtyPVPMatchingTimeoutPara();
					}
					iRet = stNtyPVPMatchingTimeoutPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtyPVPMatchingTimeoutPara = new CSNtyPVPMatchingTimeoutPara();
					iRet = stNtyPVPMatchingTimeoutPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMATCHPLAYERNUMINFO:
				if (VERSION_stReqGetMatchPlayerNumInfoPara <= cutVer)
				{
					if (null == stReqGetMatchPlayerNumInfoPara)
					{
						stReqGetMatchPlayerNumInfoPara = new CSReqGetMatchPlayerNumInfoPara();
					}
					iRet = stReqGetMatchPlayerNumInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetMatchPlayerNumInfoPara = new CSReqGetMatchPlayerNumInfoPara();
					iRet = stReqGetMatchPlayerNumInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMATCHPLAYERNUMINFO:
				if (VERSION_stResGetMatchPlayerNumInfoPara <= cutVer)
				{
					if (null == stResGetMatchPlayerNumInfoPara)
					{
						stResGetMatchPlayerNumInfoPara = new CSResGetMatchPlayerNumInfoPara();
					}
					iRet = stResGetMatchPlayerNumInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetMatchPlayerNumInfoPara = new CSResGetMatchPlayerNumInfoPara();
					iRet = stResGetMatchPlayerNumInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTATIONINFO:
				if (VERSION_stReqGetStationInfo <= cutVer)
				{
					if (null == stReqGetStationInfo)
					{
						stReqGetStationInfo = new CSReqGetStationInfo();
					}
					iRet = stReqGetStationInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetStationInfo = new CSReqGetStationInfo();
					iRet = stReqGetStationInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTATIONINFO:
				if (VERSION_stResGetStationInfo <= cutVer)
				{
					if (null == stResGetStationInfo)
					{
						stResGetStationInfo = new CSResGetStationInfo();
					}
					iRet = stResGetStationInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetStationInfo = new CSResGetStationInfo();
					iRet = stResGetStationInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUNLOCKSTATION:
				if (VERSION_stReqUnlockStation <= cutVer)
				{
					if (null == stReqUnlockStation)
					{
						stReqUnlockStation = new CSReqUnlockStation();
					}
					iRet = stReqUnlockStation.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqUnlockStation = new CSReqUnlockStation();
					iRet = stReqUnlockStation.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUNLOCKSTATION:
				if (VERSION_stResUnlockStation <= cutVer)
				{
					if (null == stResUnlockStation)
					{
						stResUnlockStation = new CSResUnlockStation();
					}
					iRet = stResUnlockStation.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResUnlockStation = new CSResUnlockStation();
					iRet = stResUnlockStation.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTATIONCFG:
				if (VERSION_stReqGetStationCfg <= cutVer)
				{
					if (null == stReqGetStationCfg)
					{
						stReqGetStationCfg = new CSReqGetStationCfg();
					}
					iRet = stReqGetStationCfg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetStationCfg = new CSReqGetStationCfg();
					iRet = stReqGetStationCfg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTATIONCFG:
				if (VERSION_stResGetStationCfg <= cutVer)
				{
					if (null == stResGetStationCfg)
					{
						stResGetStationCfg = new CSResGetStationCfg();
					}
					iRet = stResGetStationCfg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetStationCfg = new CSResGetStationCfg();
					iRet = stResGetStationCfg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETSTARMODECFG:
				if (VERSION_stReqGetStarModeCfg <= cutVer)
				{
					if (null == stReqGetStarModeCfg)
					{
						stReqGetStarModeCfg = new CSReqGetStarModeCfg();
					}
					iRet = stReqGetStarModeCfg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetStarModeCfg = new CSReqGetStarModeCfg();
					iRet = stReqGetStarModeCfg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETSTARMODECFG:
				if (VERSION_stResGetStarModeCfg <= cutVer)
				{
					if (null == stResGetStarModeCfg)
					{
						stResGetStarModeCfg = new CSResGetStarModeCfg();
					}
					iRet = stResGetStarModeCfg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetStarModeCfg = new CSResGetStarModeCfg();
					iRet = stResGetStarModeCfg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMULMATCHING:
				if (VERSION_stCSReqMulMatchingPara <= cutVer)
				{
					if (null == stCSReqMulMatchingPara)
					{
						stCSReqMulMatchingPara = new CSReqMulMatchingPara();
					}
					iRet = stCSReqMulMatchingPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqMulMatchingPara = new CSReqMulMatchingPara();
					iRet = stCSReqMulMatchingPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMULMATCHING:
				if (VERSION_stCSResMulMatchingPara <= cutVer)
				{
					if (null == stCSResMulMatchingPara)
					{
						stCSResMulMatchingPara = new CSResMulMatchingPara();
					}
					iRet = stCSResMulMatchingPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResMulMatchingPara = new CSResMulMatchingPara();
					iRet = stCSResMulMatchingPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMULMATCHINGRESULT:
				if (VERSION_stCSReqGetMulMatchingResultPara <= cutVer)
				{
					if (null == stCSReqGetMulMatchingResultPara)
					{
						stCSReqGetMulMatchingResultPara = new CSReqGetMulMatchingResultPara();
					}
					iRet = stCSReqGetMulMatchingResultPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetMulMatchingResultPara = new CSReqGetMulMatchingResultPara();
					iRet = stCSReqGetMulMatchingResultPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMULMATCHINGRESULT:
				if (VERSION_stCSResGetMulMatchingResultPara <= cutVer)
				{
					if (null == stCSResGetMulMatchingResultPara)
					{
						stCSResGetMulMatchingResultPara = new CSResGetMulMatchingResultPara();
					}
					iRet = stCSResGetMulMatchingResultPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetMulMatchingResultPara = new CSResGetMulMatchingResultPara();
					iRet = stCSResGetMulMatchingResultPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMULMATCHINGREADY:
				if (VERSION_stCSNtyMulMatchingReadyPara <= cutVer)
				{
					if (null == stCSNtyMulMatchingReadyPara)
					{
						stCSNtyMulMatchingReadyPara = new CSNtyMulMatchingReadyPara();
					}
					iRet = stCSNtyMulMatchingReadyPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSNtyMulMatchingReadyPara = new CSNtyMulMatchingReadyPara();
					iRet = stCSNtyMulMatchingReadyPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSWEEPSTATION:
				if (VERSION_stReqSweepStationPara <= cutVer)
				{
					if (null == stReqSweepStationPara)
					{
						stReqSweepStationPara = new CSReqSweepStationPara();
					}
					iRet = stReqSweepStationPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqSweepStationPara = new CSReqSweepStationPara();
					iRet = stReqSweepStationPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSWEEPSTATION:
				if (VERSION_stResSweepStationPara <= cutVer)
				{
					if (null == stResSweepStationPara)
					{
						stResSweepStationPara = new CSResSweepStationPara();
					}
					iRet = stResSweepStationPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResSweepStationPara = new CSResSweepStationPara();
					iRet = stResSweepStationPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYMULMATCHINGTIMEOUT:
				if (VERSION_stCSNtyMulMatchingTimeoutPara <= cutVer)
				{
					if (null == stCSNtyMulMatchingTimeoutPara)
					{
						stCSNtyMulMatchingTimeoutPara = new CSNtyMulMatchingTimeoutPara();
					}
					iRet = stCSNtyMulMatchingTimeoutPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSNtyMulMatchingTimeoutPara = new CSNtyMulMatchingTimeoutPara();
					iRet = stCSNtyMulMatchingTimeoutPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMULCANCLEMATCHING:
				if (VERSION_stCSReqMulCancleMatchingPara <= cutVer)
				{
					if (null == stCSReqMulCancleMatchingPara)
					{
						stCSReqMulCancleMatchingPara = new CSReqMulCancleMatchingPara();
					}
					iRet = stCSReqMulCancleMatchingPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqMulCancleMatchingPara = new CSReqMulCancleMatchingPara();
					iRet = stCSReqMulCancleMatchingPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMULCANCLEMATCHING:
				if (VERSION_stCSResMulCancleMatchingPara <= cutVer)
				{
					if (null == stCSResMulCancleMatchingPara)
					{
						stCSResMulCancleMatchingPara = new CSResMulCancleMatchingPara();
					}
					iRet = stCSResMulCancleMatchingPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResMulCancleMatchingPara = new CSResMulCancleMatchingPara();
					iRet = stCSResMulCancleMatchingPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYCOMMODITY:
				if (null == stReqBuyCommodityPara)
				{
					stReqBuyCommodityPara = new CSReqBuyCommodityPara();
				}
				iRet = stReqBuyCommodityPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYCOMMODITY:
				if (null == stResBuyCommodityPara)
				{
					stResBuyCommodityPara = new CSResBuyCommodityPara();
				}
				iRet = stResBuyCommodityPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQIAPRECHARGE:
				if (null == stReqIapRechargePara)
				{
					stReqIapRechargePara = new CSReqIapRechargePara();
				}
				iRet = stReqIapRechargePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESIAPRECHARGE:
				if (null == stResIapRechargePara)
				{
					stResIapRechargePara = new CSResIapRechargePara();
				}
				iRet = stResIapRechargePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYGIFTPACKAGE:
				if (VERSION_stReqBuyGiftPackagePara <= cutVer)
				{
					if (null == stReqBuyGiftPackagePara)
					{
						stReqBuyGiftPackagePara = new CSReqBuyGiftPackagePara();
					}
					iRet = stReqBuyGiftPackagePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqBuyGiftPackagePara = new CSReqBuyGiftPackagePara();
					iRet = stReqBuyGiftPackagePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYGIFTPACKAGE:
				if (VERSION_stResBuyGiftPackagePara <= cutVer)
				{
					if (null == stResBuyGiftPackagePara)
					{
						stResBuyGiftPackagePara = new CSResBuyGiftPackagePara();
					}
					iRet = stResBuyGiftPackagePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResBuyGiftPackagePara = new CSResBuyGiftPackagePara();
					iRet = stResBuyGiftPackagePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQVEHICLEEXCHANGE:
				if (VERSION_stReqVehicleExchangePara <= cutVer)
				{
					if (null == stReqVehicleExchangePara)
					{
						stReqVehicleExchangePara = new CSReqVehicleExchangePara();
					}
					iRet = stReqVehicleExchangePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqVehicleExchangePara = new CSReqVehicleExchangePara();
					iRet = stReqVehicleExchangePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESVEHICLEEXCHANGE:
				if (VERSION_stResVehicleExchangePara <= cutVer)
				{
					if (null == stResVehicleExchangePara)
					{
						stResVehicleExchangePara = new CSResVehicleExchangePara();
					}
					iRet = stResVehicleExchangePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResVehicleExchangePara = new CSResVehicleExchangePara();
					iRet = stResVehicleExchangePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUSEITEM:
				if (null == stReqUseItemPara)
				{
					stReqUseItemPara = new CSReqUseItemPara();
				}
				iRet = stReqUseItemPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUSEITEM:
				if (null == stResUseItemPara)
				{
					stResUseItemPara = new CSResUseItemPara();
				}
				iRet = stResUseItemPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEWEAPON:
				if (VERSION_stReqUpgradeWeaponPara <= cutVer)
				{
					if (null == stReqUpgradeWeaponPara)
					{
						stReqUpgradeWeaponPara = new CSReqUpgradeWeaponPara();
					}
					iRet = stReqUpgradeWeaponPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqUpgradeWeaponPara = new CSReqUpgradeWeaponPara();
					iRet = stReqUpgradeWeaponPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEWEAPON:
				if (VERSION_stResUpgradeWeaponPara <= cutVer)
				{
					if (null == stResUpgradeWeaponPara)
					{
						stResUpgradeWeaponPara = new CSResUpgradeWeaponPara();
					}
					iRet = stResUpgradeWeaponPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResUpgradeWeaponPara = new CSResUpgradeWeaponPara();
					iRet = stResUpgradeWeaponPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEJEWEL:
				if (VERSION_stCSReqUpgradeJewelPara <= cutVer)
				{
					if (null == stCSReqUpgradeJewelPara)
					{
						stCSReqUpgradeJewelPara = new CSReqUpgradeJewelPara();
					}
					iRet = stCSReqUpgradeJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUpgradeJewelPara = new CSReqUpgradeJewelPara();
					iRet = stCSReqUpgradeJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEJEWEL:
				if (VERSION_stCSResUpgradeJewelPara <= cutVer)
				{
					if (null == stCSResUpgradeJewelPara)
					{
						stCSResUpgradeJewelPara = new CSResUpgradeJewelPara();
					}
					iRet = stCSResUpgradeJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUpgradeJewelPara = new CSResUpgradeJewelPara();
					iRet = stCSResUpgradeJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEJEWEL:
				if (VERSION_stCSReqAdvanceJewelPara <= cutVer)
				{
					if (null == stCSReqAdvanceJewelPara)
					{
						stCSReqAdvanceJewelPara = new CSReqAdvanceJewelPara();
					}
					iRet = stCSReqAdvanceJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqAdvanceJewelPara = new CSReqAdvanceJewelPara();
					iRet = stCSReqAdvanceJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEJEWEL:
				if (VERSION_stCSResAdvanceJewelPara <= cutVer)
				{
					if (null == stCSResAdvanceJewelPara)
					{
						stCSResAdvanceJewelPara = new CSResAdvanceJewelPara();
					}
					iRet = stCSResAdvanceJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResAdvanceJewelPara = new CSResAdvanceJewelPara();
					iRet = stCSResAdvanceJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMOUNTJEWEL:
				if (VERSION_stCSReqMountJewelPara <= cutVer)
				{
					if (null == stCSReqMountJewelPara)
					{
						stCSReqMountJewelPara = new CSReqMountJewelPara();
					}
					iRet = stCSReqMountJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqMountJewelPara = new CSReqMountJewelPara();
					iRet = stCSReqMountJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMOUNTJEWEL:
				if (VERSION_stCSResMountJewelPara <= cutVer)
				{
					if (null == stCSResMountJewelPara)
					{
						stCSResMountJewelPara = new CSResMountJewelPara();
					}
					iRet = stCSResMountJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResMountJewelPara = new CSResMountJewelPara();
					iRet = stCSResMountJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTAKEOFFJEWEL:
				if (VERSION_stCSReqTakeOffJewelPara <= cutVer)
				{
					if (null == stCSReqTakeOffJewelPara)
					{
						stCSReqTakeOffJewelPara = new CSReqTakeOffJewelPara();
					}
					iRet = stCSReqTakeOffJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqTakeOffJewelPara = new CSReqTakeOffJewelPara();
					iRet = stCSReqTakeOffJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTAKEOFFJEWEL:
				if (VERSION_stCSResTakeOffJewelPara <= cutVer)
				{
					if (null == stCSResTakeOffJewelPara)
					{
						stCSResTakeOffJewelPara = new CSResTakeOffJewelPara();
					}
					iRet = stCSResTakeOffJewelPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResTakeOffJewelPara = new CSResTakeOffJewelPara();
					iRet = stCSResTakeOffJewelPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQPUNCH:
				if (VERSION_stCSReqPunchPara <= cutVer)
				{
					if (null == stCSReqPunchPara)
					{
						stCSReqPunchPara = new CSReqPunchPara();
					}
					iRet = stCSReqPunchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqPunchPara = new CSReqPunchPara();
					iRet = stCSReqPunchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESPUNCH:
				if (VERSION_stCSResPunchPara <= cutVer)
				{
					if (null == stCSResPunchPara)
					{
						stCSResPunchPara = new CSResPunchPara();
					}
					iRet = stCSResPunchPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResPunchPara = new CSResPunchPara();
					iRet = stCSResPunchPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRESETANDLOCKJEWELATTRI:
				if (VERSION_stCSReqResetAndLockJewelAttriPara <= cutVer)
				{
					if (null == stCSReqResetAndLockJewelAttriPara)
					{
						stCSReqResetAndLockJewelAttriPara = new CSReqResetAndLockJewelAttriPara();
					}
					iRet = stCSReqResetAndLockJewelAttriPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqResetAndLockJewelAttriPara = new CSReqResetAndLockJewelAttriPara();
					iRet = stCSReqResetAndLockJewelAttriPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRESETANDLOCKJEWELATTRI:
				if (VERSION_stCSResResetAndLockJewelAttriPara <= cutVer)
				{
					if (null == stCSResResetAndLockJewelAttriPara)
					{
						stCSResResetAndLockJewelAttriPara = new CSResResetAndLockJewelAttriPara();
					}
					iRet = stCSResResetAndLockJewelAttriPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResResetAndLockJewelAttriPara = new CSResResetAndLockJewelAttriPara();
					iRet = stCSResResetAndLockJewelAttriPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETJEWELMATERIALPRICECFG:
				if (VERSION_stCSReqGetJewelMaterialPriceCfgPara <= cutVer)
				{
					if (null == stCSReqGetJewelMaterialPriceCfgPara)
					{
						stCSReqGetJewelMaterialPriceCfgPara = new CSReqGetJewelMaterialPriceCfgPara();
					}
					iRet = stCSReqGetJewelMaterialPriceCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetJewelMaterialPriceCfgPara = new CSReqGetJewelMaterialPriceCfgPara();
					iRet = stCSReqGetJewelMaterialPriceCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETJEWELMATERIALPRICECFG:
				if (VERSION_stCSResGetJewelMaterialPriceCfgPara <= cutVer)
				{
					if (null == stCSResGetJewelMaterialPriceCfgPara)
					{
						stCSResGetJewelMaterialPriceCfgPara = new CSResGetJewelMaterialPriceCfgPara();
					}
					iRet = stCSResGetJewelMaterialPriceCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetJewelMaterialPriceCfgPara = new CSResGetJewelMaterialPriceCfgPara();
					iRet = stCSResGetJewelMaterialPriceCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSELLJEWELMATERIAL:
				if (VERSION_stCSReqSellJewelMaterialPara <= cutVer)
				{
					if (null == stCSReqSellJewelMaterialPara)
					{
						stCSReqSellJewelMaterialPara = new CSReqSellJewelMaterialPara();
					}
					iRet = stCSReqSellJewelMaterialPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqSellJewelMaterialPara = new CSReqSellJewelMaterialPara();
					iRet = stCSReqSellJewelMaterialPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSELLJEWELMATERIAL:
				if (VERSION_stCSResSellJewelMaterialPara <= cutVer)
				{
					if (null == stCSResSellJewelMaterialPara)
					{
						stCSResSellJewelMaterialPara = new CSResSellJewelMaterialPara();
					}
					iRet = stCSResSellJewelMaterialPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResSellJewelMaterialPara = new CSResSellJewelMaterialPara();
					iRet = stCSResSellJewelMaterialPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEFIRE:
				if (VERSION_stCSReqUpGradeFirePara <= cutVer)
				{
					if (null == stCSReqUpGradeFirePara)
					{
						stCSReqUpGradeFirePara = new CSReqUpGradeFirePara();
					}
					iRet = stCSReqUpGradeFirePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUpGradeFirePara = new CSReqUpGradeFirePara();
					iRet = stCSReqUpGradeFirePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEFIRE:
				if (VERSION_stCSResUpGradeFirePara <= cutVer)
				{
					if (null == stCSResUpGradeFirePara)
					{
						stCSResUpGradeFirePara = new CSResUpGradeFirePara();
					}
					iRet = stCSResUpGradeFirePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUpGradeFirePara = new CSResUpGradeFirePara();
					iRet = stCSResUpGradeFirePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFIREEXPLOREPOINT:
				if (VERSION_stCSReqGetFireExplorePointPara <= cutVer)
				{
					if (null == stCSReqGetFireExplorePointPara)
					{
						stCSReqGetFireExplorePointPara = new CSReqGetFireExplorePointPara();
					}
					iRet = stCSReqGetFireExplorePointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetFireExplorePointPara = new CSReqGetFireExplorePointPara();
					iRet = stCSReqGetFireExplorePointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFIREEXPLOREPOINT:
				if (VERSION_stCSResGetFireExplorePointPara <= cutVer)
				{
					if (null == stCSResGetFireExplorePointPara)
					{
						stCSResGetFireExplorePointPara = new CSResGetFireExplorePointPara();
					}
					iRet = stCSResGetFireExplorePointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetFireExplorePointPara = new CSResGetFireExplorePointPara();
					iRet = stCSResGetFireExplorePointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXPLOREFIREFRAG:
				if (VERSION_stCSReqExploreFireFragPara <= cutVer)
				{
					if (null == stCSReqExploreFireFragPara)
					{
						stCSReqExploreFireFragPara = new CSReqExploreFireFragPara();
					}
					iRet = stCSReqExploreFireFragPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqExploreFireFragPara = new CSReqExploreFireFragPara();
					iRet = stCSReqExploreFireFragPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXPLOREFIREFRAG:
				if (VERSION_stCSResExploreFireFragPara <= cutVer)
				{
					if (null == stCSResExploreFireFragPara)
					{
						stCSResExploreFireFragPara = new CSResExploreFireFragPara();
					}
					iRet = stCSResExploreFireFragPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResExploreFireFragPara = new CSResExploreFireFragPara();
					iRet = stCSResExploreFireFragPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYTCARPART:
				if (VERSION_stCSReqBuyTCarPartPara <= cutVer)
				{
					if (null == stCSReqBuyTCarPartPara)
					{
						stCSReqBuyTCarPartPara = new CSReqBuyTCarPartPara();
					}
					iRet = stCSReqBuyTCarPartPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqBuyTCarPartPara = new CSReqBuyTCarPartPara();
					iRet = stCSReqBuyTCarPartPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYTCARPART:
				if (VERSION_stCSResBuyTCarPartPara <= cutVer)
				{
					if (null == stCSResBuyTCarPartPara)
					{
						stCSResBuyTCarPartPara = new CSResBuyTCarPartPara();
					}
					iRet = stCSResBuyTCarPartPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResBuyTCarPartPara = new CSResBuyTCarPartPara();
					iRet = stCSResBuyTCarPartPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSELLDRIFTCAR:
				if (VERSION_stCSReqSellDriftCarPara <= cutVer)
				{
					if (null == stCSReqSellDriftCarPara)
					{
						stCSReqSellDriftCarPara = new CSReqSellDriftCarPara();
					}
					iRet = stCSReqSellDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqSellDriftCarPara = new CSReqSellDriftCarPara();
					iRet = stCSReqSellDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSELLDRIFTCAR:
				if (VERSION_stCSResSellDriftCarPara <= cutVer)
				{
					if (null == stCSResSellDriftCarPara)
					{
						stCSResSellDriftCarPara = new CSResSellDriftCarPara();
					}
					iRet = stCSResSellDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResSellDriftCarPara = new CSResSellDriftCarPara();
					iRet = stCSResSellDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETDRIFTCARDEPOSE:
				if (VERSION_stCSReqGetDriftCarDeposePara <= cutVer)
				{
					if (null == stCSReqGetDriftCarDeposePara)
					{
						stCSReqGetDriftCarDeposePara = new CSReqGetDriftCarDeposePara();
					}
					iRet = stCSReqGetDriftCarDeposePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetDriftCarDeposePara = new CSReqGetDriftCarDeposePara();
					iRet = stCSReqGetDriftCarDeposePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETDRIFTCARDEPOSE:
				if (VERSION_stCSResGetDriftCarDeposePara <= cutVer)
				{
					if (null == stCSResGetDriftCarDeposePara)
					{
						stCSResGetDriftCarDeposePara = new CSResGetDriftCarDeposePara();
					}
					iRet = stCSResGetDriftCarDeposePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetDriftCarDeposePara = new CSResGetDriftCarDeposePara();
					iRet = stCSResGetDriftCarDeposePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTCONSUME:
				if (VERSION_stCSReqDriftConsumePara <= cutVer)
				{
					if (null == stCSReqDriftConsumePara)
					{
						stCSReqDriftConsumePara = new CSReqDriftConsumePara();
					}
					iRet = stCSReqDriftConsumePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqDriftConsumePara = new CSReqDriftConsumePara();
					iRet = stCSReqDriftConsumePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTCONSUME:
				if (VERSION_stCSResDriftConsumePara <= cutVer)
				{
					if (null == stCSResDriftConsumePara)
					{
						stCSResDriftConsumePara = new CSResDriftConsumePara();
					}
					iRet = stCSResDriftConsumePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResDriftConsumePara = new CSResDriftConsumePara();
					iRet = stCSResDriftConsumePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDLIST:
				if (null == stReqGetFriendListPara)
				{
					stReqGetFriendListPara = new CSReqGetFriendListPara();
				}
				iRet = stReqGetFriendListPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDLIST:
				if (null == stResGetFriendListPara)
				{
					stResGetFriendListPara = new CSResGetFriendListPara();
				}
				iRet = stResGetFriendListPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDCHALLENGEINFO:
				if (null == stReqGetFriendChallengeInfoPara)
				{
					stReqGetFriendChallengeInfoPara = new CSReqGetFriendChallengeInfoPara();
				}
				iRet = stReqGetFriendChallengeInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDCHALLENGEINFO:
				if (null == stResGetFriendChallengeInfoPara)
				{
					stResGetFriendChallengeInfoPara = new CSResGetFriendChallengeInfoPara();
				}
				iRet = stResGetFriendChallengeInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELFRIENDCHALLENGEINFO:
				if (null == stReqDelFriendChallengeInfoPara)
				{
					stReqDelFriendChallengeInfoPara = new CSReqDelFriendChallengeInfoPara();
				}
				iRet = stReqDelFriendChallengeInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELFRIENDCHALLENGEINFO:
				if (null == stResDelFriendChallengeInfoPara)
				{
					stResDelFriendChallengeInfoPara = new CSResDelFriendChallengeInfoPara();
				}
				iRet = stResDelFriendChallengeInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDFRIENDTIREGIFT:
				if (VERSION_stReqSendFriendTireGiftPara <= cutVer)
				{
					if (null == stReqSendFriendTireGiftPara)
					{
						stReqSendFriendTireGiftPara = new CSReqSendFriendTireGiftPara();
					}
					iRet = stReqSendFriendTireGiftPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqSendFriendTireGiftPara = new CSReqSendFriendTireGiftPara();
					iRet = stReqSendFriendTireGiftPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDFRIENDTIREGIFT:
				if (null == stResSendFriendTireGiftPara)
				{
					stResSendFriendTireGiftPara = new CSResSendFriendTireGiftPara();
				}
				iRet = stResSendFriendTireGiftPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETINVITATIONINFO:
				if (null == stReqFriendGetInvitationInfoPara)
				{
					stReqFriendGetInvitationInfoPara = new CSReqFriendGetInvitationInfoPara();
				}
				iRet = stReqFriendGetInvitationInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETINVITATIONINFO:
				if (null == stResFriendGetInvitationInfoPara)
				{
					stResFriendGetInvitationInfoPara = new CSResFriendGetInvitationInfoPara();
				}
				iRet = stResFriendGetInvitationInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETINVITATIONAWARD:
				if (null == stReqFriendGetInvitationAwardPara)
				{
					stReqFriendGetInvitationAwardPara = new CSReqFriendGetInvitationAwardPara();
				}
				iRet = stReqFriendGetInvitationAwardPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETINVITATIONAWARD:
				if (null == stResFriendGetInvitationAwardPara)
				{
					stResFriendGetInvitationAwardPara = new CSResFriendGetInvitationAwardPara();
				}
				iRet = stResFriendGetInvitationAwardPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDCLEARLASTWEEKRANK:
				if (null == stReqFriendClearLastWeekRankPara)
				{
					stReqFriendClearLastWeekRankPara = new CSReqFriendClearLastWeekRankPara();
				}
				iRet = stReqFriendClearLastWeekRankPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDCLEARLASTWEEKRANK:
				if (null == stResFriendClearLastWeekRankPara)
				{
					stResFriendClearLastWeekRankPara = new CSResFriendClearLastWeekRankPara();
				}
				iRet = stResFriendClearLastWeekRankPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDGETFUND:
				if (null == stReqFriendGetFundPara)
				{
					stReqFriendGetFundPara = new CSReqFriendGetFundPara();
				}
				iRet = stReqFriendGetFundPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDGETFUND:
				if (null == stResFriendGetFundPara)
				{
					stResFriendGetFundPara = new CSResFriendGetFundPara();
				}
				iRet = stResFriendGetFundPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQFRIENDRELAYBIND:
				if (VERSION_stReqFriendRelayBindPara <= cutVer)
				{
					if (null == stReqFriendRelayBindPara)
					{
						stReqFriendRelayBindPara = new CSReqFriendRelayBindPara();
					}
					iRet = stReqFriendRelayBindPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqFriendRelayBindPara = new CSReqFriendRelayBindPara();
					iRet = stReqFriendRelayBindPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESFRIENDRELAYBIND:
				if (VERSION_stResFriendRelayBindPara <= cutVer)
				{
					if (null == stResFriendRelayBindPara)
					{
						stResFriendRelayBindPara = new CSResFriendRelayBindPara();
					}
					iRet = stResFriendRelayBindPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResFriendRelayBindPara = new CSResFriendRelayBindPara();
					iRet = stResFriendRelayBindPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDRELAYINFO:
				if (VERSION_stReqGetFriendRelayInfoPara <= cutVer)
				{
					if (null == stReqGetFriendRelayInfoPara)
					{
						stReqGetFriendRelayInfoPara = new CSReqGetFriendRelayInfoPara();
					}
					iRet = stReqGetFriendRelayInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetFriendRelayInfoPara = new CSReqGetFriendRelayInfoPara();
					iRet = stReqGetFriendRelayInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDRELAYINFO:
				if (VERSION_stResGetFriendRelayInfoPara <= cutVer)
				{
					if (null == stResGetFriendRelayInfoPara)
					{
						stResGetFriendRelayInfoPara = new CSResGetFriendRelayInfoPara();
					}
					iRet = stResGetFriendRelayInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetFriendRelayInfoPara = new CSResGetFriendRelayInfoPara();
					iRet = stResGetFriendRelayInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADDINGAMEFRIEND:
				if (VERSION_stCSReqAddInGameFriendPara <= cutVer)
				{
					if (null == stCSReqAddInGameFriendPara)
					{
						stCSReqAddInGameFriendPara = new CSReqAddInGameFriendPara();
					}
					iRet = stCSReqAddInGameFriendPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqAddInGameFriendPara = new CSReqAddInGameFriendPara();
					iRet = stCSReqAddInGameFriendPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADDINGAMEFRIEND:
				if (VERSION_stCSResAddInGameFriendPara <= cutVer)
				{
					if (null == stCSResAddInGameFriendPara)
					{
						stCSResAddInGameFriendPara = new CSResAddInGameFriendPara();
					}
					iRet = stCSResAddInGameFriendPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResAddInGameFriendPara = new CSResAddInGameFriendPara();
					iRet = stCSResAddInGameFriendPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQFEEDBACKADDINGAMEFRIEND:
				if (VERSION_stCSReqFeedBackAddInGameFriendPara <= cutVer)
				{
					if (null == stCSReqFeedBackAddInGameFriendPara)
					{
						stCSReqFeedBackAddInGameFriendPara = new CSReqFeedBackAddInGameFriendPara();
					}
					iRet = stCSReqFeedBackAddInGameFriendPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqFeedBackAddInGameFriendPara = new CSReqFeedBackAddInGameFriendPara();
					iRet = stCSReqFeedBackAddInGameFriendPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESFEEDBACKADDINGAMEFRIEND:
				if (VERSION_stCSResFeedBackAddInGameFriendPara <= cutVer)
				{
					if (null == stCSResFeedBackAddInGameFriendPara)
					{
						stCSResFeedBackAddInGameFriendPara = new CSResFeedBackAddInGameFriendPara();
					}
					iRet = stCSResFeedBackAddInGameFriendPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResFeedBackAddInGameFriendPara = new CSResFeedBackAddInGameFriendPara();
					iRet = stCSResFeedBackAddInGameFriendPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELETEINGAMEFRIEND:
				if (VERSION_stCSReqDeleteInGameFriendPara <= cutVer)
				{
					if (null == stCSReqDeleteInGameFriendPara)
					{
						stCSReqDeleteInGameFriendPara = new CSReqDeleteInGameFriendPara();
					}
					iRet = stCSReqDeleteInGameFriendPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqDeleteInGameFriendPara = new CSReqDeleteInGameFriendPara();
					iRet = stCSReqDeleteInGameFriendPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELETEINGAMEFRIEND:
				if (VERSION_stCSResDeleteInGameFriendPara <= cutVer)
				{
					if (null == stCSResDeleteInGameFriendPara)
					{
						stCSResDeleteInGameFriendPara = new CSResDeleteInGameFriendPara();
					}
					iRet = stCSResDeleteInGameFriendPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResDeleteInGameFriendPara = new CSResDeleteInGameFriendPara();
					iRet = stCSResDeleteInGameFriendPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDSTATE:
				if (VERSION_stCSReqGetFriendState <= cutVer)
				{
					if (null == stCSReqGetFriendState)
					{
						stCSReqGetFriendState = new CSReqGetFriendState();
					}
					iRet = stCSReqGetFriendState.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetFriendState = new CSReqGetFriendState();
					iRet = stCSReqGetFriendState.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDSTATE:
				if (VERSION_stCSResGetFriendState <= cutVer)
				{
					if (null == stCSResGetFriendState)
					{
						stCSResGetFriendState = new CSResGetFriendState();
					}
					iRet = stCSResGetFriendState.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetFriendState = new CSResGetFriendState();
					iRet = stCSResGetFriendState.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETRECOMMENDFRIENDS:
				if (VERSION_stCSReqGetRecommendFriendsPara <= cutVer)
				{
					if (null == stCSReqGetRecommendFriendsPara)
					{
						stCSReqGetRecommendFriendsPara = new CSReqGetRecommendFriendsPara();
					}
					iRet = stCSReqGetRecommendFriendsPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetRecommendFriendsPara = new CSReqGetRecommendFriendsPara();
					iRet = stCSReqGetRecommendFriendsPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETRECOMMENDFRIENDS:
				if (VERSION_stCSResGetRecommendFriendsPara <= cutVer)
				{
					if (null == stCSResGetRecommendFriendsPara)
					{
						stCSResGetRecommendFriendsPara = new CSResGetRecommendFriendsPara();
					}
					iRet = stCSResGetRecommendFriendsPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetRecommendFriendsPara = new CSResGetRecommendFriendsPara();
					iRet = stCSResGetRecommendFriendsPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREFITVEHICLE:
				if (null == stReqRefitVehiclePara)
				{
					stReqRefitVehiclePara = new CSReqRefitVehiclePara();
				}
				iRet = stReqRefitVehiclePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESREFITVEHICLE:
				if (null == stResRefitVehiclePara)
				{
					stResRefitVehiclePara = new CSResRefitVehiclePara();
				}
				iRet = stResRefitVehiclePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEVEHICLE:
				if (null == stReqUpgradeVehiclePara)
				{
					stReqUpgradeVehiclePara = new CSReqUpgradeVehiclePara();
				}
				iRet = stReqUpgradeVehiclePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEVEHICLE:
				if (null == stResUpgradeVehiclePara)
				{
					stResUpgradeVehiclePara = new CSResUpgradeVehiclePara();
				}
				iRet = stResUpgradeVehiclePara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLEACTIVITYINFO:
				if (VERSION_stReqGetVehicleActivityInfoPara <= cutVer)
				{
					if (null == stReqGetVehicleActivityInfoPara)
					{
						stReqGetVehicleActivityInfoPara = new CSReqGetVehicleActivityInfoPara();
					}
					iRet = stReqGetVehicleActivityInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetVehicleActivityInfoPara = new CSReqGetVehicleActivityInfoPara();
					iRet = stReqGetVehicleActivityInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLEACTIVITYINFO:
				if (VERSION_stResGetVehicleActivityInfoPara <= cutVer)
				{
					if (null == stResGetVehicleActivityInfoPara)
					{
						stResGetVehicleActivityInfoPara = new CSResGetVehicleActivityInfoPara();
					}
					iRet = stResGetVehicleActivityInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetVehicleActivityInfoPara = new CSResGetVehicleActivityInfoPara();
					iRet = stResGetVehicleActivityInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLEDEFSKILLINFO:
				if (VERSION_stCSReqGetVehicleDefSkillInfoPara <= cutVer)
				{
					if (null == stCSReqGetVehicleDefSkillInfoPara)
					{
						stCSReqGetVehicleDefSkillInfoPara = new CSReqGetVehicleDefSkillInfoPara();
					}
					iRet = stCSReqGetVehicleDefSkillInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetVehicleDefSkillInfoPara = new CSReqGetVehicleDefSkillInfoPara();
					iRet = stCSReqGetVehicleDefSkillInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLEDEFSKILLINFO:
				if (VERSION_stCSResGetVehicleDefSkillInfoPara <= cutVer)
				{
					if (null == stCSResGetVehicleDefSkillInfoPara)
					{
						stCSResGetVehicleDefSkillInfoPara = new CSResGetVehicleDefSkillInfoPara();
					}
					iRet = stCSResGetVehicleDefSkillInfoPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetVehicleDefSkillInfoPara = new CSResGetVehicleDefSkillInfoPara();
					iRet = stCSResGetVehicleDefSkillInfoPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETVEHICLECHANGEPOWERCFG:
				if (VERSION_stCSReqGetVehicleChangePowerCfgPara <= cutVer)
				{
					if (null == stCSReqGetVehicleChangePowerCfgPara)
					{
						stCSReqGetVehicleChangePowerCfgPara = new CSReqGetVehicleChangePowerCfgPara();
					}
					iRet = stCSReqGetVehicleChangePowerCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetVehicleChangePowerCfgPara = new CSReqGetVehicleChangePowerCfgPara();
					iRet = stCSReqGetVehicleChangePowerCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETVEHICLECHANGEPOWERCFG:
				if (VERSION_stCSResGetVehicleChangePowerCfgPara <= cutVer)
				{
					if (null == stCSResGetVehicleChangePowerCfgPara)
					{
						stCSResGetVehicleChangePowerCfgPara = new CSResGetVehicleChangePowerCfgPara();
					}
					iRet = stCSResGetVehicleChangePowerCfgPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetVehicleChangePowerCfgPara = new CSResGetVehicleChangePowerCfgPara();
					iRet = stCSResGetVehicleChangePowerCfgPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCHANGEPOWER:
				if (VERSION_stCSReqChangePowerPara <= cutVer)
				{
					if (null == stCSReqChangePowerPara)
					{
						stCSReqChangePowerPara = new CSReqChangePowerPara();
					}
					iRet = stCSReqChangePowerPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqChangePowerPara = new CSReqChangePowerPara();
					iRet = stCSReqChangePowerPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCHANGEPOWER:
				if (VERSION_stCSResChangePowerPara <= cutVer)
				{
					if (null == stCSResChangePowerPara)
					{
						stCSResChangePowerPara = new CSResChangePowerPara();
					}
					iRet = stCSResChangePowerPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResChangePowerPara = new CSResChangePowerPara();
					iRet = stCSResChangePowerPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSPECIALCARREFIT:
				if (VERSION_stCSReqSpecialCarRefitPara <= cutVer)
				{
					if (null == stCSReqSpecialCarRefitPara)
					{
						stCSReqSpecialCarRefitPara = new CSReqSpecialCarRefitPara();
					}
					iRet = stCSReqSpecialCarRefitPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqSpecialCarRefitPara = new CSReqSpecialCarRefitPara();
					iRet = stCSReqSpecialCarRefitPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSPECIALCARREFIT:
				if (VERSION_stCSResSpecialCarRefitPara <= cutVer)
				{
					if (null == stCSResSpecialCarRefitPara)
					{
						stCSResSpecialCarRefitPara = new CSResSpecialCarRefitPara();
					}
					iRet = stCSResSpecialCarRefitPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResSpecialCarRefitPara = new CSResSpecialCarRefitPara();
					iRet = stCSResSpecialCarRefitPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARREFIT:
				if (VERSION_stCSReqTCarRefitPara <= cutVer)
				{
					if (null == stCSReqTCarRefitPara)
					{
						stCSReqTCarRefitPara = new CSReqTCarRefitPara();
					}
					iRet = stCSReqTCarRefitPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqTCarRefitPara = new CSReqTCarRefitPara();
					iRet = stCSReqTCarRefitPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARREFIT:
				if (VERSION_stCSResTCarRefitPara <= cutVer)
				{
					if (null == stCSResTCarRefitPara)
					{
						stCSResTCarRefitPara = new CSResTCarRefitPara();
					}
					iRet = stCSResTCarRefitPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResTCarRefitPara = new CSResTCarRefitPara();
					iRet = stCSResTCarRefitPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARSKILLUPGRADE:
				if (VERSION_stCSReqTCarSkillUpgradePara <= cutVer)
				{
					if (null == stCSReqTCarSkillUpgradePara)
					{
						stCSReqTCarSkillUpgradePara = new CSReqTCarSkillUpgradePara();
					}
					iRet = stCSReqTCarSkillUpgradePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqTCarSkillUpgradePara = new CSReqTCarSkillUpgradePara();
					iRet = stCSReqTCarSkillUpgradePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARSKILLUPGRADE:
				if (VERSION_stCSResTCarSkillUpgradePara <= cutVer)
				{
					if (null == stCSResTCarSkillUpgradePara)
					{
						stCSResTCarSkillUpgradePara = new CSResTCarSkillUpgradePara();
					}
					iRet = stCSResTCarSkillUpgradePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResTCarSkillUpgradePara = new CSResTCarSkillUpgradePara();
					iRet = stCSResTCarSkillUpgradePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTCARACTIVE:
				if (VERSION_stCSReqTCarActivePara <= cutVer)
				{
					if (null == stCSReqTCarActivePara)
					{
						stCSReqTCarActivePara = new CSReqTCarActivePara();
					}
					iRet = stCSReqTCarActivePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqTCarActivePara = new CSReqTCarActivePara();
					iRet = stCSReqTCarActivePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTCARACTIVE:
				if (VERSION_stCSResTCarActivePara <= cutVer)
				{
					if (null == stCSResTCarActivePara)
					{
						stCSResTCarActivePara = new CSResTCarActivePara();
					}
					iRet = stCSResTCarActivePara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResTCarActivePara = new CSResTCarActivePara();
					iRet = stCSResTCarActivePara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGEDRIFTCAR:
				if (VERSION_stCSReqExchangeDriftCarPara <= cutVer)
				{
					if (null == stCSReqExchangeDriftCarPara)
					{
						stCSReqExchangeDriftCarPara = new CSReqExchangeDriftCarPara();
					}
					iRet = stCSReqExchangeDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqExchangeDriftCarPara = new CSReqExchangeDriftCarPara();
					iRet = stCSReqExchangeDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGEDRIFTCAR:
				if (VERSION_stCSResExchangeDriftCarPara <= cutVer)
				{
					if (null == stCSResExchangeDriftCarPara)
					{
						stCSResExchangeDriftCarPara = new CSResExchangeDriftCarPara();
					}
					iRet = stCSResExchangeDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResExchangeDriftCarPara = new CSResExchangeDriftCarPara();
					iRet = stCSResExchangeDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCARPARTS:
				if (VERSION_stCSReqUpgradeDriftCarPartsPara <= cutVer)
				{
					if (null == stCSReqUpgradeDriftCarPartsPara)
					{
						stCSReqUpgradeDriftCarPartsPara = new CSReqUpgradeDriftCarPartsPara();
					}
					iRet = stCSReqUpgradeDriftCarPartsPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUpgradeDriftCarPartsPara = new CSReqUpgradeDriftCarPartsPara();
					iRet = stCSReqUpgradeDriftCarPartsPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCARPARTS:
				if (VERSION_stCSResUpgradeDriftCarPartsPara <= cutVer)
				{
					if (null == stCSResUpgradeDriftCarPartsPara)
					{
						stCSResUpgradeDriftCarPartsPara = new CSResUpgradeDriftCarPartsPara();
					}
					iRet = stCSResUpgradeDriftCarPartsPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUpgradeDriftCarPartsPara = new CSResUpgradeDriftCarPartsPara();
					iRet = stCSResUpgradeDriftCarPartsPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEDDRIFTCARPARTS:
				if (VERSION_stCSReqAdvancedDriftCarPartsPara <= cutVer)
				{
					if (null == stCSReqAdvancedDriftCarPartsPara)
					{
						stCSReqAdvancedDriftCarPartsPara = new CSReqAdvancedDriftCarPartsPara();
					}
					iRet = stCSReqAdvancedDriftCarPartsPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqAdvancedDriftCarPartsPara = new CSReqAdvancedDriftCarPartsPara();
					iRet = stCSReqAdvancedDriftCarPartsPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEDDRIFTCARPARTS:
				if (VERSION_stCSResAdvancedDriftCarPartsPara <= cutVer)
				{
					if (null == stCSResAdvancedDriftCarPartsPara)
					{
						stCSResAdvancedDriftCarPartsPara = new CSResAdvancedDriftCarPartsPara();
					}
					iRet = stCSResAdvancedDriftCarPartsPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResAdvancedDriftCarPartsPara = new CSResAdvancedDriftCarPartsPara();
					iRet = stCSResAdvancedDriftCarPartsPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCAR:
				if (VERSION_stCSReqUpgradeDriftCarPara <= cutVer)
				{
					if (null == stCSReqUpgradeDriftCarPara)
					{
						stCSReqUpgradeDriftCarPara = new CSReqUpgradeDriftCarPara();
					}
					iRet = stCSReqUpgradeDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUpgradeDriftCarPara = new CSReqUpgradeDriftCarPara();
					iRet = stCSReqUpgradeDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCAR:
				if (VERSION_stCSResUpgradeDriftCarPara <= cutVer)
				{
					if (null == stCSResUpgradeDriftCarPara)
					{
						stCSResUpgradeDriftCarPara = new CSResUpgradeDriftCarPara();
					}
					iRet = stCSResUpgradeDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUpgradeDriftCarPara = new CSResUpgradeDriftCarPara();
					iRet = stCSResUpgradeDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQADVANCEDDRIFTCAR:
				if (VERSION_stCSReqAdvancedDriftCarPara <= cutVer)
				{
					if (null == stCSReqAdvancedDriftCarPara)
					{
						stCSReqAdvancedDriftCarPara = new CSReqAdvancedDriftCarPara();
					}
					iRet = stCSReqAdvancedDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqAdvancedDriftCarPara = new CSReqAdvancedDriftCarPara();
					iRet = stCSReqAdvancedDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESADVANCEDDRIFTCAR:
				if (VERSION_stCSResAdvancedDriftCarPara <= cutVer)
				{
					if (null == stCSResAdvancedDriftCarPara)
					{
						stCSResAdvancedDriftCarPara = new CSResAdvancedDriftCarPara();
					}
					iRet = stCSResAdvancedDriftCarPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResAdvancedDriftCarPara = new CSResAdvancedDriftCarPara();
					iRet = stCSResAdvancedDriftCarPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCOMBINEREFORMMATERIAL:
				if (VERSION_stCSReqCombineReformMaterialPara <= cutVer)
				{
					if (null == stCSReqCombineReformMaterialPara)
					{
						stCSReqCombineReformMaterialPara = new CSReqCombineReformMaterialPara();
					}
					iRet = stCSReqCombineReformMaterialPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqCombineReformMaterialPara = new CSReqCombineReformMaterialPara();
					iRet = stCSReqCombineReformMaterialPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCOMBINEREFORMMATERIAL:
				if (VERSION_stCSResCombineReformMaterialPara <= cutVer)
				{
					if (null == stCSResCombineReformMaterialPara)
					{
						stCSResCombineReformMaterialPara = new CSResCombineReformMaterialPara();
					}
					iRet = stCSResCombineReformMaterialPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResCombineReformMaterialPara = new CSResCombineReformMaterialPara();
					iRet = stCSResCombineReformMaterialPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQUPGRADEDRIFTCARSKILL:
				if (VERSION_stCSReqUpgradeDriftCarSkillPara <= cutVer)
				{
					if (null == stCSReqUpgradeDriftCarSkillPara)
					{
						stCSReqUpgradeDriftCarSkillPara = new CSReqUpgradeDriftCarSkillPara();
					}
					iRet = stCSReqUpgradeDriftCarSkillPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqUpgradeDriftCarSkillPara = new CSReqUpgradeDriftCarSkillPara();
					iRet = stCSReqUpgradeDriftCarSkillPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESUPGRADEDRIFTCARSKILL:
				if (VERSION_stCSResUpgradeDriftCarSkillPara <= cutVer)
				{
					if (null == stCSResUpgradeDriftCarSkillPara)
					{
						stCSResUpgradeDriftCarSkillPara = new CSResUpgradeDriftCarSkillPara();
					}
					iRet = stCSResUpgradeDriftCarSkillPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResUpgradeDriftCarSkillPara = new CSResUpgradeDriftCarSkillPara();
					iRet = stCSResUpgradeDriftCarSkillPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETPLAYERPOSITION:
				if (null == stReqSetPlayerPositionPara)
				{
					stReqSetPlayerPositionPara = new CSReqSetPlayerPositionPara();
				}
				iRet = stReqSetPlayerPositionPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETPLAYERPOSITION:
				if (null == stResSetPlayerPositionPara)
				{
					stResSetPlayerPositionPara = new CSResSetPlayerPositionPara();
				}
				iRet = stResSetPlayerPositionPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQDELPLAYERPOSITION:
				if (null == stReqDelPlayerPositionPara)
				{
					stReqDelPlayerPositionPara = new CSReqDelPlayerPositionPara();
				}
				iRet = stReqDelPlayerPositionPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESDELPLAYERPOSITION:
				if (null == stResDelPlayerPositionPara)
				{
					stResDelPlayerPositionPara = new CSResDelPlayerPositionPara();
				}
				iRet = stResDelPlayerPositionPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETNEARPLAYERLIST:
				if (null == stReqGetNearPlayerListPara)
				{
					stReqGetNearPlayerListPara = new CSReqGetNearPlayerListPara();
				}
				iRet = stReqGetNearPlayerListPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETNEARPLAYERLIST:
				if (null == stResGetNearPlayerListPara)
				{
					stResGetNearPlayerListPara = new CSResGetNearPlayerListPara();
				}
				iRet = stResGetNearPlayerListPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTASKLIST:
				if (null == stReqGetTaskListPara)
				{
					stReqGetTaskListPara = new CSReqGetTaskListPara();
				}
				iRet = stReqGetTaskListPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTASKLIST:
				if (null == stResGetTaskListPara)
				{
					stResGetTaskListPara = new CSResGetTaskListPara();
				}
				iRet = stResGetTaskListPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTASKAWARD:
				if (null == stReqGetTaskAwardPara)
				{
					stReqGetTaskAwardPara = new CSReqGetTaskAwardPara();
				}
				iRet = stReqGetTaskAwardPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTASKAWARD:
				if (null == stResGetTaskAwardPara)
				{
					stResGetTaskAwardPara = new CSResGetTaskAwardPara();
				}
				iRet = stResGetTaskAwardPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETACCLOGINTASKINFO:
				if (null == stReqGetAccLoginTaskInfoPara)
				{
					stReqGetAccLoginTaskInfoPara = new CSReqGetAccLoginTaskInfoPara();
				}
				iRet = stReqGetAccLoginTaskInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETACCLOGINTASKINFO:
				if (null == stResGetAccLoginTaskInfoPara)
				{
					stResGetAccLoginTaskInfoPara = new CSResGetAccLoginTaskInfoPara();
				}
				iRet = stResGetAccLoginTaskInfoPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCONTINUEDLOGINAWARD:
				if (VERSION_stReqGetContinuedLoginAwardPara <= cutVer)
				{
					if (null == stReqGetContinuedLoginAwardPara)
					{
						stReqGetContinuedLoginAwardPara = new CSReqGetContinuedLoginAwardPara();
					}
					iRet = stReqGetContinuedLoginAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetContinuedLoginAwardPara = new CSReqGetContinuedLoginAwardPara();
					iRet = stReqGetContinuedLoginAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCONTINUEDLOGINAWARD:
				if (VERSION_stResGetContinuedLoginAwardPara <= cutVer)
				{
					if (null == stResGetContinuedLoginAwardPara)
					{
						stResGetContinuedLoginAwardPara = new CSResGetContinuedLoginAwardPara();
					}
					iRet = stResGetContinuedLoginAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetContinuedLoginAwardPara = new CSResGetContinuedLoginAwardPara();
					iRet = stResGetContinuedLoginAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCONTINUEDLOGINAWARDIMPL:
				if (VERSION_stReqGetContinuedLoginAwardImplPara <= cutVer)
				{
					if (null == stReqGetContinuedLoginAwardImplPara)
					{
						stReqGetContinuedLoginAwardImplPara = new CSReqGetConLoginAwardImplPara();
					}
					iRet = stReqGetContinuedLoginAwardImplPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetContinuedLoginAwardImplPara = new CSReqGetConLoginAwardImplPara();
					iRet = stReqGetContinuedLoginAwardImplPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCONTINUEDLOGINAWARDIMPL:
				if (VERSION_stResGetContinuedLoginAwardImplPara <= cutVer)
				{
					if (null == stResGetContinuedLoginAwardImplPara)
					{
						stResGetContinuedLoginAwardImplPara = new CSResGetConLoginAwardImplPara();
					}
					iRet = stResGetContinuedLoginAwardImplPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetContinuedLoginAwardImplPara = new CSResGetConLoginAwardImplPara();
					iRet = stResGetContinuedLoginAwardImplPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMONACCLOGINAWARDIMPL:
				if (VERSION_stReqGetMonAccLoginAwardImplPara <= cutVer)
				{
					if (null == stReqGetMonAccLoginAwardImplPara)
					{
						stReqGetMonAccLoginAwardImplPara = new CSReqGetMonAccLoginAwardImplPara();
					}
					iRet = stReqGetMonAccLoginAwardImplPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetMonAccLoginAwardImplPara = new CSReqGetMonAccLoginAwardImplPara();
					iRet = stReqGetMonAccLoginAwardImplPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMONACCLOGINAWARDIMPL:
				if (VERSION_stResGetMonAccLoginAwardImplPara <= cutVer)
				{
					if (null == stResGetMonAccLoginAwardImplPara)
					{
						stResGetMonAccLoginAwardImplPara = new CSResGetMonAccLoginAwardImplPara();
					}
					iRet = stResGetMonAccLoginAwardImplPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetMonAccLoginAwardImplPara = new CSResGetMonAccLoginAwardImplPara();
					iRet = stResGetMonAccLoginAwardImplPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTRIGGLERTASKPROCESS:
				if (VERSION_stCSReqTrigglerTaskProcessPara <= cutVer)
				{
					if (null == stCSReqTrigglerTaskProcessPara)
					{
						stCSReqTrigglerTaskProcessPara = new CSReqTrigglerTaskProcessPara();
					}
					iRet = stCSReqTrigglerTaskProcessPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqTrigglerTaskProcessPara = new CSReqTrigglerTaskProcessPara();
					iRet = stCSReqTrigglerTaskProcessPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTRIGGLERTASKPROCESS:
				if (VERSION_stCSResTrigglerTaskProcessPara <= cutVer)
				{
					if (null == stCSResTrigglerTaskProcessPara)
					{
						stCSResTrigglerTaskProcessPara = new CSResTrigglerTaskProcessPara();
					}
					iRet = stCSResTrigglerTaskProcessPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResTrigglerTaskProcessPara = new CSResTrigglerTaskProcessPara();
					iRet = stCSResTrigglerTaskProcessPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETMYGUILDINFO:
				if (VERSION_stReqGetMyGuildInfo <= cutVer)
				{
					if (null == stReqGetMyGuildInfo)
					{
						stReqGetMyGuildInfo = new CSReqGetMyGuildInfo();
					}
					iRet = stReqGetMyGuildInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetMyGuildInfo = new CSReqGetMyGuildInfo();
					iRet = stReqGetMyGuildInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETMYGUILDINFO:
				if (VERSION_stResGetMyGuildInfo <= cutVer)
				{
					if (null == stResGetMyGuildInfo)
					{
						stResGetMyGuildInfo = new CSResGetMyGuildInfo();
					}
					iRet = stResGetMyGuildInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetMyGuildInfo = new CSResGetMyGuildInfo();
					iRet = stResGetMyGuildInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQENABLEMSGPUSH:
				if (VERSION_stReqEnableMsgPush <= cutVer)
				{
					if (null == stReqEnableMsgPush)
					{
						stReqEnableMsgPush = new CSReqEnableMsgPush();
					}
					iRet = stReqEnableMsgPush.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqEnableMsgPush = new CSReqEnableMsgPush();
					iRet = stReqEnableMsgPush.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESENABLEMSGPUSH:
				if (VERSION_stResEnableMsgPush <= cutVer)
				{
					if (null == stResEnableMsgPush)
					{
						stResEnableMsgPush = new CSResEnableMsgPush();
					}
					iRet = stResEnableMsgPush.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResEnableMsgPush = new CSResEnableMsgPush();
					iRet = stResEnableMsgPush.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDISABLEMSGPUSH:
				if (VERSION_stReqDisableMsgPush <= cutVer)
				{
					if (null == stReqDisableMsgPush)
					{
						stReqDisableMsgPush = new CSReqDisableMsgPush();
					}
					iRet = stReqDisableMsgPush.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqDisableMsgPush = new CSReqDisableMsgPush();
					iRet = stReqDisableMsgPush.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDISABLEMSGPUSH:
				if (VERSION_stResDisableMsgPush <= cutVer)
				{
					if (null == stResDisableMsgPush)
					{
						stResDisableMsgPush = new CSResDisableMsgPush();
					}
					iRet = stResDisableMsgPush.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResDisableMsgPush = new CSResDisableMsgPush();
					iRet = stResDisableMsgPush.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYGUILDMSG:
				if (VERSION_stNtyGuildMsg <= cutVer)
				{
					if (null == stNtyGuildMsg)
					{
						stNtyGuildMsg = new CSNtyGuildMsg();
					}
					iRet = stNtyGuildMsg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtyGuildMsg = new CSNtyGuildMsg();
					iRet = stNtyGuildMsg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCHATMSG:
				if (VERSION_stReqGetChatMsg <= cutVer)
				{
					if (null == stReqGetChatMsg)
					{
						stReqGetChatMsg = new CSReqGetChatMsg();
					}
					iRet = stReqGetChatMsg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetChatMsg = new CSReqGetChatMsg();
					iRet = stReqGetChatMsg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCHATMSG:
				if (VERSION_stResGetChatMsg <= cutVer)
				{
					if (null == stResGetChatMsg)
					{
						stResGetChatMsg = new CSResGetChatMsg();
					}
					iRet = stResGetChatMsg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetChatMsg = new CSResGetChatMsg();
					iRet = stResGetChatMsg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGUILDLIST:
				if (VERSION_stReqGetGuildList <= cutVer)
				{
					if (null == stReqGetGuildList)
					{
						stReqGetGuildList = new CSReqGetGuildList();
					}
					iRet = stReqGetGuildList.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetGuildList = new CSReqGetGuildList();
					iRet = stReqGetGuildList.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGUILDLIST:
				if (VERSION_stResGetGuildList <= cutVer)
				{
					if (null == stResGetGuildList)
					{
						stResGetGuildList = new CSResGetGuildList();
					}
					iRet = stResGetGuildList.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetGuildList = new CSResGetGuildList();
					iRet = stResGetGuildList.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQCREATEGUILD:
				if (VERSION_stReqCreateGuild <= cutVer)
				{
					if (null == stReqCreateGuild)
					{
						stReqCreateGuild = new CSReqCreateGuild();
					}
					iRet = stReqCreateGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqCreateGuild = new CSReqCreateGuild();
					iRet = stReqCreateGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESCREATEGUILD:
				if (VERSION_stResCreateGuild <= cutVer)
				{
					if (null == stResCreateGuild)
					{
						stResCreateGuild = new CSResCreateGuild();
					}
					iRet = stResCreateGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResCreateGuild = new CSResCreateGuild();
					iRet = stResCreateGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQFINDGUILD:
				if (VERSION_stReqFindGuild <= cutVer)
				{
					if (null == stReqFindGuild)
					{
						stReqFindGuild = new CSReqFindGuild();
					}
					iRet = stReqFindGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqFindGuild = new CSReqFindGuild();
					iRet = stReqFindGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESFINDGUILD:
				if (VERSION_stResFindGuild <= cutVer)
				{
					if (null == stResFindGuild)
					{
						stResFindGuild = new CSResFindGuild();
					}
					iRet = stResFindGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResFindGuild = new CSResFindGuild();
					iRet = stResFindGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQJOINGUILD:
				if (VERSION_stReqJoinGuild <= cutVer)
				{
					if (null == stReqJoinGuild)
					{
						stReqJoinGuild = new CSReqJoinGuild();
					}
					iRet = stReqJoinGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqJoinGuild = new CSReqJoinGuild();
					iRet = stReqJoinGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESJOINGUILD:
				if (VERSION_stResJoinGuild <= cutVer)
				{
					if (null == stResJoinGuild)
					{
						stResJoinGuild = new CSResJoinGuild();
					}
					iRet = stResJoinGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResJoinGuild = new CSResJoinGuild();
					iRet = stResJoinGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQAGREEJOINGUILD:
				if (VERSION_stReqAgreeJoinGuild <= cutVer)
				{
					if (null == stReqAgreeJoinGuild)
					{
						stReqAgreeJoinGuild = new CSReqAgreeJoinGuild();
					}
					iRet = stReqAgreeJoinGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqAgreeJoinGuild = new CSReqAgreeJoinGuild();
					iRet = stReqAgreeJoinGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESAGREEJOINGUILD:
				if (VERSION_stResAgreeJoinGuild <= cutVer)
				{
					if (null == stResAgreeJoinGuild)
					{
						stResAgreeJoinGuild = new CSResAgreeJoinGuild();
					}
					iRet = stResAgreeJoinGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResAgreeJoinGuild = new CSResAgreeJoinGuild();
					iRet = stResAgreeJoinGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMEMBERAPPOINT:
				if (VERSION_stReqMemberAppoint <= cutVer)
				{
					if (null == stReqMemberAppoint)
					{
						stReqMemberAppoint = new CSReqMemberAppoint();
					}
					iRet = stReqMemberAppoint.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqMemberAppoint = new CSReqMemberAppoint();
					iRet = stReqMemberAppoint.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESMEMBERAPPOINT:
				if (VERSION_stResMemberAppoint <= cutVer)
				{
					if (null == stResMemberAppoint)
					{
						stResMemberAppoint = new CSResMemberAppoint();
					}
					iRet = stResMemberAppoint.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResMemberAppoint = new CSResMemberAppoint();
					iRet = stResMemberAppoint.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQQUITGUILD:
				if (VERSION_stReqQuitGuild <= cutVer)
				{
					if (null == stReqQuitGuild)
					{
						stReqQuitGuild = new CSReqQuitGuild();
					}
					iRet = stReqQuitGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqQuitGuild = new CSReqQuitGuild();
					iRet = stReqQuitGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESQUITGUILD:
				if (VERSION_stResQuitGuild <= cutVer)
				{
					if (null == stResQuitGuild)
					{
						stResQuitGuild = new CSResQuitGuild();
					}
					iRet = stResQuitGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResQuitGuild = new CSResQuitGuild();
					iRet = stResQuitGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETGUILDINFO:
				if (VERSION_stReqSetGuildInfo <= cutVer)
				{
					if (null == stReqSetGuildInfo)
					{
						stReqSetGuildInfo = new CSReqSetGuildInfo();
					}
					iRet = stReqSetGuildInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqSetGuildInfo = new CSReqSetGuildInfo();
					iRet = stReqSetGuildInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETGUILDINFO:
				if (VERSION_stResSetGuildInfo <= cutVer)
				{
					if (null == stResSetGuildInfo)
					{
						stResSetGuildInfo = new CSResSetGuildInfo();
					}
					iRet = stResSetGuildInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResSetGuildInfo = new CSResSetGuildInfo();
					iRet = stResSetGuildInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDCHATMSG:
				if (VERSION_stReqSendChatMsg <= cutVer)
				{
					if (null == stReqSendChatMsg)
					{
						stReqSendChatMsg = new CSReqSendChatMsg();
					}
					iRet = stReqSendChatMsg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqSendChatMsg = new CSReqSendChatMsg();
					iRet = stReqSendChatMsg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDCHATMSG:
				if (VERSION_stResSendChatMsg <= cutVer)
				{
					if (null == stResSendChatMsg)
					{
						stResSendChatMsg = new CSResSendChatMsg();
					}
					iRet = stResSendChatMsg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResSendChatMsg = new CSResSendChatMsg();
					iRet = stResSendChatMsg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETBATCHNAMEPORTRAIT:
				if (VERSION_stReqGetBatchNamePortrait <= cutVer)
				{
					if (null == stReqGetBatchNamePortrait)
					{
						stReqGetBatchNamePortrait = new CSReqGetBatchNamePortrait();
					}
					iRet = stReqGetBatchNamePortrait.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetBatchNamePortrait = new CSReqGetBatchNamePortrait();
					iRet = stReqGetBatchNamePortrait.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETBATCHNAMEPORTRAIT:
				if (VERSION_stResGetBatchNamePortrait <= cutVer)
				{
					if (null == stResGetBatchNamePortrait)
					{
						stResGetBatchNamePortrait = new CSResGetBatchNamePortrait();
					}
					iRet = stResGetBatchNamePortrait.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetBatchNamePortrait = new CSResGetBatchNamePortrait();
					iRet = stResGetBatchNamePortrait.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEJOINGUILD:
				if (VERSION_stCSReqInviteJoinGuild <= cutVer)
				{
					if (null == stCSReqInviteJoinGuild)
					{
						stCSReqInviteJoinGuild = new CSReqInviteJoinGuild();
					}
					iRet = stCSReqInviteJoinGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqInviteJoinGuild = new CSReqInviteJoinGuild();
					iRet = stCSReqInviteJoinGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEJOINGUILD:
				if (VERSION_stCSResInviteJoinGuild <= cutVer)
				{
					if (null == stCSResInviteJoinGuild)
					{
						stCSResInviteJoinGuild = new CSResInviteJoinGuild();
					}
					iRet = stCSResInviteJoinGuild.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResInviteJoinGuild = new CSResInviteJoinGuild();
					iRet = stCSResInviteJoinGuild.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGUILDAWARD:
				if (VERSION_stCSReqGetGuildAward <= cutVer)
				{
					if (null == stCSReqGetGuildAward)
					{
						stCSReqGetGuildAward = new CSReqGetGuildAward();
					}
					iRet = stCSReqGetGuildAward.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetGuildAward = new CSReqGetGuildAward();
					iRet = stCSReqGetGuildAward.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGUILDAWARD:
				if (VERSION_stCSResGetGuildAward <= cutVer)
				{
					if (null == stCSResGetGuildAward)
					{
						stCSResGetGuildAward = new CSResGetGuildAward();
					}
					iRet = stCSResGetGuildAward.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetGuildAward = new CSResGetGuildAward();
					iRet = stCSResGetGuildAward.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYDRIFTCHALLNUM:
				if (VERSION_stCSReqBuyDriftChallNum <= cutVer)
				{
					if (null == stCSReqBuyDriftChallNum)
					{
						stCSReqBuyDriftChallNum = new CSReqBuyDriftChallNum();
					}
					iRet = stCSReqBuyDriftChallNum.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqBuyDriftChallNum = new CSReqBuyDriftChallNum();
					iRet = stCSReqBuyDriftChallNum.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYDRIFTCHALLNUM:
				if (VERSION_stCSResBuyDriftChallNum <= cutVer)
				{
					if (null == stCSResBuyDriftChallNum)
					{
						stCSResBuyDriftChallNum = new CSResBuyDriftChallNum();
					}
					iRet = stCSResBuyDriftChallNum.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResBuyDriftChallNum = new CSResBuyDriftChallNum();
					iRet = stCSResBuyDriftChallNum.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQTUTORIALDONE:
				if (VERSION_stCSReqTutorialDone <= cutVer)
				{
					if (null == stCSReqTutorialDone)
					{
						stCSReqTutorialDone = new CSReqTutorialDone();
					}
					iRet = stCSReqTutorialDone.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqTutorialDone = new CSReqTutorialDone();
					iRet = stCSReqTutorialDone.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESTUTORIALDONE:
				if (VERSION_stCSResTutorialDone <= cutVer)
				{
					if (null == stCSResTutorialDone)
					{
						stCSResTutorialDone = new CSResTutorialDone();
					}
					iRet = stCSResTutorialDone.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResTutorialDone = new CSResTutorialDone();
					iRet = stCSResTutorialDone.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTSTARTROUND:
				if (VERSION_stCSReqDriftStartRound <= cutVer)
				{
					if (null == stCSReqDriftStartRound)
					{
						stCSReqDriftStartRound = new CSReqDriftStartRound();
					}
					iRet = stCSReqDriftStartRound.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqDriftStartRound = new CSReqDriftStartRound();
					iRet = stCSReqDriftStartRound.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTSTARTROUND:
				if (VERSION_stCSResDriftStartRound <= cutVer)
				{
					if (null == stCSResDriftStartRound)
					{
						stCSResDriftStartRound = new CSResDriftStartRound();
					}
					iRet = stCSResDriftStartRound.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResDriftStartRound = new CSResDriftStartRound();
					iRet = stCSResDriftStartRound.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTENDROUND:
				if (VERSION_stCSReqDriftEndRound <= cutVer)
				{
					if (null == stCSReqDriftEndRound)
					{
						stCSReqDriftEndRound = new CSReqDriftEndRound();
					}
					iRet = stCSReqDriftEndRound.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqDriftEndRound = new CSReqDriftEndRound();
					iRet = stCSReqDriftEndRound.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTENDROUND:
				if (VERSION_stCSResDriftEndRound <= cutVer)
				{
					if (null == stCSResDriftEndRound)
					{
						stCSResDriftEndRound = new CSResDriftEndRound();
					}
					iRet = stCSResDriftEndRound.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResDriftEndRound = new CSResDriftEndRound();
					iRet = stCSResDriftEndRound.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQDRIFTSWEEP:
				if (VERSION_stCSReqDriftSweep <= cutVer)
				{
					if (null == stCSReqDriftSweep)
					{
						stCSReqDriftSweep = new CSReqDriftSweep();
					}
					iRet = stCSReqDriftSweep.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqDriftSweep = new CSReqDriftSweep();
					iRet = stCSReqDriftSweep.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESDRIFTSWEEP:
				if (VERSION_stCSResDriftSweep <= cutVer)
				{
					if (null == stCSResDriftSweep)
					{
						stCSResDriftSweep = new CSResDriftSweep();
					}
					iRet = stCSResDriftSweep.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResDriftSweep = new CSResDriftSweep();
					iRet = stCSResDriftSweep.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYPHYSICALPOINT:
				if (VERSION_stCSReqBuyPhysicalPointPara <= cutVer)
				{
					if (null == stCSReqBuyPhysicalPointPara)
					{
						stCSReqBuyPhysicalPointPara = new CSReqBuyPhysicalPointPara();
					}
					iRet = stCSReqBuyPhysicalPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqBuyPhysicalPointPara = new CSReqBuyPhysicalPointPara();
					iRet = stCSReqBuyPhysicalPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYPHYSICALPOINT:
				if (VERSION_stCSResBuyPhysicalPointPara <= cutVer)
				{
					if (null == stCSResBuyPhysicalPointPara)
					{
						stCSResBuyPhysicalPointPara = new CSResBuyPhysicalPointPara();
					}
					iRet = stCSResBuyPhysicalPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResBuyPhysicalPointPara = new CSResBuyPhysicalPointPara();
					iRet = stCSResBuyPhysicalPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYDRIFTLEVELUP:
				if (VERSION_stCSNtyDriftLevelUpPara <= cutVer)
				{
					if (null == stCSNtyDriftLevelUpPara)
					{
						stCSNtyDriftLevelUpPara = new CSNtyDriftLevelUpPara();
					}
					iRet = stCSNtyDriftLevelUpPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSNtyDriftLevelUpPara = new CSNtyDriftLevelUpPara();
					iRet = stCSNtyDriftLevelUpPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQRECHARGETECHNOLOGYPOINT:
				if (VERSION_stCSReqRechargeTechnologyPointPara <= cutVer)
				{
					if (null == stCSReqRechargeTechnologyPointPara)
					{
						stCSReqRechargeTechnologyPointPara = new CSReqRechargeTechnologyPointPara();
					}
					iRet = stCSReqRechargeTechnologyPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqRechargeTechnologyPointPara = new CSReqRechargeTechnologyPointPara();
					iRet = stCSReqRechargeTechnologyPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESRECHARGETECHNOLOGYPOINT:
				if (VERSION_stCSResRechargeTechnologyPointPara <= cutVer)
				{
					if (null == stCSResRechargeTechnologyPointPara)
					{
						stCSResRechargeTechnologyPointPara = new CSResRechargeTechnologyPointPara();
					}
					iRet = stCSResRechargeTechnologyPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResRechargeTechnologyPointPara = new CSResRechargeTechnologyPointPara();
					iRet = stCSResRechargeTechnologyPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYTECHNOLOGYPOINT:
				if (VERSION_stCSReqBuyTechnologyPointPara <= cutVer)
				{
					if (null == stCSReqBuyTechnologyPointPara)
					{
						stCSReqBuyTechnologyPointPara = new CSReqBuyTechnologyPointPara();
					}
					iRet = stCSReqBuyTechnologyPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqBuyTechnologyPointPara = new CSReqBuyTechnologyPointPara();
					iRet = stCSReqBuyTechnologyPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYTECHNOLOGYPOINT:
				if (VERSION_stCSResBuyTechnologyPointPara <= cutVer)
				{
					if (null == stCSResBuyTechnologyPointPara)
					{
						stCSResBuyTechnologyPointPara = new CSResBuyTechnologyPointPara();
					}
					iRet = stCSResBuyTechnologyPointPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResBuyTechnologyPointPara = new CSResBuyTechnologyPointPara();
					iRet = stCSResBuyTechnologyPointPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQBUYDRIFTSWEEPTICKET:
				if (VERSION_stCSReqBuyDriftSweepTicket <= cutVer)
				{
					if (null == stCSReqBuyDriftSweepTicket)
					{
						stCSReqBuyDriftSweepTicket = new CSReqBuyDriftSweepTicket();
					}
					iRet = stCSReqBuyDriftSweepTicket.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqBuyDriftSweepTicket = new CSReqBuyDriftSweepTicket();
					iRet = stCSReqBuyDriftSweepTicket.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESBUYDRIFTSWEEPTICKET:
				if (VERSION_stCSResBuyDriftSweepTicket <= cutVer)
				{
					if (null == stCSResBuyDriftSweepTicket)
					{
						stCSResBuyDriftSweepTicket = new CSResBuyDriftSweepTicket();
					}
					iRet = stCSResBuyDriftSweepTicket.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResBuyDriftSweepTicket = new CSResBuyDriftSweepTicket();
					iRet = stCSResBuyDriftSweepTicket.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQEXCHANGESILVERCOIN:
				if (VERSION_stCSReqExchangeSilverCoinPara <= cutVer)
				{
					if (null == stCSReqExchangeSilverCoinPara)
					{
						stCSReqExchangeSilverCoinPara = new CSReqExchangeSilverCoinPara();
					}
					iRet = stCSReqExchangeSilverCoinPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqExchangeSilverCoinPara = new CSReqExchangeSilverCoinPara();
					iRet = stCSReqExchangeSilverCoinPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESEXCHANGESILVERCOIN:
				if (VERSION_stCSResExchangeSilverCoinPara <= cutVer)
				{
					if (null == stCSResExchangeSilverCoinPara)
					{
						stCSResExchangeSilverCoinPara = new CSResExchangeSilverCoinPara();
					}
					iRet = stCSResExchangeSilverCoinPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResExchangeSilverCoinPara = new CSResExchangeSilverCoinPara();
					iRet = stCSResExchangeSilverCoinPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETGIFTCAR:
				if (VERSION_stCSReqGetGiftCar <= cutVer)
				{
					if (null == stCSReqGetGiftCar)
					{
						stCSReqGetGiftCar = new CSReqGetGiftCar();
					}
					iRet = stCSReqGetGiftCar.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetGiftCar = new CSReqGetGiftCar();
					iRet = stCSReqGetGiftCar.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETGIFTCAR:
				if (VERSION_stCSResGetGiftCar <= cutVer)
				{
					if (null == stCSResGetGiftCar)
					{
						stCSResGetGiftCar = new CSResGetGiftCar();
					}
					iRet = stCSResGetGiftCar.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetGiftCar = new CSResGetGiftCar();
					iRet = stCSResGetGiftCar.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSENDCHATINFO:
				if (VERSION_stCSReqSendChatInfo <= cutVer)
				{
					if (null == stCSReqSendChatInfo)
					{
						stCSReqSendChatInfo = new CSReqSendChatInfo();
					}
					iRet = stCSReqSendChatInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqSendChatInfo = new CSReqSendChatInfo();
					iRet = stCSReqSendChatInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSENDCHATINFO:
				if (VERSION_stCSResSendChatInfo <= cutVer)
				{
					if (null == stCSResSendChatInfo)
					{
						stCSResSendChatInfo = new CSResSendChatInfo();
					}
					iRet = stCSResSendChatInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResSendChatInfo = new CSResSendChatInfo();
					iRet = stCSResSendChatInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYCHATINFO:
				if (VERSION_stCSNtyChatInfo <= cutVer)
				{
					if (null == stCSNtyChatInfo)
					{
						stCSNtyChatInfo = new CSNtyChatInfo();
					}
					iRet = stCSNtyChatInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSNtyChatInfo = new CSNtyChatInfo();
					iRet = stCSNtyChatInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTINFO:
				if (VERSION_stCSReqReportInfo <= cutVer)
				{
					if (null == stCSReqReportInfo)
					{
						stCSReqReportInfo = new CSReqReportInfo();
					}
					iRet = stCSReqReportInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqReportInfo = new CSReqReportInfo();
					iRet = stCSReqReportInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTINFO:
				if (VERSION_stCSResReportInfo <= cutVer)
				{
					if (null == stCSResReportInfo)
					{
						stCSResReportInfo = new CSResReportInfo();
					}
					iRet = stCSResReportInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResReportInfo = new CSResReportInfo();
					iRet = stCSResReportInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQMATCHWORLDRANKING:
				if (null == stReqMatchWorldRankingPara)
				{
					stReqMatchWorldRankingPara = new CSReqMatchWorldRankingPara();
				}
				iRet = stReqMatchWorldRankingPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESMATCHWORLDRANKING:
				if (null == stResMatchWorldRankingPara)
				{
					stResMatchWorldRankingPara = new CSResMatchWorldRankingPara();
				}
				iRet = stResMatchWorldRankingPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQMATCHFRIENDLASTWORLDRANK:
				if (null == stReqMatchFriendLastWorldRankPara)
				{
					stReqMatchFriendLastWorldRankPara = new CSReqMatchFriendLastWorldRankPara();
				}
				iRet = stReqMatchFriendLastWorldRankPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_RESMATCHFRIENDLASTWORLDRANK:
				if (null == stResMatchFriendLastWorldRankPara)
				{
					stResMatchFriendLastWorldRankPara = new CSResMatchFriendLastWorldRankPara();
				}
				iRet = stResMatchFriendLastWorldRankPara.unpack(ref srcBuf, cutVer);
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEFRIENDSAWARD:
				if (VERSION_stReqInviteFriendsAwardPara <= cutVer)
				{
					if (null == stReqInviteFriendsAwardPara)
					{
						stReqInviteFriendsAwardPara = new CSReqInviteFriendsAwardPara();
					}
					iRet = stReqInviteFriendsAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqInviteFriendsAwardPara = new CSReqInviteFriendsAwardPara();
					iRet = stReqInviteFriendsAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEFRIENDSAWARD:
				if (VERSION_stResInviteFriendsAwardPara <= cutVer)
				{
					if (null == stResInviteFriendsAwardPara)
					{
						stResInviteFriendsAwardPara = new CSResInviteFriendsAwardPara();
					}
					iRet = stResInviteFriendsAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResInviteFriendsAwardPara = new CSResInviteFriendsAwardPara();
					iRet = stResInviteFriendsAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQINVITEFRIENDSAWARDDESC:
				if (VERSION_stReqInviteFriendsAwardDescPara <= cutVer)
				{
					if (null == stReqInviteFriendsAwardDescPara)
					{
						stReqInviteFriendsAwardDescPara = new CSReqInviteFriendsAwardDescPara();
					}
					iRet = stReqInviteFriendsAwardDescPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqInviteFriendsAwardDescPara = new CSReqInviteFriendsAwardDescPara();
					iRet = stReqInviteFriendsAwardDescPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESINVITEFRIENDSAWARDDESC:
				if (VERSION_stResInviteFriendsAwardDescPara <= cutVer)
				{
					if (null == stResInviteFriendsAwardDescPara)
					{
						stResInviteFriendsAwardDescPara = new CSResInviteFriendsAwardDescPara();
					}
					iRet = stResInviteFriendsAwardDescPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResInviteFriendsAwardDescPara = new CSResInviteFriendsAwardDescPara();
					iRet = stResInviteFriendsAwardDescPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTRAINTASKLIST:
				if (VERSION_stReqGetTrainTaskListPara <= cutVer)
				{
					if (null == stReqGetTrainTaskListPara)
					{
						stReqGetTrainTaskListPara = new CSReqGetTrainTaskListPara();
					}
					iRet = stReqGetTrainTaskListPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetTrainTaskListPara = new CSReqGetTrainTaskListPara();
					iRet = stReqGetTrainTaskListPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTRAINTASKLIST:
				if (VERSION_stResGetTrainTaskListPara <= cutVer)
				{
					if (null == stResGetTrainTaskListPara)
					{
						stResGetTrainTaskListPara = new CSResGetTrainTaskListPara();
					}
					iRet = stResGetTrainTaskListPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetTrainTaskListPara = new CSResGetTrainTaskListPara();
					iRet = stResGetTrainTaskListPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETTRAINTASKAWARD:
				if (VERSION_stReqGetTrainTaskAwardPara <= cutVer)
				{
					if (null == stReqGetTrainTaskAwardPara)
					{
						stReqGetTrainTaskAwardPara = new CSReqGetTrainTaskAwardPara();
					}
					iRet = stReqGetTrainTaskAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetTrainTaskAwardPara = new CSReqGetTrainTaskAwardPara();
					iRet = stReqGetTrainTaskAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETTRAINTASKAWARD:
				if (VERSION_stResGetTrainTaskAwardPara <= cutVer)
				{
					if (null == stResGetTrainTaskAwardPara)
					{
						stResGetTrainTaskAwardPara = new CSResGetTrainTaskAwardPara();
					}
					iRet = stResGetTrainTaskAwardPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetTrainTaskAwardPara = new CSResGetTrainTaskAwardPara();
					iRet = stResGetTrainTaskAwardPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_NTYTRAINTASKUPDATED:
				if (VERSION_stNtyTrainTaskUpdatedPara <= cutVer)
				{
					if (null == stNtyTrainTaskUpdatedPara)
					{
						stNtyTrainTaskUpdatedPara = new CSNtyTrainTaskUpdatedPara();
					}
					iRet = stNtyTrainTaskUpdatedPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stNtyTrainTaskUpdatedPara = new CSNtyTrainTaskUpdatedPara();
					iRet = stNtyTrainTaskUpdatedPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETCDKEYCFG:
				if (VERSION_stCSReqGetCDKeyCfg <= cutVer)
				{
					if (null == stCSReqGetCDKeyCfg)
					{
						stCSReqGetCDKeyCfg = new CSReqGetCDKeyCfg();
					}
					iRet = stCSReqGetCDKeyCfg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSReqGetCDKeyCfg = new CSReqGetCDKeyCfg();
					iRet = stCSReqGetCDKeyCfg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETCDKEYCFG:
				if (VERSION_stCSResGetCDKeyCfg <= cutVer)
				{
					if (null == stCSResGetCDKeyCfg)
					{
						stCSResGetCDKeyCfg = new CSResGetCDKeyCfg();
					}
					iRet = stCSResGetCDKeyCfg.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSResGetCDKeyCfg = new CSResGetCDKeyCfg();
					iRet = stCSResGetCDKeyCfg.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETFRIENDCHANNELID:
				if (VERSION_stReqGetFriendChannelID <= cutVer)
				{
					if (null == stReqGetFriendChannelID)
					{
						stReqGetFriendChannelID = new CSReqGetFriendChannelID();
					}
					iRet = stReqGetFriendChannelID.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetFriendChannelID = new CSReqGetFriendChannelID();
					iRet = stReqGetFriendChannelID.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETFRIENDCHANNELID:
				if (VERSION_stResGetFriendChannelID <= cutVer)
				{
					if (null == stResGetFriendChannelID)
					{
						stResGetFriendChannelID = new CSResGetFriendChannelID();
					}
					iRet = stResGetFriendChannelID.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetFriendChannelID = new CSResGetFriendChannelID();
					iRet = stResGetFriendChannelID.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETOUTGAMEFRIENDLISTBYPAGE:
				if (VERSION_stReqGetOutgameFriendListByPage <= cutVer)
				{
					if (null == stReqGetOutgameFriendListByPage)
					{
						stReqGetOutgameFriendListByPage = new CSReqGetOutgameFriendListByPage();
					}
					iRet = stReqGetOutgameFriendListByPage.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetOutgameFriendListByPage = new CSReqGetOutgameFriendListByPage();
					iRet = stReqGetOutgameFriendListByPage.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETOUTGAMEFRIENDLISTBYPAGE:
				if (VERSION_stResGetOutgameFriendListByPage <= cutVer)
				{
					if (null == stResGetOutgameFriendListByPage)
					{
						stResGetOutgameFriendListByPage = new CSResGetOutgameFriendListByPage();
					}
					iRet = stResGetOutgameFriendListByPage.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetOutgameFriendListByPage = new CSResGetOutgameFriendListByPage();
					iRet = stResGetOutgameFriendListByPage.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQGETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stReqGetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stReqGetOutgameFriendLastUpdateTime)
					{
						stReqGetOutgameFriendLastUpdateTime = new CSReqGetOutgameFriendLastUpdateTime();
					}
					iRet = stReqGetOutgameFriendLastUpdateTime.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqGetOutgameFriendLastUpdateTime = new CSReqGetOutgameFriendLastUpdateTime();
					iRet = stReqGetOutgameFriendLastUpdateTime.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESGETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stResGetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stResGetOutgameFriendLastUpdateTime)
					{
						stResGetOutgameFriendLastUpdateTime = new CSResGetOutgameFriendLastUpdateTime();
					}
					iRet = stResGetOutgameFriendLastUpdateTime.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResGetOutgameFriendLastUpdateTime = new CSResGetOutgameFriendLastUpdateTime();
					iRet = stResGetOutgameFriendLastUpdateTime.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQSETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stReqSetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stReqSetOutgameFriendLastUpdateTime)
					{
						stReqSetOutgameFriendLastUpdateTime = new CSReqSetOutgameFriendLastUpdateTime();
					}
					iRet = stReqSetOutgameFriendLastUpdateTime.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqSetOutgameFriendLastUpdateTime = new CSReqSetOutgameFriendLastUpdateTime();
					iRet = stReqSetOutgameFriendLastUpdateTime.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESSETOUTGAMEFRIENDLASTUPDATETIME:
				if (VERSION_stResSetOutgameFriendLastUpdateTime <= cutVer)
				{
					if (null == stResSetOutgameFriendLastUpdateTime)
					{
						stResSetOutgameFriendLastUpdateTime = new CSResSetOutgameFriendLastUpdateTime();
					}
					iRet = stResSetOutgameFriendLastUpdateTime.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResSetOutgameFriendLastUpdateTime = new CSResSetOutgameFriendLastUpdateTime();
					iRet = stResSetOutgameFriendLastUpdateTime.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_MULMSGHOLDER:
				if (VERSION_stCSMulMsgHolderPara <= cutVer)
				{
					if (null == stCSMulMsgHolderPara)
					{
						stCSMulMsgHolderPara = new CSMulMsgHolderPara();
					}
					iRet = stCSMulMsgHolderPara.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stCSMulMsgHolderPara = new CSMulMsgHolderPara();
					iRet = stCSMulMsgHolderPara.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_REQREPORTXGPUSHINFO:
				if (VERSION_stReqReportXgPushInfo <= cutVer)
				{
					if (null == stReqReportXgPushInfo)
					{
						stReqReportXgPushInfo = new CSReqReportXgPushInfo();
					}
					iRet = stReqReportXgPushInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stReqReportXgPushInfo = new CSReqReportXgPushInfo();
					iRet = stReqReportXgPushInfo.construct();
				}
				break;
			case (long)CSMSGIDS.CSMSGID_RESREPORTXGPUSHINFO:
				if (VERSION_stResReportXgPushInfo <= cutVer)
				{
					if (null == stResReportXgPushInfo)
					{
						stResReportXgPushInfo = new CSResReportXgPushInfo();
					}
					iRet = stResReportXgPushInfo.unpack(ref srcBuf, cutVer);
				}
				else
				{
					stResReportXgPushInfo = new CSResReportXgPushInfo();
					iRet = stResReportXgPushInfo.construct();
				}
				break;
			default:
				break;
			}
			return iRet;
		}
	}
}
