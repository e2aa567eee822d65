using System.Collections.Generic;
using System.Linq;
using Protocol;
using Xunit;
using R = dwPlayerDriftCarMgr;

namespace Jobs
{
    // Upgrade drift cars (dwPlayerDriftCarMgr rules over the LocalConfig drift tables).
    public class Job20_DriftCarUpgradeTests
    {
        /// <summary>
        /// Car2 has a base row but no level rows, so only Car can gain levels.
        /// </summary>
        const uint Car = 100, Car2 = 200, Part = 7;

        // Car 100 (2 stars): levels 1-4 at 0/100/300/600 exp; qualities 1-3 need car levels 1/3/4.
        // Car 200 (1 star) has no level rows. Part 7: levels 1-4 at 0/1000/1600/2500 silver.
        static void LoadTables()
        {
            NetSupport.Boot();
            dwDriftCarQualityCfg.GetMaxCarQuality(0);     // first use creates the table, as in the game
            var car = new SSRes.DriftCarBase { dwCarID = Car, bStar = 2 };
            car.astCarHoleArray[0].dwPartsID = Part;
            dwDriftCarCfg.FillDriftCarData(NetSupport.Table(car, new SSRes.DriftCarBase { dwCarID = Car2, bStar = 1 }));
            // Exp is cumulative. A car at 100 exp is level 2, and needs 200 more for level 3 and
            // 500 more for level 4.
            uint[] exp = { 0, 100, 300, 600 };
            dwDriftCarLevelCfg.FillDriftCarLevelData(NetSupport.Table(exp.Select((e, i) => new SSRes.DriftCarLevel
            {
                dwCarID = Car, wCarLevel = (ushort)(i + 1), dwCurExp = e,
                stPerformAttr = new SSRes.DriftCarPerformAttr { dwTopSpeedShow = (uint)(10 * (i + 1)), dwAccelerationShow = 5 },
            }).ToArray()));
            // Quality n needs car level needLevel[n-1]: quality 2 needs level 3 and quality 3
            // needs level 4.
            ushort[] needLevel = { 1, 3, 4 };
            dwDriftCarQualityCfg.FillDriftCarQualityData(NetSupport.Table(needLevel.Select((n, i) => new SSRes.DriftCarQuality
            {
                dwCarID = Car, bCarQuality = (byte)(i + 1), wNeedLevel = n,
                stPerformAttr = new SSRes.DriftCarPerformAttr { dwTopSpeedShow = 2, dwRecoveryShow = 1 },
            }).ToArray()));
            // Silver is cumulative too. Part level 1 to 3 costs 1600 - 0, and level 2 to 3 costs
            // 1600 - 1000 = 600.
            uint[] silver = { 0, 1000, 1600, 2500 };
            dwDriftCarPartsLevelCfg.FillDriftCarPartsLevelData(NetSupport.Table(silver.Select((c, i) => new SSRes.DriftCarPartsLevel
            {
                dwPartsID = Part, wPartsLevel = (ushort)(i + 1), dwCurSilver = c,
            }).ToArray()));
            // Owned cars are static state shared by every test, so each test starts with none.
            R.ClearPlayerDriftCarData();
            // Team level 99 keeps the team cap out of the way. Silver starts at 0, so the part
            // tests set their own.
            ssPlayerInfo.dwCarTeamLv = 99;
            ssPlayerInfo.dwSilverCoin = 0;
        }

        /// <summary>
        /// Builds one car the way the server's car array arrives. Adding an id already held
        /// replaces that car, which the later Add(1, ...) calls rely on.
        /// </summary>
        static void Add(ulong id, uint car, ulong exp, byte quality, params (uint part, ushort level, byte quality)[] parts)
        {
            var arr = new DriftCarInfoArray { wNum = 1 };
            DriftCarInfo info = arr.astDriftCarInfo[0];
            info.ullInstanceID = id; info.dwCarID = car; info.ullCarExp = exp; info.bCarQuality = quality;
            // Only the first parts.Length slots count. A part quality of 0 marks an empty slot,
            // which the quality rule skips.
            info.stCarPartsArray.bNum = (byte)parts.Length;
            for (int i = 0; i < parts.Length; i++)
            {
                info.stCarPartsArray.astDriftCarPartInfo[i].dwPartsID = parts[i].part;
                info.stCarPartsArray.astDriftCarPartInfo[i].wPartsLevel = parts[i].level;
                info.stCarPartsArray.astDriftCarPartInfo[i].bPartsQuality = parts[i].quality;
            }
            R.AddDriftCarInfo(arr);
        }

        [Fact]
        public void LevelUpAll_TakesEveryLevelThePoolPays()
        {
            LoadTables();
            Add(1, Car, 100, 1);                                     // level 2
            // From level 2 at 100 exp, level 3 costs 200 and level 4 another 300. That is 500 in
            // total, so the whole pool goes.
            R.m_curCarExp = 500;

            uint to = 0, need = 0;
            R.GetLevelUpAllCost(1, ref to, ref need);

            Assert.Equal(4u, to);
            Assert.Equal(500u, need);
            Assert.Equal(R.CarLevelUpResult.CanLevelUp, R.CanCarLevelUpAll(1));
        }

        [Fact]
        public void LevelUp_StopsAtPoolTeamLevelAndMax_WithTheRightReason()
        {
            LoadTables();
            Add(1, Car, 100, 1);

            R.m_curCarExp = 499;                                      // one short of level 4
            uint to = 0, need = 0;
            // With 499 only level 3's 200 is affordable, and the other 299 buys nothing.
            R.GetLevelUpAllCost(1, ref to, ref need);
            Assert.Equal(3u, to);
            Assert.Equal(200u, need);
            // One step from level 2 costs 300 - 100 = 200, whatever the pool holds.
            Assert.Equal(200u, R.GetLevelUpOneCost(1));

            R.m_curCarExp = 199;
            // 199 is one short of that step, so both the all-levels and the one-step checks
            // refuse.
            Assert.Equal(R.CarLevelUpResult.ExpNotEnough, R.CanCarLevelUpAll(1));
            Assert.Equal(R.CarLevelUpResult.ExpNotEnough, R.CanCarLevelUpOne(1));
            Assert.False(R.CanCarLevelUp(1));

            R.m_curCarExp = 100000;
            ssPlayerInfo.dwCarTeamLv = 2;                            // the team level caps the car
            Assert.Equal(R.CarLevelUpResult.EqualTeamLevel, R.CanCarLevelUpAll(1));
            Assert.Equal(R.CarLevelUpResult.EqualTeamLevel, R.CanCarLevelUpOne(1));
            ssPlayerInfo.dwCarTeamLv = 3;
            // Team level 3 lets the car reach 3 but not 4, even with ample exp.
            to = 0; R.GetLevelUpAllCost(1, ref to, ref need);
            Assert.Equal(3u, to);

            ssPlayerInfo.dwCarTeamLv = 99;
            // 650 exp is past 600, the last row, so this car is at max.
            Add(2, Car, 650, 1);
            Assert.True(R.IsCarMaxLevel(2));
            Assert.Equal(R.CarLevelUpResult.LevelMax, R.CanCarLevelUpAll(2));
            Assert.Equal(R.CarLevelUpResult.LevelMax, R.CanCarLevelUpOne(2));
            // An instance that isn't owned gives CannotLevelUp.
            Assert.Equal(R.CarLevelUpResult.CannotLevelUp, R.CanCarLevelUpAll(77));
            // True because car 1 can still level up here (team 99, pool 100000).
            Assert.True(R.HasCarLevelUpInGarage());
        }

        [Fact]
        public void LevelUpScreen_ShowsTheFullLabelOnceTheCarReachesMax()
        {
            LoadTables();
            Add(1, Car, 100, 1);                                     // level 2
            var go = new UnityEngine.GameObject("dwMenuCarLevelUp");
            var menu = go.AddComponent<dwMenuCarLevelUp>();
            menu.m_goCar = new UnityEngine.GameObject("car");
            menu.m_labelExpNeed = new UnityEngine.GameObject("need").AddComponent<UILabel>();
            menu.m_labelExpRemain = new UnityEngine.GameObject("remain").AddComponent<UILabel>();
            menu.m_labelExpCur = new UnityEngine.GameObject("cur").AddComponent<UILabel>();
            menu.m_labelExpFull = new UnityEngine.GameObject("full").AddComponent<UILabel>();
            menu.m_spriteExpProcess = new UnityEngine.GameObject("bar").AddComponent<UIFilledSprite>();
            menu.m_goLevelUpEffect = new UnityEngine.GameObject("effect");

            // At level 2 the full label stays hidden.
            menu.RefreshCarLevelInfo(1);
            Assert.False(menu.m_labelExpFull.gameObject.activeSelf);
            Add(1, Car, 650, 1);                                     // levelled up to max (4)
            menu.RefreshCarLevelInfo(1, true);

            Assert.True(menu.m_labelExpFull.gameObject.activeSelf);
            Assert.False(menu.m_labelExpCur.gameObject.activeSelf);
        }

        [Fact]
        public void QualityUp_NeedsCarLevelAndPartsAtTheNewQuality()
        {
            LoadTables();
            Add(1, Car, 100, 1, (Part, 1, 2));                        // level 2, quality 2 needs level 3
            Assert.Equal(R.CarQualityUpResult.CarLevelLow, R.CanCarQualityUp(1));

            // Exp 300 makes level 3, but the second part (id 8) has quality 1, below the new
            // quality 2.
            Add(1, Car, 300, 1, (Part, 1, 2), (8, 1, 1));
            Assert.Equal(R.CarQualityUpResult.PartsQualityLow, R.CanCarQualityUp(1));

            Add(1, Car, 300, 1, (Part, 1, 2), (8, 1, 0));             // an empty slot is skipped
            Assert.Equal(R.CarQualityUpResult.CanQualityUp, R.CanCarQualityUp(1));
            Assert.True(R.HasCarQualityUpInGarage());

            // Quality 3 is the last quality row.
            Add(2, Car, 600, 3);
            Assert.Equal(R.CarQualityUpResult.QualityMax, R.CanCarQualityUp(2));
            Assert.Equal(R.CarQualityUpResult.CannotQualityUp, R.CanCarQualityUp(77));
        }

        [Fact]
        public void PartLevelUp_CostsTheSilverDifference_CappedByCarLevel()
        {
            LoadTables();
            Add(1, Car, 300, 1, (Part, 1, 1));                        // car level 3
            ssPlayerInfo.dwSilverCoin = 1600;
            uint to = 0, cost = 0;
            // Car level 3 caps the part. Level 1 to 3 costs 1600 - 0 = 1600, exactly the silver
            // held.
            R.GetDriftCarPartUpgradeCost(1, 0, ref to, ref cost);
            Assert.Equal(3u, to);
            Assert.Equal(1600u, cost);
            Assert.Equal(R.PartLevelUpResult.CanLevelUp, R.CanPartLevelUp(1, 0));

            Add(1, Car, 300, 1, (Part, 2, 1));
            to = 0; R.GetDriftCarPartUpgradeCost(1, 0, ref to, ref cost);
            Assert.Equal(3u, to);                                     // level 4 would pass the car
            Assert.Equal(600u, cost);

            Add(1, Car, 300, 1, (Part, 3, 1));
            // A part already at the car's level can't rise until the car does.
            Assert.Equal(R.PartLevelUpResult.EqualCarLevel, R.CanPartLevelUp(1, 0));

            Add(1, Car, 300, 1, (Part, 1, 1));
            // The next step from level 1 costs 1000, so 999 falls short.
            ssPlayerInfo.dwSilverCoin = 999;
            Assert.Equal(R.PartLevelUpResult.SilverNotEnough, R.CanPartLevelUp(1, 0));

            // Part level 4 is the last row. The car is also level 4, so the car cap is not what
            // stops it.
            Add(1, Car, 600, 1, (Part, 4, 1));
            Assert.Equal(R.PartLevelUpResult.LevelMax, R.CanPartLevelUp(1, 0));
            // Slot 3 lies past the car's single part.
            Assert.Equal(R.PartLevelUpResult.CannotLevelUp, R.CanPartLevelUp(1, 3));
        }

        [Fact]
        public void OwnedCars_SortByLevelStarsQuality_AndTotalAttrAddsLevelAndQuality()
        {
            LoadTables();
            Add(1, Car, 0, 1);
            Add(2, Car, 300, 1);
            Add(3, Car, 0, 2);
            Add(4, Car2, 0, 3);
            var ids = new List<ulong> { 1, 4, 2, 3 };
            // Level comes before stars, and stars before quality. Car 2 (level 3) is first, car 3
            // beats car 1 on quality, and car 4 is last on its one star despite quality 3.
            ids.Sort(R.SortDriftCarsHave);
            Assert.Equal(new ulong[] { 2, 3, 1, 4 }, ids);

            var total = R.GetDriftCarTotalPerformAttr(2, 0);          // level 3 + quality 1
            // Top speed is level 3's 30 plus quality 1's 2. Acceleration comes only from the level
            // row, and recovery only from the quality row.
            Assert.Equal(32u, total.dwTopSpeedShow);
            Assert.Equal(5u, total.dwAccelerationShow);
            Assert.Equal(1u, total.dwRecoveryShow);
            Assert.Equal(12u, R.GetDriftCarTotalPerformAttr(0, Car).dwTopSpeedShow);   // unowned: level 1, quality 1
            Assert.Null(R.GetDriftCarTotalPerformAttr(99, Car));      // unknown instance: no fallback
        }
    }
}
