using Protocol;
using Xunit;

namespace Jobs
{
    // Transforming car parts and refit (ssTCarInfo).
    public class Job22_TCarTests
    {
        // Rows stored out of order: purchase 2 costs 50 gold, purchase 1 costs 20 trophies.
        static void PriceTable()
        {
            NetSupport.Boot();
            NetSupport.Drain();
            // Five purchases a day before any noble bonus.
            var cfg = new STTCarPartCfg { bNum = 2, bDailyCanBuyNum = 5, dwVersion = 31 };
            cfg.astTCarPartOneBuyCfg[0].bNO = 2; cfg.astTCarPartOneBuyCfg[0].dwConsumeGold = 50; cfg.astTCarPartOneBuyCfg[0].dwItemValue = 3;
            cfg.astTCarPartOneBuyCfg[1].bNO = 1; cfg.astTCarPartOneBuyCfg[1].dwConsumeTrophy = 20; cfg.astTCarPartOneBuyCfg[1].dwItemValue = 1;
            ssTCarInfo.m_STTCarPartCfg = cfg;
        }

        [Fact]
        public void BuyPart_SendsTheRowForTodaysNextPurchase()
        {
            PriceTable();
            // One bought today, so the next is purchase 2. It is the row with bNO 2, found by
            // number rather than by slot, since slot 1 holds the trophy row.
            ssPlayerInfo.TodayTCarPartBuyNum = 1;
            ssTCarInfo.ReqBuyTCarPart(null);
            var sent = NetSupport.Drain();
            Assert.Single(sent);
            Assert.Equal((ushort)CSMSGIDS.MSGID_CS_REQ_BUYTCARPART, sent[0].stHead.wMsgID);
            CSReqBuyTCarPartPara para = sent[0].stMsgPara.stCSReqBuyTCarPartPara;
            Assert.Equal(50u, para.dwConsumeGold);
            Assert.Equal(3u, para.dwItemValue);
            Assert.Equal(31u, para.dwVersion);
        }

        [Fact]
        public void BuyPart_NothingPastTheTableOrWithoutIt_AndNobleBonusAddsChances()
        {
            PriceTable();
            // Purchase 3 has no row, so nothing is sent.
            ssPlayerInfo.TodayTCarPartBuyNum = 2;
            ssTCarInfo.ReqBuyTCarPart(null);
            Assert.Null(ssTCarInfo.GetCurrentCarPartBuyCfg());
            ssTCarInfo.m_STTCarPartCfg = null;
            ssTCarInfo.ReqBuyTCarPart(null);
            Assert.Empty(NetSupport.Drain());
            Assert.Equal(0, ssTCarInfo.GetTotalBuyChanceNumber());

            PriceTable();
            ssVipData.m_NobleCfg = new NobleCfg { bLevelNum = 2 };
            ssVipData.m_NobleCfg.astNobleInfo[1].bAdditionalDailyBuyTCarPartNum = 3;
            ssVipData.m_NobleVipLevel = 2;
            // Noble level 2 reads astNobleInfo[1], giving 5 + 3 = 8.
            Assert.Equal(8, ssTCarInfo.GetTotalBuyChanceNumber());
            ssVipData.m_NobleVipLevel = 3;                            // above the table: no bonus
            Assert.Equal(5, ssTCarInfo.GetTotalBuyChanceNumber());
            ssVipData.m_NobleVipLevel = 0;
            Assert.Equal(5, ssTCarInfo.GetTotalBuyChanceNumber());
        }

        [Fact]
        public void Refit_SentOnlyWhenGoldAndTrophiesCoverIt()
        {
            PriceTable();
            ssPlayerInfo.Gold = 100; ssPlayerInfo.Trophy = 10;
            // Gold 101 is over the 100 held, and then trophies 11 are over the 10 held. Neither
            // request goes out.
            ssTCarInfo.ReqTCarRefit(501, 2, 101, 0);
            ssTCarInfo.ReqTCarRefit(501, 2, 0, 11);
            Assert.Empty(NetSupport.Drain());
            ssTCarInfo.ReqTCarRefit(501, 2, 100, 10);
            var sent = NetSupport.Drain();
            Assert.Single(sent);
            CSReqTCarRefitPara para = sent[0].stMsgPara.stCSReqTCarRefitPara;
            Assert.Equal(501u, para.dwVehicleID);
            Assert.Equal(2u, para.dwCurTCarLvl);
            Assert.Equal(100u, para.dwPaidGold);
            Assert.Equal(10u, para.dwPaidTrophy);
        }
    }
}
