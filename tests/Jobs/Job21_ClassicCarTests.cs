using Protocol;
using Xunit;

namespace Jobs
{
    // Buy, upgrade and refit a classic car (ssVehicleData, TrophyToGoldBuyProc).
    public class Job21_ClassicCarTests : System.IDisposable
    {
        const uint CarId = 3001;

        /// <summary>
        /// The profile and vehicle list are shared static state, so this removes what the tests
        /// added. There is nothing to undo if ssGame was never created.
        /// </summary>
        public void Dispose()
        {
            if (ssGame.Instance == null) return;
            ssPlayerProfile.Instance.m_VehicleData.Remove(CarId);
            ssPlayerProfile.Instance.m_CommodityData.Remove(CarId);
            ssPlayerProfile.Instance.m_CommodityData.Remove(CarId + 1);
            ssVehicleData.m_VehicleList.Clear();
        }

        static void Owned(byte speedLevel)
        {
            NetSupport.Boot();
            var param = new SSRes.VehicleParam();
            // Enhancing from level n is priced by EnhanceGold[n]. The tests below start at speed
            // level 1, which costs 250.
            param.EnhanceGold[0] = 100; param.EnhanceGold[1] = 250;
            ssPlayerProfile.Instance.m_VehicleData[CarId] = param;
            ssVehicleData.m_VehicleList.Clear();
            ssVehicleData.AddVehicle(CarId, CarId).EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_SPEED].Value = speedLevel;
            // Clears whatever boot and AddVehicle queued, so each test sees only its own requests.
            NetSupport.Drain();
        }

        [Fact]
        public void EnhanceSpeed_SendsTheRefitRequestWhenGoldCoversTheLevel()
        {
            Owned(1);
            ssPlayerInfo.Gold = 250;
            ssVehicleData.RequestEnhanceVehicle(CarId, REFIT_TYPE.REFIT_TYPE_SPEED);
            var sent = NetSupport.Drain();
            Assert.Single(sent);
            Assert.Equal((ushort)CSMSGIDS.CSMSGID_REQ_REFITVEHICLE, sent[0].stHead.wMsgID);
            Assert.Equal(CarId, sent[0].stMsgPara.stReqRefitVehiclePara.dwVehicleID);
            Assert.Equal((byte)REFIT_TYPE.REFIT_TYPE_SPEED, sent[0].stMsgPara.stReqRefitVehiclePara.bRefitType);
        }

        [Fact]
        public void EnhanceSpeed_NothingSentWhenShortOfGoldMaxedOrNotOwned()
        {
            Owned(1);
            // One gold short of the 250 step.
            ssPlayerInfo.Gold = 249;
            ssVehicleData.RequestEnhanceVehicle(CarId, REFIT_TYPE.REFIT_TYPE_SPEED);
            // At MAX_ENHANCEGOLD_NUM there is no next price, so even ample gold sends nothing.
            Owned((byte)SSRes.VehicleParam.MAX_ENHANCEGOLD_NUM);
            ssPlayerInfo.Gold = 100000;
            ssVehicleData.RequestEnhanceVehicle(CarId, REFIT_TYPE.REFIT_TYPE_SPEED);
            // 4444 is not an owned vehicle.
            ssVehicleData.RequestEnhanceVehicle(4444, REFIT_TYPE.REFIT_TYPE_SPEED);
            Assert.Empty(NetSupport.Drain());
        }

        [Fact]
        public void RefitInfo_MovesAnOwnedCarToItsRateIdAndKeepsLevels()
        {
            Owned(0);
            var arr = new VehicleRefitArray { wVehicleRefitNum = 2 };
            arr.astVehicleRefit[0].dwVehicleID = CarId;
            arr.astVehicleRefit[0].bRate = 2;
            arr.astVehicleRefit[0].szComponentLevel[(int)REFIT_TYPE.REFIT_TYPE_NITRO] = 4;
            arr.astVehicleRefit[0].bRefitLevel = 3;
            arr.astVehicleRefit[1].dwVehicleID = 5555;                 // not owned: skipped
            ssVehicleData.SetVehicleRefitInfo(arr);

            // Rate 2 maps the car to a new id. The entry moves there, and the native id no longer
            // finds it unless the lookup passes true.
            uint mapped = ssVehicleInfo.MappingID(CarId, 2);
            Assert.NotEqual(CarId, mapped);
            Assert.Null(ssVehicleData.QueryVehicleInfo(CarId));
            ssVehicleInfo moved = ssVehicleData.QueryVehicleInfo(mapped);
            Assert.Equal(CarId, moved.NativeID);
            Assert.Equal(4, moved.EnhanceLvl[(int)REFIT_TYPE.REFIT_TYPE_NITRO].Value);
            Assert.Equal((byte)3, moved.bRefitLevel);
            Assert.Same(moved, ssVehicleData.QueryVehicleInfo(CarId, true));
            Assert.Equal(mapped, ssVehicleData.GetActualID(CarId));
            // Count 1 shows the car was moved, not copied.
            Assert.Equal(1, ssVehicleData.m_VehicleList.Count);
            Assert.Equal(0u, ssVehicleData.GetActualID(5555));
        }

        [Fact]
        public void GoldBuy_UnlocksAfterTheLimitOfRacesSinceRefresh()
        {
            NetSupport.Boot();
            ssPlayerProfile.Instance.m_CommodityData[CarId] = new SSRes.Commodity { iID = (int)CarId, iGoldGameFinishNumLimit = 10 };
            ssPlayerProfile.Instance.m_CommodityData[CarId + 1] = new SSRes.Commodity { iID = (int)CarId + 1, iGoldGameFinishNumLimit = 0 };
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            var unlocks = ssPlayerInfo.m_SelfPlayerBaseInfo.stPlayerGoldBuyUnlockInfoArray;
            unlocks.bPlayerGoldBuyUnlockInfoLen = 2;
            unlocks.astPlayerGoldBuyUnlockInfo[0].dwCommodityID = CarId;
            unlocks.astPlayerGoldBuyUnlockInfo[0].dwRefreshCurSingleGameNum = 40;
            unlocks.astPlayerGoldBuyUnlockInfo[1].dwCommodityID = CarId + 1;
            var proc = new TrophyToGoldBuyProc();

            bool Buy(uint car, uint races)
            {
                ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.dwSingleGameCount = races;
                bool gold = false;
                proc.IsGoldBuy(car, ref gold);
                return gold;
            }
            // 50 races minus 40 at the refresh is 10 races since, which meets the limit of 10. 49
            // races gives only 9.
            Assert.True(Buy(CarId, 50));
            Assert.False(Buy(CarId, 49));
            Assert.False(Buy(CarId + 1, 1000));                      // no race limit: never by gold
            Assert.False(Buy(9999, 1000));                           // not a commodity
            unlocks.bPlayerGoldBuyUnlockInfoLen = 0;
            Assert.False(Buy(CarId, 1000));                          // no unlock record
        }
    }
}
