// Gems, fire seed, lottery, shop and recharge, VIP/noble.
using System.Collections.Generic;
using Protocol;
using Tencent.iMSDK;
using UnityEngine;
using Xunit;

namespace Jobs
{
    public class Job25_GemsTests
    {
        static byte[] LevelRow(uint jewel, byte level, ulong totalExp)
        {
            System.IO.MemoryStream m = new System.IO.MemoryStream();
            System.IO.BinaryWriter w = new System.IO.BinaryWriter(m);
            w.Write(level);
            for (int i = 0; i < 18; i++) w.Write(i == 13 ? jewel : 0u);
            w.Write(0UL); w.Write(totalExp);
            return m.ToArray();
        }

        [Fact]
        public void GemLevelFollowsTheDownloadedLevelTable()
        {
            BootedGame.Game();
            BootedGame.Downloaded("JewelLvel", BootedGame.Table(89,
                LevelRow(3001, 1, 0), LevelRow(3001, 2, 100), LevelRow(3001, 3, 250)));
            GemsDataManager.ClearAllGemsData();
            GemsDataManager gems = GemsDataManager.Instance;
            try
            {
                Assert.Equal(2, gems.GetGemLevel(3001, 249));
                Assert.Equal(3, gems.GetGemLevel(3001, 250));
                Assert.Equal(1, gems.GetGemLevel(3001, 99));
                Assert.Equal(0, gems.GetGemLevel(3002, 1000));
                Assert.Equal(100UL, gems.GetGemLevelInfo(3001, 2).ullTotalExp);
            }
            finally
            {
                BootedGame.Downloaded("JewelLvel", null);
                GemsDataManager.ClearAllGemsData();
            }
        }

        [Fact]
        public void VehicleGemLevelLimitReadsTheDownloadedTableOnFirstUse()
        {
            BootedGame.Game();
            BootedGame.Downloaded("JewelVehicleJewelLvLimit", BootedGame.Table(5, new byte[] { 3, 30, 20, 10, 40 }));
            GemsDataManager kept = GemsDataManager.Instance;
            GameBoot.Set(typeof(GemsDataManager), "m_instance", null);
            try
            {
                Assert.Equal(10, GemsDataManager.Instance.GetGemVehicleLevelLimit(3, 0));
                Assert.Equal(40, GemsDataManager.Instance.GetGemVehicleLevelLimit(3, 3));
            }
            finally
            {
                BootedGame.Downloaded("JewelVehicleJewelLvLimit", null);
                GameBoot.Set(typeof(GemsDataManager), "m_instance", kept);
            }
        }

        [Fact]
        public void SlotClickedWithNoSlotSelectedStaysChecked()
        {
            BootedGame.Game();
            GemsDataManager gems = GemsDataManager.Instance;
            (GameObject receiver, byte type) = (gems.m_eventReceiver, gems.m_curSelNotchType);
            GameObject go = new GameObject("MenuGems");
            go.SetActive(false);
            MenuGems menu = go.AddComponent<MenuGems>();
            menu.m_carListItem = new PrefabCfg();
            menu.m_uiCarGemLevelLimitTips = new GameObject("LevelLimitTips");
            menu.m_uiOpenNotch = new GameObject("OpenNotch");
            go.SetActive(true);
            GameObject notch = new GameObject("Notch");
            notch.AddComponent<GemNotch>().m_bCanPunch = true;
            UICheckbox box = notch.AddComponent<UICheckbox>();
            box.SetNoNotify(true);                               // checked by the click
            try
            {
                menu.SendMessage("OnNotchSelect", notch);
                Assert.True(menu.m_uiOpenNotch.activeSelf);
                Assert.True(box.isChecked);
            }
            finally
            {
                (gems.m_eventReceiver, gems.m_curSelNotchType) = (receiver, type);
                Object.Destroy(notch);
                Object.Destroy(go);
            }
        }

        [Fact]
        public void UpgradeResourcePageListsAgainAfterTheLastResourceIsUsedUp()
        {
            ResourceList resources = new ResourceList();
            resources.Add(7);
            resources.Remove(7);
            resources.Add(8);
            Assert.Equal(new List<uint> { 8 }, resources.GetPageList());
        }
    }

    public class Job26_FireSeedTests
    {
        [Fact]
        public void UpgradeCheckWeighsLevelAndFragments()
        {
            BootedGame.Game();
            uint seed = ssFireSeedData.GetFireSeedIDByIndex(1);
            SSRes.FireSeedLevel level1 = new SSRes.FireSeedLevel { dwFireSeedID = seed, wLevel = 1, dwUpdateNeedDebrisID = 115001, dwUpdateNeedDebrisNum = 20 };
            ssPlayerProfile.Instance.m_FireSeedLevel.Add(level1);
            ssPlayerProfile.Instance.m_FireSeedMaxLevel[seed] = 3;

            FireInfo fire = new FireInfo();
            fire.dwFireID = seed;
            ssFireSeedData.FireInfoPara = new CSResGetFireInfoPara();
            ssFireSeedData.FireInfoPara.wFireNum = 1;
            ssFireSeedData.FireInfoPara.astFireInfoArray[0] = fire;
            ssItemInfo debris = new ssItemInfo(115001);
            ssItemData.m_ItemList[115001] = debris;

            fire.wFireLevel = 1;
            debris.Count = 20;
            Assert.Equal(ssFireSeedData.CanFireSeedUpdateResult.RESULT_CAN_UPDATE, ssFireSeedData.CanFireSeedUpdate(seed));
            debris.Count = 19;
            Assert.Equal(ssFireSeedData.CanFireSeedUpdateResult.RESULT_NOT_ENOUGH_DEBRIS, ssFireSeedData.CanFireSeedUpdate(seed));
            fire.wFireLevel = 0;
            Assert.Equal(ssFireSeedData.CanFireSeedUpdateResult.RESULT_OTHER, ssFireSeedData.CanFireSeedUpdate(seed));
            fire.wFireLevel = 3;
            Assert.Equal(ssFireSeedData.CanFireSeedUpdateResult.RESULT_MAX_LEVEL, ssFireSeedData.CanFireSeedUpdate(seed));
            Assert.Equal(ssFireSeedData.CanFireSeedUpdateResult.RESULT_OTHER, ssFireSeedData.CanFireSeedUpdate(seed + 1));

            ssFireSeedData.Reset();
            ssItemData.m_ItemList.Remove(115001);
            ssPlayerProfile.Instance.m_FireSeedLevel.Remove(level1);
            ssPlayerProfile.Instance.m_FireSeedMaxLevel.Remove(seed);
        }
    }

    public class Job27_LotteryTests
    {
        [Fact]
        public void DrawRequestCarriesTheVipPriceAndItsAnswerSetsTheWallet()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            ssVipData.m_VipLevel = 1;
            ssVipData.m_VipDiscount = 800;
            ssLotteryData.m_IsVipDisCount = true;
            LotteryDrawInfo draw = new LotteryDrawInfo();
            draw.bDrawNum = 10;
            draw.dwConsumeTrophy = 505;

            ssLotteryData.RequestDrawLottery(3, draw);
            ssLotteryData.RequestDrawLottery(3, draw);

            List<CSMsg> sent = BootedGame.Queued(CSMSGIDS.MSG_REQ_DRAW_LOTTERY);
            Assert.Single(sent);
            CSReqDrawLotteryPara para = sent[0].stMsgPara.stReqDrawLotteryPara;
            Assert.Equal(3, para.bType);
            Assert.Equal(10, para.stDrawInfo.bDrawNum);
            Assert.Equal(404u, para.stDrawInfo.dwConsumeTrophy);
            Assert.Equal(1, para.bVipLevel);

            CSMsg reply = GameBoot.Reply(CSMSGIDS.CSMSGID_RESDRAWLOTTERY, sent[0].stHead.wMsgSeq);
            CSResDrawLotteryPara res = reply.stMsgPara.stResDrawLotteryPara;
            (res.dwCurGold, res.dwConsumeTrophy, res.dwCurTrophy, res.dwCurLuckPoint) = (1234u, 404u, 96u, 7u);
            GameBoot.Dispatch(reply);
            Assert.Equal(new[] { 1234, 96, 7 }, new[] { ssPlayerInfo.Gold, ssPlayerInfo.Trophy, ssPlayerInfo.Point });
            ssLotteryData.RequestDrawLottery(3, draw);
            Assert.Equal(2, BootedGame.Queued(CSMSGIDS.MSG_REQ_DRAW_LOTTERY).Count);
            ssLotteryData.ResponseDrawLottery(CSMsgResult.NoError, reply);
            ssVipData.m_VipLevel = 0;
        }

        [Fact]
        public void DriftSilverDrawPaysTheDiscountedPriceOrNothing()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            CSResGetLotteryInfoPara info = new CSResGetLotteryInfoPara();
            info.bDriftLotteryInfoNum = 1;
            LotteryInfo wheel = info.astDriftLotteryInfo[0];
            wheel.bType = (byte)ENMLottery_Type.ELD_DW_ADV_WHEEL;
            wheel.dwDiscount = 900;
            wheel.stLotteryDrawInfo.dwConsumeSilver = 250;
            ssLotteryData.m_ValidLotteryInfoPara = info;

            ssPlayerInfo.dwSilverCoin = 224;
            Assert.False(ssLotteryData.RequestDwLottery(ENMLottery_Type.ELD_DW_ADV_WHEEL, ENM_LOTTERY_CONSUMEVALUE.TLT_SILVER));
            Assert.False(ssLotteryData.RequestDwLottery(ENMLottery_Type.ELD_DW_ADV_EXP, ENM_LOTTERY_CONSUMEVALUE.TLT_SILVER));
            Assert.Empty(BootedGame.Queued(CSMSGIDS.MSG_REQ_DRAW_LOTTERY));

            ssPlayerInfo.dwSilverCoin = 225;
            Assert.True(ssLotteryData.RequestDwLottery(ENMLottery_Type.ELD_DW_ADV_WHEEL, ENM_LOTTERY_CONSUMEVALUE.TLT_SILVER));
            CSReqDrawLotteryPara para = Assert.Single(BootedGame.Queued(CSMSGIDS.MSG_REQ_DRAW_LOTTERY)).stMsgPara.stReqDrawLotteryPara;
            Assert.Equal((byte)ENMLottery_Type.ELD_DW_ADV_WHEEL, para.bType);
            Assert.Equal(225u, para.stDrawInfo.dwConsumeSilver);
            Assert.Equal((byte)ENM_LOTTERY_CONSUMEVALUE.TLT_SILVER, para.bIsFreeJewelLottery);
            ssLotteryData.m_ValidLotteryInfoPara = null;
            dwMenuLottery.isLockLottery = false;
        }

        [Fact]
        public void GemDrawAffordabilityUsesTheNobleDiscount()
        {
            BootedGame.Game();
            NobleCfg cfg = new NobleCfg();
            cfg.bLevelNum = 1;
            cfg.astNobleInfo[0].bNobleLevel = 1;
            cfg.astNobleInfo[0].bJewelLotteryDiscount = 20;
            ssVipData.UpdateNobleCfg(cfg);
            LotteryDrawInfo draw = new LotteryDrawInfo();
            draw.dwConsumeGold = 100;
            ssPlayerInfo.Gold = 80;

            ssVipData.m_NobleVipLevel = 0;
            Assert.False(MenuGemLottery.CanAffordCost(draw));
            ssVipData.m_NobleVipLevel = 1;
            Assert.True(MenuGemLottery.CanAffordCost(draw));
            ssPlayerInfo.Gold = 79;
            Assert.False(MenuGemLottery.CanAffordCost(draw));
            ssVipData.m_NobleVipLevel = 0;
        }
    }

    public class Job28_ShopTests
    {
        [Fact]
        public void PayAttemptEndsUnpaid()
        {
            BootedGame.Game();
            IMResult answer = null;
            LoginInfo.Instance.SetAuthResult(new WGPlatform.AuthRet { open_id = "guest", imsdk_open_id = "guest", tokens = new WGPlatform.AuthToken[(int)WGPlatform.TokenType.eToken_Count] });
            PayManager.InitPurchase();
            PayManager.prepare();
            PayManager.ClickBuyTrophy(new ProductInfo() { ProductId = "Diamonds60", Money = "60" }, r => answer = r);

            Assert.NotNull(answer);
            Assert.NotEqual(1, answer.RetCode);
            Assert.NotEqual(0, answer.RetCode);
            LoginInfo.Instance.SetAuthResult(null);
        }

        static SSRes.Commodity Tagged(params SSRes.SaleTagType[] tags)
        {
            SSRes.Commodity c = new SSRes.Commodity();
            foreach (SSRes.SaleTagType t in tags) c.dwSaleTag |= (uint)(1UL << (int)t);
            return c;
        }

        [Fact]
        public void CommodityDiscountStacksSaleAndVip()
        {
            ssVipData.m_VipLevel = 1;
            ssVipData.m_VipDiscount = 900;
            Assert.Equal(0.8f, ssUtil.GetCommodityDiscount(Tagged(SSRes.SaleTagType.THING_CUSTOMERTHANKS80)), 3);
            Assert.Equal(0.72f, ssUtil.GetCommodityDiscount(Tagged(SSRes.SaleTagType.THING_CUSTOMERTHANKS80, SSRes.SaleTagType.THING_ALLINONE)), 3);
            Assert.Equal(0.8f, ssUtil.GetCommodityDiscount(Tagged(SSRes.SaleTagType.THING_CUSTOMERTHANKS80, SSRes.SaleTagType.THING_ALLINONE), true), 3);
            Assert.Equal(1f, ssUtil.GetCommodityDiscount(Tagged(SSRes.SaleTagType.THING_CUSTOMERTHANKS80, SSRes.SaleTagType.THING_SINGLECOMMODITY)), 3);
            ssVipData.m_VipLevel = 0;
            Assert.Equal(0.5f, ssUtil.GetCommodityDiscount(Tagged(SSRes.SaleTagType.THING_CUSTOMERTHANKS50, SSRes.SaleTagType.THING_ALLINONE)), 3);
            Assert.Equal(1f, ssUtil.GetCommodityDiscount(null), 3);
        }

        [Fact]
        public void GiftCostMultipliesPacksAndAppliesOnlyOpenDiscounts()
        {
            STOneGiftPackageCfg gift = new STOneGiftPackageCfg();
            gift.dwGiftID = 9001;
            gift.stGiftInfo.dwTrophyPrice = 50;
            gift.stGiftInfo.bPackageNum = 3;
            gift.stGiftInfo.bBuyFlagNum = 2;
            gift.stGiftInfo.astBuyFlagInfo[0].bType = (byte)ENMBUYFLAGINFOTYPE.ENMBUYFLAGINFOTYPE_DISCOUNT;
            gift.stGiftInfo.astBuyFlagInfo[0].stGiftBuyFlagInfo.bDiscount = 80;
            gift.stGiftInfo.astBuyFlagInfo[1].bType = (byte)ENMBUYFLAGINFOTYPE.ENMBUYFLAGINFOTYPE_LIMIT_DISCOUNT;
            gift.stGiftInfo.astBuyFlagInfo[1].stGiftBuyFlagInfo.stLimitDiscount.bDiscount = 50;
            STDateAndTime window = gift.stGiftInfo.astBuyFlagInfo[1].stGiftBuyFlagInfo.stLimitDiscount.stLimitTime;
            ssUtil.ServerTime = 1000000;
            ssUtil.lastUpdateSeverTime = Time.realtimeSinceStartup;
            window.dwBeginDate = 1000;
            window.dwEndDate = 2000;
            ssGiftPackageCfg.m_GiftPackageCfgList[9001] = gift;

            uint original; float price; ssGiftPackageCfg.GiftPayType payType; float discount;
            ssGiftPackageCfg.GetGiftCost(9001, out original, out price, out payType, out discount);
            Assert.Equal(150u, original);
            Assert.Equal(120f, price, 3);
            Assert.Equal(ssGiftPackageCfg.GiftPayType.GiftPayType_Trophy, payType);

            window.dwEndDate = 2000000;
            ssGiftPackageCfg.GetGiftCost(9001, out original, out price, out payType, out discount);
            Assert.Equal(60f, price, 3);

            ssGiftPackageCfg.GetGiftCost(9002, out original, out price, out payType, out discount);
            Assert.Equal(ssGiftPackageCfg.GiftPayType.GiftPayType_Invalid, payType);
            ssGiftPackageCfg.m_GiftPackageCfgList.Remove(9001);
        }

        // The shop's Buy button on a listed row: gold first, then trophies.
        [Fact]
        public void BuyPaysInGoldOnlyWhenTheVipPricedGoldIsThere()
        {
            BootedGame.Game();
            SSRes.Commodity c = Tagged(SSRes.SaleTagType.SaleTag_Vip);
            c.iGoldPrice = 250;
            ssPlayerProfile.Instance.m_CommodityData[77000001] = c;
            ssVipData.m_VipDiscount = 800;
            GameObject go = new GameObject("MenuShop");
            go.AddComponent<ItemShopRandomProc>();
            MenuShop shop = go.AddComponent<MenuShop>();
            GameBoot.Get<List<uint>>(shop, "m_ItemIDIndexList").Add(77000001);
            GameObject buy = new GameObject("Buy");
            buy.transform.parent = new GameObject("0").transform;
            BootedGame.ClearQueued();

            ssPlayerInfo.Gold = 200;
            ssVipData.m_VipLevel = 0;                            // 250 gold
            shop.SendMessage("OnBuy", buy);
            Assert.Empty(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_BUYCOMMODITY));
            ssPlayerInfo.Gold = 199;
            ssVipData.m_VipLevel = 1;                            // 200 gold
            shop.SendMessage("OnBuy", buy);
            Assert.Empty(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_BUYCOMMODITY));
            ssPlayerInfo.Gold = 200;
            shop.SendMessage("OnBuy", buy);
            CSReqBuyCommodityPara req = Assert.Single(BootedGame.Queued(CSMSGIDS.MSGID_CS_REQ_BUYCOMMODITY)).stMsgPara.stReqBuyCommodityPara;
            Assert.Equal((77000001u, (byte)ENMPAYTYPE.ENMPAYTYPE_GOLD), (req.dwCommodityID, req.bPayType));
            Assert.True(ssItemData.CanAffordCost(ENMPAYTYPE.ENMPAYTYPE_RMB, int.MaxValue));
            BootedGame.ClearQueued();
            MenuLoading.ReleaseObject();
            Object.Destroy(buy.transform.parent.gameObject);
            Object.Destroy(go);
            ssVipData.m_VipLevel = 0;
            ssPlayerProfile.Instance.m_CommodityData.Remove(77000001);
        }

        // Opening the shop while one is open replaces it; the replaced shop's destroy leaves the new one open.
        [Fact]
        public void ReopenedShopStaysOpenWhenTheOneItReplacedIsDestroyed()
        {
            BootedGame.Game();
            ssGame.UICamera = new GameObject("UICamera").AddComponent<Camera>();
            MenuShopGoldMod prefab = EnginePlayer.CreatePrefab("UI/Ieod/MenuShopGold", typeof(MenuShopGoldMod)).GetComponent<MenuShopGoldMod>();
            prefab.heartBar = EnginePlayer.CreateObject(prefab.gameObject, "Hearts", typeof(MeshFilter), typeof(HeartBar)).GetComponent<HeartBar>();
            prefab.diamondTotal = prefab.coinTotal = EnginePlayer.CreateObject(prefab.gameObject, "Total", typeof(UILabel)).GetComponent<UILabel>();

            MenuShopGoldMod.Create();
            MenuShopGoldMod second = MenuShopGoldMod.Create();
            TestEnv.Frames(2);

            Assert.Same(second, MenuShopGoldMod.Instance);
            Assert.True(second);
            MenuShopGoldMod.ReleaseObject();
            Object.Destroy(ssGame.UICamera.gameObject);
            TestEnv.Frames(1);
        }
    }

    public class Job29_VipTests
    {
        static NobleCfg Cfg()
        {
            NobleCfg cfg = new NobleCfg();
            cfg.bLevelNum = 3;
            byte[] energy = { 1, 1, 4 };
            byte[] discount = { 10, 0, 100 };
            for (int i = 0; i < 3; i++)
            {
                cfg.astNobleInfo[i].bNobleLevel = (byte)(i + 1);
                cfg.astNobleInfo[i].bBuyEnergyNum = energy[i];
                cfg.astNobleInfo[i].bJewelLotteryDiscount = discount[i];
            }
            return cfg;
        }

        [Fact]
        public void NextNobleLevelThatGrantsMoreEnergyIsNamed()
        {
            ssVipData.UpdateNobleCfg(Cfg());
            int num = 0;
            ssVipData.m_NobleVipLevel = 1;
            Assert.Equal(3u, ssVipData.GetVipID_EnergyNumAdded(ref num));
            Assert.Equal(4, num);
            ssVipData.m_NobleVipLevel = 0;
            Assert.Equal(1u, ssVipData.GetVipID_EnergyNumAdded(ref num));
            ssVipData.m_NobleVipLevel = 3;
            Assert.Equal(0u, ssVipData.GetVipID_EnergyNumAdded(ref num));
            ssVipData.m_NobleVipLevel = 0;
        }

        [Fact]
        public void DriftNobleCardLeavesNoBlankRowWhenTheSweepPrivilegeIsMissing()
        {
            BootedGame.Game();
            dwItemNobleVIP card = new GameObject("card").AddComponent<dwItemNobleVIP>();
            card.m_Detail = new GameObject("Detail");
            for (int i = 1; i <= 12; i++)
            {
                GameObject row = new GameObject("Content" + i);
                row.transform.parent = card.m_Detail.transform;
                new GameObject("Label").AddComponent<UILabel>().transform.parent = row.transform;
            }
            DriftNobleInfo info = new DriftNobleInfo();
            info.bNobleLevel = 2;
            info.dwVisibleBit = 2;                 // energy purchases only, no daily sweep
            info.bDailyBuyDriftEnergyNum = 3;

            card.Init(info);

            Transform detail = card.m_Detail.transform;
            Assert.Equal(string.Format(Localization.instance.Get("dwVIP_DailyBuyDriftEnergyNum"), 3),
                detail.Find("Content2/Label").GetComponent<UILabel>().text);
            Assert.True(detail.Find("Content2").gameObject.activeSelf);
            Assert.False(detail.Find("Content3").gameObject.activeSelf);
        }

        [Fact]
        public void NobleLotteryDiscountIgnoresZeroAndFullRates()
        {
            ssVipData.UpdateNobleCfg(Cfg());
            ssVipData.m_NobleVipLevel = 1;
            Assert.Equal(90u, ssVipData.GetNobleVIPDiscountCost(100));
            ssVipData.m_NobleVipLevel = 2;
            Assert.Equal(100u, ssVipData.GetNobleVIPDiscountCost(100));
            ssVipData.m_NobleVipLevel = 3;
            Assert.Equal(100u, ssVipData.GetNobleVIPDiscountCost(100));
            ssVipData.m_NobleVipLevel = 0;
            Assert.Equal(100u, ssVipData.GetNobleVIPDiscountCost(100));
        }
    }
}
