using System.Reflection;
using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // Racers (MenuPowerUp's upgrade button, ssRacer's skill-use record for the settlement).
    public class Job24_RacerTests
    {
        const uint RacerId = 12;

        static MenuPowerUp Screen(byte level)
        {
            NetSupport.Boot();
            NetSupport.Drain();
            var levels = ssPlayerProfile.Instance.m_RacerLevelData;
            // Drops the row from an earlier call so the list never holds two for this racer.
            levels.RemoveAll(l => l.dwRacerID == RacerId);
            // The only level row: reaching level 2 costs 300 gold.
            levels.Add(new SSRes.RacerLevel { dwRacerID = RacerId, bLevel = 2, dwUpgradeGold = 300 });
            var menu = new GameObject("MenuPowerUp").AddComponent<MenuPowerUp>();
            menu.SetRacerID(RacerId);
            // The racer the screen shows (its _FillData keeps it when the screen is drawn).
            typeof(MenuPowerUp).GetField("m_thisRacerInfo", BindingFlags.Instance | BindingFlags.NonPublic)
                .SetValue(menu, new RacerInfo { dwID = RacerId, bLevel = level });
            return menu;
        }

        [Fact]
        public void Upgrade_SendsTheRacerWhenTheNextLevelIsAffordable()
        {
            MenuPowerUp menu = Screen(1);
            // Level 1 to 2 costs exactly 300.
            ssPlayerInfo.Gold = 300;
            menu.OnUpgrade(null);
            var sent = NetSupport.Drain();
            Assert.Single(sent);
            Assert.Equal((ushort)CSMSGIDS.CS_MSGID_REQ_UPGRADE_RACER_SKILL, sent[0].stHead.wMsgID);
            Assert.Equal(RacerId, sent[0].stMsgPara.stReqUpgradeRacerSkillPara.dwRacerID);
        }

        [Fact]
        public void Upgrade_NotSentShortOfGoldAtTopLevelOrForAnotherRacer()
        {
            MenuPowerUp menu = Screen(1);
            ssPlayerInfo.Gold = 299;
            menu.OnUpgrade(null);
            menu = Screen(2);                                          // no level 3 row
            ssPlayerInfo.Gold = 100000;
            menu.OnUpgrade(null);
            menu = Screen(1);
            // The racer shown stays 12 while the id becomes 99.
            menu.SetRacerID(99);
            menu.OnUpgrade(null);
            Assert.Empty(NetSupport.Drain());
        }

        [Fact]
        public void RandomBuffUse_MergedPerTypeAndWrittenToTheEndGameData()
        {
            ssRacer.CreateRacer();
            ssRacer racer = ssRacer.Instance;
            racer.AddRandomBufferAntiInfo(EBufferType.EBT_BIGBOOST, 3);
            racer.AddRandomBufferAntiInfo(EBufferType.EBT_BIGBOOST, 5);
            racer.AddRandomBufferAntiInfo(EBufferType.EBT_BIGBOOST, 1);
            // Recorded with no value.
            racer.AddRandomBufferAntiInfo(EBufferType.EBT_GHOST);

            var end = new EndGameData();
            // Types are written in the order they were first recorded.
            racer.FillAntiAddonData(ref end);

            Assert.Equal(2, (int)end.bRacerSkillStatNum);
            RacerSkillStatInfo boost = end.astRacerSkillStatInfo[0];
            Assert.Equal((uint)EBufferType.EBT_BIGBOOST, boost.dwSkillID);
            Assert.Equal(5u, boost.dwStatPara1);                      // largest
            Assert.Equal(3u, boost.dwStatPara2);                      // uses
            Assert.Equal(9u, boost.dwStatPara3);                      // sum
            Assert.Equal((uint)EBufferType.EBT_GHOST, end.astRacerSkillStatInfo[1].dwSkillID);
            // The racer is a singleton, and destroying it keeps it out of later tests.
            ssRacer.DestroyRacer();
        }

        // The transform skill pressed again while the car is still changing (0.9 s) is ignored:
        // only one of its two uses is spent.
        [Fact]
        public void Transform_APressWhileTheCarIsChangingIsIgnored()
        {
            RaceSupport.Boot();
            // The prefabs the transform loads must exist before the race starts.
            EnginePlayer.CreatePrefab("Player/Game/WarGodFighter", typeof(MachineGun));
            EnginePlayer.CreatePrefab("Car_deformation");
            RaceSupport.StartStationRace(d =>
            {
                d.stRacerInfo.bSkillInfoNum = 1;
                d.stRacerInfo.astRacerSkillInfo[0] = new RacerSkillInfo { bID = (byte)ENMRACERSKILLTYPE.ENMRACERSKILLTYPE_CLAMBER, iPara1 = 5000, iPara2 = 8000, iPara3 = 2 };
            });
            try
            {
                TestEnv.Frames(150);                                  // past the countdown
                // The car must have this change clip before the transform is triggered.
                ssPlayerVehicle.Instance.GetComponentInChildren<Animation>().AddClip(new AnimationClip { name = "PlayerCar_ArmoredCar_Change" }, "PlayerCar_ArmoredCar_Change");
                ssRacer.Instance.TriggerWarGodAngry();
                // Three frames fall well inside the 0.9 s change, so the second press lands
                // mid-change.
                TestEnv.Frames(3);
                ssRacer.Instance.TriggerWarGodAngry();
                Assert.True(ssRacer.Instance.SkillWarGodAngry.isPreparing());
                Assert.Equal(1, ssRacer.Instance.SkillWarGodAngry.SkillUseTimes);
            }
            finally
            {
                // Leaves the race even when an assert fails, so the next race test starts from the
                // garage.
                RaceSupport.LeaveRace();
            }
        }
    }
}
