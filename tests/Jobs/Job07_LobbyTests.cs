using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // The lobby hub — choosing the world the garage opens in.
    public class Job07_LobbyTests
    {
        /// <summary>
        /// Gives the player no stored world choice. The key is "TTPlayWorld" followed by the player
        /// ID.
        /// </summary>
        static dwMenuSelectWorld Menu(uint player)
        {
            RaceSupport.Boot();
            BootedGame.ClearQueued();
            ssPlayerInfo.ID = player;
            // Without this, a choice stored by an earlier run could satisfy the PlayerPrefs
            // asserts.
            PlayerPrefs.DeleteKey("TTPlayWorld" + player);
            ssGame.bTutorial = false;
            ssGame.ForceEnterTutorial = false;
            return new GameObject("dwMenuSelectWorld").AddComponent<dwMenuSelectWorld>();
        }

        [Fact]
        public void GoingToTheChosenClassicalWorldStoresTheChoiceAndFetchesThePlayer()
        {
            dwMenuSelectWorld menu = Menu(4242);
            menu.SendMessage("OnSelectClassicalWorld");
            menu.SendMessage("OnGotoClassicalWorld");

            Assert.Equal(PlayWorld.ClassicalWorld, ssPlayerInfo.playWorld);
            Assert.Equal((int)PlayWorld.ClassicalWorld, PlayerPrefs.GetInt("TTPlayWorld4242", -1));
            Assert.Single(BootedGame.Queued(CSMSGIDS.CS_MSGID_REQ_PLAYER_INFO));
            menu.SendMessage("OnGotoDriftWorld");                 // a second entry is ignored
            // The world stays Classical and no second player-info request is queued.
            Assert.Equal(PlayWorld.ClassicalWorld, ssPlayerInfo.playWorld);
            Assert.Single(BootedGame.Queued(CSMSGIDS.CS_MSGID_REQ_PLAYER_INFO));
            Object.Destroy(menu.gameObject);
        }

        [Fact]
        public void APendingTutorialStartsInsteadAndTheChoiceIsNotStored()
        {
            dwMenuSelectWorld menu = Menu(4243);
            ssGame.ForceEnterTutorial = true;
            // The tutorial start moves this from 2 to 1 and clears the force flag, so the tutorial
            // starts only once.
            ssGame.ms_iTutorialFrom = 2;
            menu.SendMessage("OnSelectClassicalWorld");
            menu.SendMessage("OnGotoClassicalWorld");

            CSMsg start = Assert.Single(BootedGame.Queued(CSMSGIDS.CS_MSGID_REQ_START_GAME));
            Assert.Equal((byte)GameMode.Tutorial, start.stMsgPara.stReqStartGamePara.bGameMode);
            Assert.Empty(BootedGame.Queued(CSMSGIDS.CS_MSGID_REQ_PLAYER_INFO));
            // The per-player world key is never written on this path.
            Assert.False(PlayerPrefs.HasKey("TTPlayWorld4243"));
            Assert.False(ssGame.ForceEnterTutorial);
            Assert.Equal(1, ssGame.ms_iTutorialFrom);
            Object.Destroy(menu.gameObject);
        }
    }
}
