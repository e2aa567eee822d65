using UnityEngine;
using Xunit;

namespace Jobs
{
    // Job 12: shooting and boss modes.
    public class Job12_BossTests
    {
        [Theory]
        [InlineData(25000u, 3)]
        [InlineData(30000u, 3)]
        [InlineData(30001u, 2)]
        [InlineData(60000u, 2)]
        [InlineData(90000u, 1)]
        public void AFasterBossKillEarnsMoreStars(uint battleMs, int stars)
        {
            TestEnv.Init();
            GameObject go = new GameObject("boss");
            go.SetActive(false);                                   // a pooled boss waiting to be placed
            dfEnemyBoss boss = go.AddComponent<dfEnemyBoss>();
            boss.stBossInfo = new SSRes.FlightModeBoss();
            boss.stBossInfo.AssessTime[0] = 30000;
            boss.stBossInfo.AssessTime[1] = 60000;
            boss.uBossBatlleTime = battleMs;
            Assert.Equal(stars, boss.CalcBossAssessStar());
            Object.Destroy(go);
        }

        [Fact]
        public void AWeaponGroupFiresWhenAllItsWeaponsAreReadyThenRests()
        {
            dfEnemyBoss.BossStateInfo.WeaponGroup group = new dfEnemyBoss.BossStateInfo.WeaponGroup { weaponIDs = new[] { 4, 7 } };
            group.Reset();
            Assert.True(group.CanLaunch());
            Assert.False(group.BePrepared());
            group.weaponPrepared[0] = true;
            Assert.False(group.BePrepared());
            group.weaponPrepared[1] = true;
            Assert.True(group.BePrepared());

            group.SetLaunched();
            Assert.False(group.CanLaunch());
            Assert.False(group.BePrepared());
            group.weaponTime = 5f;
            group.Flush(2f);                                       // still flagged launched: no rest yet
            Assert.Equal(5f, group.weaponTime);
            group.weaponLaunched[0] = group.weaponLaunched[1] = false;
            group.Flush(2f);
            Assert.Equal(-2f, group.weaponTime);
        }
    }
}
