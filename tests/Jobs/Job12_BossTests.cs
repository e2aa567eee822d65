using UnityEngine;
using Xunit;

namespace Jobs
{
    // Shooting and boss modes.
    public class Job12_BossTests
    {
        [Fact]
        public void AnAttackItemTheCarRunsIntoHurtsTheBossAndShakesTheWorldsCameras()
        {
            RaceSupport.Boot();
            // The dwResID of 0 is the pool index allocated from below. 1000 HP less the item's 120
            // damage is the 880 checked after the hit.
            SSRes.FlightModeBoss cfg = new SSRes.FlightModeBoss { dwBossID = 70001, dwResID = 0, dwHP = 1000 };
            ssPlayerProfile.Instance.m_FlightModeBossCfg[cfg.dwBossID] = cfg;
            ssPlayerProfile.Instance.m_FlightModeAttackItemCfg[5] = new SSRes.FlightModeAttackItem { dwItemID = 5, dwDamage = 120 };
            // A boss ID on the station config puts the world in station boss mode.
            ssGameWorld world = RaceSupport.StartStationRace(d => d.stStationStartParam.stSingleStationCfg.dwBossID = cfg.dwBossID);
            try
            {
                Assert.True(world.IsInStationBossMode);
                TestEnv.Frames(150);
                // The boss event waits for the in-game HUD (a UI prefab not handed in), so the boss
                // comes out of the scene's boss pool as the event brings it.
                Vector3 ahead = new Vector3(0f, ssTrackManager.Instance.NPCSpawnHeight, ssPlayerVehicle.Instance.Position.z + 300f);
                dfEnemyBoss boss = world.EnemyMechaBossRes.GenerateGameObjPool((int)cfg.dwResID)
                    .AllocEx<dfEnemyBoss>(ahead, Quaternion.identity, Vector3.one, world.CompassBossMode);
                boss.InitByCfg(cfg, null);
                boss.InitBossState(dfEnemyBoss.BossType.EBT_Normal);
                // The pooled boss must be the one the event manager targets, or the hit below
                // would land elsewhere.
                Assert.Same(boss, world.EventManager.BossMecha);

                dfAttackBossItem item = world.dfItemManager.SpawnAttackBossItem(0);
                item.SetTargetBoss(boss);
                // The car is moved into the lane found from the item's x position; otherwise it
                // would drive past the item.
                ssPlayerVehicle.Instance.Turn2Channel(ssTrackManager.GetTrackIndex(item.CachedTM.position.x));
                TestEnv.Frames(150);                                  // the car reaches it, 150 ahead

                Assert.Equal(880f, boss.HP);
                // The hit must play the hurt shake on the world's camera at full weight.
                AnimationState shake = world.CameraA.animation["Boss_Hurt_Shake"];
                Assert.True(shake.enabled);
                Assert.Equal(1f, shake.weight);
            }
            finally
            {
                RaceSupport.LeaveRace();
            }
        }

        /// <summary>
        /// Battle time is in ms. Up to AssessTime[0] inclusive gives 3 stars (30000 → 3, 30001 →
        /// 2), up to AssessTime[1] gives 2, and beyond that 1.
        /// </summary>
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

        // Two boss weapons warn at once from one marker prefab whose pool holds a single marker:
        // the second warning goes without a marker, and its weapon may fire once it has run.
        [Fact]
        public void AWarningWhoseMarkerPoolIsSpentStillLetsTheWeaponFire()
        {
            TestEnv.Init();
            ssObjectPool markers = new GameObject("AimMarker", typeof(ssObjectPool)).GetComponent<ssObjectPool>();
            markers.PreAllocSize = 1;
            dfWeaponWarningAnm first = new dfWeaponWarningAnm { mAnimationTime = 1f, mAnimationPool = markers };
            dfWeaponWarningAnm second = new dfWeaponWarningAnm { mAnimationTime = 1f, mAnimationPool = markers };
            first.Init(null, new Vector3(-5f, 0f, 0f));
            second.Init(null, new Vector3(5f, 0f, 0f));
            // The first warning holds the pool's only marker; the second got none.
            Assert.Equal(1, markers.RuntimePool.AllocatedCount);
            // Enough frames for the second warning's 1 s animation time to run out; enabling its
            // weapon depends on that time, not on holding a marker.
            for (int i = 0; i < 31; i++)
            {
                TestEnv.Frames(1);
                second.Update();
            }
            Assert.True(second.EnableWeapon());
            // Returns the marker the first warning still holds before the pool's object is
            // destroyed.
            markers.RuntimePool.ForceClear();
            Object.Destroy(markers.gameObject);
        }

        [Fact]
        public void AWeaponGroupFiresWhenAllItsWeaponsAreReadyThenRests()
        {
            // BePrepared needs every weapon's flag; once launched, the group can neither launch
            // nor count as prepared.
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
            // With no weapon flagged launched, the earlier 5 is not carried over: a 2 s flush
            // leaves the timer at -2.
            group.Flush(2f);
            Assert.Equal(-2f, group.weaponTime);
        }
    }
}
