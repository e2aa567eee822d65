// Share, tutorials, settings.
using System.Collections.Generic;
using System.Text;
using LinkDetStates;
using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    public class Job36_ShareTests
    {
        [Fact]
        public void SharingACarReportsItToTheServer()
        {
            // Queued only sees messages sent after ClearQueued, so Assert.Single counts just this
            // request.
            BootedGame.Game();
            BootedGame.ClearQueued();
            Share.RequestSeverShare(1001, true);

            List<CSMsg> sent = BootedGame.Queued(CSMSGIDS.CSMSGID_REQSENDOPENPLATTIPS);
            Assert.Single(sent);
            CSReqSendOpenPlatTipsPara para = sent[0].stMsgPara.stReqSendOpenPlatTipsPara;
            // The tip type is SHARE, the car id is passed through, and true becomes bIsBroadcast
            // 1.
            Assert.Equal((ushort)ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE, para.wID);
            Assert.Equal(1001u, para.dwCarID);
            Assert.Equal(1, para.bIsBroadcast);
        }

        [Fact]
        public void FriendTipCutsLongNamesAndCarsShowOffOnce()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            // This name is 300 bytes, longer than szFriendName. Every byte of the field ends up
            // 'n', so the name is cut to the field's length and no zero byte is left at the end.
            byte[] longName = Encoding.UTF8.GetBytes(new string('n', 300));
            Share.RequestSendOpenPlatformTips(ENMOPENPLATTIPSTYPE.OPEN_PLAT_TIPS_TYPE_SHARE, 9, longName, 2, false);
            CSReqSendOpenPlatTipsPara para = BootedGame.Queued(CSMSGIDS.CSMSGID_REQSENDOPENPLATTIPS)[0].stMsgPara.stReqSendOpenPlatTipsPara;
            Assert.Equal(9u, para.dwFriendUID);
            // Passing false sends 0, and the friend UID is carried instead of a car.
            Assert.Equal(0, para.bIsBroadcast);
            Assert.All(para.szFriendName, b => Assert.Equal((byte)'n', b));

            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            ShowOffCarIDArray shown = ssPlayerInfo.m_SelfPlayerBaseInfo.stShowOffCarIDArray;
            // Only the first wCarNum entries count as shown off. 1002 sits in slot 1, past the
            // count of 1, so it can still be shared.
            shown.CarID[0] = 1001; shown.CarID[1] = 1002;
            shown.wCarNum = 1;
            Assert.False(Share.IsCarCanShare(1001));
            Assert.True(Share.IsCarCanShare(1002));
            // This is a static; clear it so later tests start without a player base info.
            ssPlayerInfo.m_SelfPlayerBaseInfo = null;
        }
    }

    public class Job37_TutorialTests
    {
        /// <summary>
        /// Gives every m_panel slot and the background a fresh object, so each test can read their
        /// active flags.
        /// </summary>
        static MenuTutorialCombo Menu()
        {
            TestEnv.Init();
            MenuTutorialCombo menu = new GameObject("MenuTutorialCombo").AddComponent<MenuTutorialCombo>();
            for (int i = 0; i < menu.m_panel.Length; i++) menu.m_panel[i] = new GameObject("panel" + i);
            menu.m_panelBK = new GameObject("panelBK");
            return menu;
        }

        [Fact]
        public void ComboTutorialShowsEachPanelOnItsEnergyMessage()
        {
            MenuTutorialCombo menu = Menu();
            ssGameWorld.IsGameOver = false;
            TestEnv.Frames(1);
            // After one frame the state is ETS_ShowStart, and no panel shows until the countdown
            // message arrives.
            Assert.Equal((int)ComboTutStateMgr.ETutState.ETS_ShowStart, menu.m_ComboTutStateMgr.GetCurIState());
            Assert.False(menu.m_panel[0].active);

            // The countdown message shows panel 0 with the background, and sets the static
            // IsGameOver flag.
            menu.m_ComboTutStateMgr.OnMsg(DetState<MenuTutorialCombo>.EMsgType.ET_OnCountDown, menu);
            Assert.True(menu.m_panel[0].active);
            Assert.True(menu.m_panelBK.active);
            Assert.True(ssGameWorld.IsGameOver);

            TestEnv.Frames(1);
            Assert.Equal((int)ComboTutStateMgr.ETutState.ETS_ShowPanel30, menu.m_ComboTutStateMgr.GetCurIState());
            // ET_OnEnergy60 arrives while the state waits for 30, so panel 2 stays hidden. A panel
            // shows only on the message of the current state.
            menu.m_ComboTutStateMgr.OnMsg(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergy60, menu);
            Assert.False(menu.m_panel[2].active);
            menu.m_ComboTutStateMgr.OnMsg(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergy30, menu);
            Assert.True(menu.m_panel[1].active);
            // IsGameOver is static; reset it so other tests are not affected.
            ssGameWorld.IsGameOver = false;
            Object.Destroy(menu.gameObject);
        }

        [Fact]
        public void StateChainMovesOneStepPerUpdateAndStopsAtItsEnd()
        {
            MenuTutorialCombo menu = Menu();
            // Hide every panel first, so any panel seen active later was turned on by a message.
            foreach (GameObject panel in menu.m_panel) panel.SetActiveRecursively(false);
            ComboTutStateMgr mgr = new ComboTutStateMgr();
            mgr.InitStates(menu);
            mgr.SetState((int)ComboTutStateMgr.ETutState.ETS_ShowPanel60);
            // 99 is not a state, so the state stays at ETS_ShowPanel60.
            mgr.SetState(99);
            Assert.Equal((int)ComboTutStateMgr.ETutState.ETS_ShowPanel60, mgr.GetCurIState());

            // Update alone, without the state's message, does not advance.
            mgr.Update(menu);
            Assert.Equal((int)ComboTutStateMgr.ETutState.ETS_ShowPanel60, mgr.GetCurIState());
            mgr.OnMsg(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergy60, menu);
            // ET_OnEnergyFull comes before its state is reached, so panel 3 stays hidden.
            mgr.OnMsg(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergyFull, menu);
            Assert.False(menu.m_panel[3].active);
            mgr.Update(menu);
            // The first Update steps to ETS_ShowPanelFull, one step per Update. The second stays
            // there, because it is the last state.
            mgr.Update(menu);
            Assert.Equal((int)ComboTutStateMgr.ETutState.ETS_ShowPanelFull, mgr.GetCurIState());
            // Sent again now that its state is current, the message shows panel 3, and the next
            // Update does not move past the end.
            mgr.OnMsg(DetState<MenuTutorialCombo>.EMsgType.ET_OnEnergyFull, menu);
            mgr.Update(menu);
            Assert.True(menu.m_panel[3].active);
            Assert.Equal((int)ComboTutStateMgr.ETutState.ETS_ShowPanelFull, mgr.GetCurIState());
            ssGameWorld.IsGameOver = false;
            Object.Destroy(menu.gameObject);
        }

        [Fact]
        public void ShowCarButtonStaysWhenTheCarLevelUpIsUnlockedButNotTheEvolution()
        {
            TestEnv.Init();
            dwCarTeamGradeData.Clear();
            // Level 1 unlocks the level-up guide and level 2 unlocks the evolution guide. A team
            // level of 1 reaches only the first.
            dwCarTeamGradeData.m_DriftExp.Add(new SSRes.DriftExp { iLevel = 1, bUnlockID = (byte)ssPlayerInfo.OptionFlagType.DriftWorldCarLevelUpGuide });
            dwCarTeamGradeData.m_DriftExp.Add(new SSRes.DriftExp { iLevel = 2, bUnlockID = (byte)ssPlayerInfo.OptionFlagType.DriftWorldCarEvolutionGuide });
            ssPlayerInfo.dwCarTeamLv = 1;
            dwMenuSideBoard menu = new GameObject("dwMenuSideBoard").AddComponent<dwMenuSideBoard>();
            // The button is nested as TopRight/MoreOption/ButtonShowCar under the board.
            GameObject button = new GameObject("ButtonShowCar");
            button.transform.parent = new GameObject("MoreOption").transform;
            button.transform.parent.parent = new GameObject("TopRight").transform;
            button.transform.parent.parent.parent = menu.transform;

            new dwTutorialMgr().RefreshEntries(menu);
            Assert.True(button.activeSelf);
            // These are statics; reset them for the tests that follow.
            ssPlayerInfo.dwCarTeamLv = 0;
            dwCarTeamGradeData.Clear();
            Object.Destroy(menu.gameObject);
        }
    }

    public class Job38_SettingsTests
    {
        [Fact]
        public void GiftSwitchSendsThePrivacyFlags()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            // One bit per flag, rounded up to whole bytes. For example, a Max of 12 would give 12
            // / 8 + 1 = 2 bytes.
            byte[] flags = new byte[(int)PLAYERPRIVACYFLAGIDX.Max / 8 + 1];
            ssPlayerInfo.SetPrivacyFlag(ref flags, PLAYERPRIVACYFLAGIDX.RECVGIFT, true);
            ssPlayerInfo.Instance.RequestSetPrivacyFlag(flags, (CSMsgDelegate)null);

            List<CSMsg> sent = BootedGame.Queued(CSMSGIDS.CSMSGID_REQSETPRIVACYFLAG);
            Assert.Single(sent);
            CSReqSetPrivacyFlagPara para = sent[0].stMsgPara.stReqSetPrivacyFlagPara;
            // The length field carries the flag count, Max, not the byte count.
            Assert.Equal((byte)PLAYERPRIVACYFLAGIDX.Max, para.bPrivacyFlagLen);
            Assert.Equal(1, ssPlayerInfo.GetPrivacyFlag(ref para.szPrivacyFlag, PLAYERPRIVACYFLAGIDX.RECVGIFT));
        }

        [Fact]
        public void PrivacyFlagsPackEightToAByteAndIgnoreOutOfRange()
        {
            byte[] flags = new byte[2];
            ssPlayerInfo.SetPrivacyFlag(ref flags, PLAYERPRIVACYFLAGIDX.RECVGIFT, true);
            // The expected bytes put RECVGIFT in byte 1 at bit RECVGIFT % 8.
            Assert.Equal(new byte[] { 0, 1 << ((int)PLAYERPRIVACYFLAGIDX.RECVGIFT % 8) }, flags);
            // Set a neighbouring bit, so the check below shows that clearing RECVGIFT leaves the
            // other bits in its byte alone.
            flags[1] |= 0x80;
            ssPlayerInfo.SetPrivacyFlag(ref flags, PLAYERPRIVACYFLAGIDX.RECVGIFT, false);
            Assert.Equal(new byte[] { 0, 0x80 }, flags);
            Assert.Equal(0, ssPlayerInfo.GetPrivacyFlag(ref flags, PLAYERPRIVACYFLAGIDX.RECVGIFT));

            // One byte is too short for this index. Setting it writes nothing, and reading it
            // gives 0 instead of throwing.
            byte[] tiny = new byte[1];
            ssPlayerInfo.SetPrivacyFlag(ref tiny, PLAYERPRIVACYFLAGIDX.RECVGIFT, true);
            Assert.Equal(0, tiny[0]);
            Assert.Equal(0, ssPlayerInfo.GetPrivacyFlag(ref tiny, PLAYERPRIVACYFLAGIDX.RECVGIFT));
        }

        [Fact]
        public void BroadcastTextWidthCountsEachGlyphAndTheSpacing()
        {
            TestEnv.Init();
            UIFont font = new GameObject("font").AddComponent<UIFont>();
            font.size = 20;
            UILabel label = new GameObject("label").AddComponent<UILabel>();
            label.font = font;
            label.text = "a";
            int narrow = MenuFeedBack.CalcVCFontWidth(label);
            // A CJK glyph measures wider than a Latin letter.
            label.text = "\u4e2d";
            int wide = MenuFeedBack.CalcVCFontWidth(label);
            Assert.True(narrow > 0 && wide > narrow);
            label.text = "aa";
            font.horizontalSpacing = 3;
            // Spacing is added once per glyph, not once per gap: "aa" is 2 * narrow + 2 * 3.
            Assert.Equal(2 * narrow + 6, MenuFeedBack.CalcVCFontWidth(label));
            Object.Destroy(font.gameObject);
            Object.Destroy(label.gameObject);
        }
    }
}
