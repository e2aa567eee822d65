// Tasks, mail, friends, chat, motorcade, leaderboards.
using System.Collections.Generic;
using System.Text;
using Protocol;
using Xunit;

namespace Jobs
{
    public class Job30_TasksTests
    {
        static TaskInfoForClient Task(uint id, bool finished, byte type, uint progress, uint total)
        {
            TaskInfoForClient t = new TaskInfoForClient();
            t.stTaskInfo.dwID = id;
            t.stTaskInfo.bStatus = (byte)(finished ? TASKSTATUS.TASK_STATUS_FINISHED : TASKSTATUS.TASK_STATUS_CANCELD);
            t.stTaskInfo.dwProgress = progress;
            t.stDescInfo.bType = type;
            t.stDescInfo.dwTotalProgress = total;
            return t;
        }

        [Fact]
        public void TaskListPutsFinishedThenKindThenProgressFirst()
        {
            List<TaskInfoForClient> list = new List<TaskInfoForClient>
            {
                Task(1, false, 1, 1, 4), Task(2, false, 1, 3, 4), Task(3, false, 5, 0, 4),
                Task(4, false, 11, 0, 4), Task(5, false, 12, 0, 4), Task(6, true, 1, 4, 4), Task(7, false, 1, 1, 4),
            };
            list.Sort(ssTaskData.SortByTask);
            Assert.Equal(new uint[] { 6, 5, 4, 3, 2, 1, 7 }, list.ConvertAll(t => t.stTaskInfo.dwID).ToArray());
        }

        [Fact]
        public void TrainTaskListRequestCarriesBothSubTasksOfAKnownChapter()
        {
            GameBoot.ResetNetwork();
            ssTrainTaskData.m_TrainTaskList.Clear();
            ssTrainTaskData.m_TrainTaskIDList.Clear();
            ssTrainTaskData.RequestGetTrainTaskList();
            CSMsg reply = GameBoot.Reply(CSMSGIDS.CSMSGID_RESGETTRAINTASKLIST, Assert.Single(GameBoot.Queued()).stHead.wMsgSeq);
            TrainTaskChapterInfoForClient chapter = reply.stMsgPara.stResGetTrainTaskListPara.astTrainTaskChapterInfoForClient[0];
            reply.stMsgPara.stResGetTrainTaskListPara.bTrainTaskChapterNum = 1;
            (chapter.dwTrainTaskChapterID, chapter.bChapterSubTaskNum) = (1, 2);
            chapter.astTrainTaskDescInfo[0].bType = (byte)TrainTaskType.TRAIN_TASK_TYPE_CHAPTER;
            (chapter.astTrainTaskDescInfo[0].dwID, chapter.astTrainTaskDescInfo[0].dwDisplayVersion) = (11, 3);
            (chapter.astTrainTaskDescInfo[1].dwID, chapter.astTrainTaskDescInfo[1].dwDisplayVersion) = (12, 4);
            GameBoot.Dispatch(reply);

            BootedGame.ClearQueued();
            ssTrainTaskData.RequestGetTrainTaskList();
            ClientTrainTaskInfo sent = Assert.Single(GameBoot.Queued()).stMsgPara.stReqGetTrainTaskListPara.astClientTrainTaskInfo[0];
            Assert.Equal((1u, (byte)2), (sent.dwTrainTaskChapterID, sent.bChapterSubTaskNum));
            Assert.Equal((11u, 3u, 12u, 4u), (sent.astClientTaskInfo[0].dwID, sent.astClientTaskInfo[0].dwDisplayVersion, sent.astClientTaskInfo[1].dwID, sent.astClientTaskInfo[1].dwDisplayVersion));
            ssTrainTaskData.m_TrainTaskList.Clear();
            ssTrainTaskData.m_TrainTaskIDList.Clear();
            GameBoot.ResetNetwork();
        }

        [Fact]
        public void ChapterRowShowsTheNumberOfTheChapterItHolds()
        {
            // The row as its prefab holds it: each widget field a blank object of its type, two per array.
            UnityEngine.GameObject go = new UnityEngine.GameObject("ItemTrainTask");
            ItemTrainTask row = go.AddComponent<ItemTrainTask>();
            BootedGame.Widgets(row, 2);
            row.m_TaskStateButtons.Targets = new[] { new UnityEngine.GameObject("0"), new UnityEngine.GameObject("1") };
            row.m_TaskInfo = new TrainTaskChapterInfoForClient { dwTrainTaskChapterID = 3, bChapterStatus = 1, bChapterSubTaskNum = 2 };

            row.Refresh();

            Assert.Equal("chapter3", row.m_ChapterNum.spriteName);
            UnityEngine.Object.DestroyImmediate(go);
        }

        [Fact]
        public void AccumulatedLoginAwardRequestNamesTheAward()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            ssLoginAwardData.RequestGetAccLoginAward(4);
            CSMsg sent = Assert.Single(BootedGame.Queued(CSMSGIDS.MSG_REQ_GET_ACC_LOGIN_AWARD));
            Assert.Equal((byte)4, sent.stMsgPara.stReqGetMonAccLoginAwardImplPara.bCurAwardId);
            BootedGame.ClearQueued();
        }
    }

    public class Job30_RedeemCodeTests
    {
        [Fact]
        public void RedeemCodeIsSentOnlyWhenItParses()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            MenuInputCode.SetKey("12345678");
            MenuInputCode menu = new UnityEngine.GameObject("MenuInputCode").AddComponent<MenuInputCode>();
            menu.inputLabel = menu.gameObject.AddComponent<UILabel>();
            string code = new BasicAlgorithm.CodeGenerator("12345678").Generate(new BasicAlgorithm.CodeGenerator.CodeInfo(1, 7, 12345)).ToUpper();

            menu.inputLabel.text = code.Substring(0, 12);
            menu.OnOK();
            menu.inputLabel.text = code.Substring(0, 12) + (code[12] == '0' ? "1" : "0");
            menu.OnOK();
            Assert.Empty(BootedGame.Queued(CSMSGIDS.CSMSGID_REQEXCHANGECDKEY));

            menu.inputLabel.text = code;
            menu.OnOK();
            CSReqExchangeCDkeyPara para = Assert.Single(BootedGame.Queued(CSMSGIDS.CSMSGID_REQEXCHANGECDKEY)).stMsgPara.stCSReqExchangeCDkeyPara;
            Assert.Equal(code.ToLower(), StringUtility.UTF8BytesToString(ref para.szCDKey));
            UnityEngine.Object.Destroy(menu.gameObject);
        }
    }

    public class Job31_MailTests
    {
        static MailInfo Mail(uint major, uint minor)
        {
            MailInfo m = new MailInfo();
            m.stHead.stVersion.dwMajor = major;
            m.stHead.stVersion.dwMinor = minor;
            return m;
        }

        [Fact]
        public void MailListSortsNewestFirst()
        {
            List<MailInfo> mails = new List<MailInfo> { Mail(1, 9), Mail(2, 1), Mail(1, 10), Mail(0, 99) };
            mails.Sort(ssMailData.SortMailInfo);
            Assert.Equal(new ulong[] { (2UL << 32) | 1, (1UL << 32) | 10, (1UL << 32) | 9, 99 },
                mails.ConvertAll(m => ssUtil.MailVersionToLong(m.stHead.stVersion)).ToArray());
            Assert.Equal(0, ssMailData.SortMailInfo(Mail(3, 3), Mail(3, 3)));
        }

        [Fact]
        public void MailFromASenderNoLongerAFriendShowsTheSenderUid()
        {
            BootedGame.Game();
            ssPlayerInfo.ID = 500;
            ssFriendData.m_FriendList.Clear();
            UnityEngine.GameObject go = new UnityEngine.GameObject("ItemMail");
            ItemMail item = go.AddComponent<ItemMail>();
            item.mailSender = go.AddComponent<UILabel>();
            item.time = new UnityEngine.GameObject("time").AddComponent<UILabel>();
            item.Portrait = go.AddComponent<UITexture>();
            item.speedupPortrait = new UnityEngine.GameObject("speedup");
            item.m_AwardRoot = new UnityEngine.GameObject("award");
            item.m_TimeRoot = new UnityEngine.GameObject("timeRoot");
            MailInfo mail = Mail(1, 1);
            mail.stHead.dwSrcUID = 77;
            mail.stContent.bType = (byte)ENMMAILTYPE.ENMMAILTYPE_GIFT;

            item.Init(mail);

            Assert.Equal("uid:77", item.mailSender.text);
        }

        [Fact]
        public void MailVersionPacksMajorHighAndRoundTrips()
        {
            DataVersion v = new DataVersion { dwMajor = 0xFFFFFFFF, dwMinor = 0x80000001 };
            ulong packed = ssUtil.MailVersionToLong(v);
            Assert.Equal(0xFFFFFFFF80000001UL, packed);
            DataVersion back = ssUtil.LongToMailVersion(packed);
            Assert.Equal(v.dwMajor, back.dwMajor);
            Assert.Equal(v.dwMinor, back.dwMinor);
            Assert.True(ssUtil.MailVersionToLong(new DataVersion { dwMajor = 2 }) > ssUtil.MailVersionToLong(new DataVersion { dwMajor = 1, dwMinor = uint.MaxValue }));
        }
    }

    public class Job32_FriendsTests
    {
        static PlayerVisibleBaseInfoForFriendList Friend(uint uid, ulong thisWeek, ulong lastWeek)
        {
            PlayerVisibleBaseInfoForFriendList f = new PlayerVisibleBaseInfoForFriendList();
            f.dwUID = uid;
            f.ullEnlareMaxSingleGameScoreThisWeek = thisWeek;
            f.ullEnlareMaxSingleGameScoreLastWeek = lastWeek;
            return f;
        }

        [Fact]
        public void FriendBoardRanksFriendsAndSelfByWeeklyScore()
        {
            BootedGame.Game();
            ssPlayerInfo.ID = 500;
            ssPlayerInfo.m_SelfPlayerBaseInfo = new PlayerBaseInfo();
            ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.stID.dwUID = 500;
            ssPlayerInfo.m_SelfPlayerBaseInfo.stVisibleInfo.ullEnlareMaxSingleGameScoreThisWeek = 300;
            ssFriendData.m_FriendList.Clear();
            ssFriendData.m_FriendList[1] = Friend(1, 100, 0);
            ssFriendData.m_FriendList[2] = Friend(2, 400, 0);
            ssFriendData.m_FriendList[3] = Friend(3, 100, 50);

            ssFriendData.RebuildSortedFriendList();

            Assert.Equal(new uint[] { 2, 500, 3, 1 }, ssFriendData.m_SortedFriendList.ConvertAll(f => f.dwUID).ToArray());
            Assert.Equal(1, ssFriendData.MeSortedFriendListIndex);
            Assert.True(ssFriendData.IsFriend(3));
            Assert.False(ssFriendData.IsFriend(500));
            ssFriendData.m_FriendList.Clear();
            ssPlayerInfo.m_SelfPlayerBaseInfo = null;
        }

        [Fact]
        public void FighterBoardPutsSelfAheadOnlyOnATie()
        {
            ssPlayerInfo.ID = 500;
            PlayerVisibleBaseInfoForFriendList self = Friend(500, 0, 0), other = Friend(7, 0, 0);
            self.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore = 500;
            other.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore = 500;
            Assert.Equal(-1, ssFriendData.FighterFriendComparer(self, other));
            Assert.Equal(1, ssFriendData.FighterFriendComparer(other, self));
            other.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore = 501;
            Assert.Equal(1, ssFriendData.FighterFriendComparer(self, other));
            self.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore = 0;
            other.stThisWeekDFModeVisibleInfo.dwMainWeaponHighScore = 0;
            Assert.Equal(0, ssFriendData.FighterFriendComparer(self, other));
        }

        [Fact]
        public void FriendInAGameShowsTheInGameMarkerInsteadOfTheButtons()
        {
            BootedGame.Game();
            ssPlayerInfo.ID = 500;
            // The entry as its prefab holds it: each widget field a blank object, and the children it looks up by name.
            UnityEngine.GameObject go = new UnityEngine.GameObject("ItemFriend");
            go.SetActive(false);
            ItemFriend item = go.AddComponent<ItemFriend>();
            BootedGame.Widgets(item, 1, name => name == "uiPortrait" || name == "uiQQVip" || name == "goSpeBackGround");
            foreach (string path in new[] { "Name", "CarIcon", "Class", "VIP", "NobleVIP", "ButtonPVP/Flag", "ButtonPass/Background" })
            {
                UnityEngine.Transform parent = go.transform;
                foreach (string part in path.Split('/'))
                {
                    UnityEngine.Transform child = parent.Find(part) ?? new UnityEngine.GameObject(part).transform;
                    child.parent = parent;
                    parent = child;
                }
            }
            go.transform.Find("Name").gameObject.AddComponent<UILabel>();
            go.transform.Find("ButtonPVP/Flag").gameObject.AddComponent<UISprite>();
            go.transform.Find("ButtonPass/Background").gameObject.AddComponent<UISlicedSprite>();
            go.SetActive(true);
            ssFriendData.m_InGameFriendFlag[7] = 2;

            item.Init(Friend(7, 0, 0), 0);

            Assert.True(item.m_InGameFriendFlag.activeSelf);
            Assert.False(item.m_ButtonPass.activeSelf);
            ssFriendData.m_InGameFriendFlag.Clear();
            UnityEngine.Object.DestroyImmediate(go);
        }

        [Fact]
        public void InvitePagesAreEachFetchedOnceWhileALaterPageIsWaiting()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            ssFriendInviteData.Reset();
            ssFriendInviteData.GetInviteFriendData(1, 30, l => { });
            ssFriendInviteData.GetInviteFriendData(2, 30, l => { });
            CSMsg reply = GameBoot.Reply(CSMSGIDS.CSMSGID_RESGETOUTGAMEFRIENDLISTBYPAGE, BootedGame.Queued(CSMSGIDS.CSMSGID_REQUESTGETOUTGAMEFIREDNLISTBYPAGE)[0].stHead.wMsgSeq);
            (reply.stMsgPara.stResGetOutgameFriendListByPage.dwPageNum, reply.stMsgPara.stResGetOutgameFriendListByPage.dwPageSize) = (1, 30);
            GameBoot.Dispatch(reply);

            Assert.Equal(new uint[] { 1, 2 }, BootedGame.Queued(CSMSGIDS.CSMSGID_REQUESTGETOUTGAMEFIREDNLISTBYPAGE).ConvertAll(m => m.stMsgPara.stReqGetOutgameFriendListByPage.dwPageNum).ToArray());
            ssFriendInviteData.Reset();
            GameBoot.ResetNetwork();
        }
    }

    public class Job33_ChatTests
    {
        static void Configure(ushort worldCache, int totalCache)
        {
            ssChatData.ResetAllRecordList();
            SSRes.ChatChannelConf world = new SSRes.ChatChannelConf();
            world.wChannelType = (ushort)CHAT_CHANNEL_TYPE.CHANNEL_WORLD;
            world.wCacheCnt = worldCache;
            ssChatData.m_ChannelConfDict = new Dictionary<CHAT_CHANNEL_TYPE, SSRes.ChatChannelConf> { { CHAT_CHANNEL_TYPE.CHANNEL_WORLD, world } };
            SSRes.ChatCommonConf total = new SSRes.ChatCommonConf();
            total.dwID = (uint)SSRes.CHAT_COMM_CONF.CHAT_COMM_CONF_TOTAL_CACHE_NUM;
            total.iIntVal = totalCache;
            ssChatData.m_CommonConfList = new List<SSRes.ChatCommonConf> { total };
        }

        // Empty tables load again from the config on next use.
        static void Restore()
        {
            ssChatData.ResetAllRecordList();
            ssChatData.m_ChannelConfDict = new Dictionary<CHAT_CHANNEL_TYPE, SSRes.ChatChannelConf>();
            ssChatData.m_CommonConfList = new List<SSRes.ChatCommonConf>();
        }

        static ChatRecord Record(CHAT_CHANNEL_TYPE channel, string text)
        {
            return new ChatRecord { channel = channel, textContent = text };
        }

        [Fact]
        public void ChannelCacheKeepsTheNewestRecordsPerChannelAndOverall()
        {
            Configure(2, 3);
            ssChatData chat = new ssChatData();
            foreach (string t in new[] { "w1", "w2", "w3" }) chat.AddToChannelCacheList(Record(CHAT_CHANNEL_TYPE.CHANNEL_WORLD, t));
            chat.AddToChannelCacheList(Record(CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE, "p1"));

            Assert.Equal(new[] { "w2", "w3" }, chat.GetChatRecordList(CHAT_CHANNEL_TYPE.CHANNEL_WORLD).ConvertAll(r => r.textContent).ToArray());
            Assert.Equal(new[] { "p1" }, chat.GetChatRecordList(CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE).ConvertAll(r => r.textContent).ToArray());
            Assert.Equal(new[] { "w2", "w3", "p1" }, chat.GetCompositeChatRecordList().ConvertAll(r => r.textContent).ToArray());
            Assert.Equal(10, ssChatData.GetChannelMaxCacheNum(CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE));
            Restore();
        }

        static byte[] Bytes(string s, int size)
        {
            byte[] b = new byte[size];
            Encoding.UTF8.GetBytes(s).CopyTo(b, 0);
            return b;
        }

        static CSMsg WorldMessage(uint sender, string name, string text)
        {
            CSMsg msg = GameBoot.Reply(CSMSGIDS.CSMSGID_NTYCHATMSG, 0);
            NtyChatInfo nty = msg.stMsgPara.stCSNtyChatInfo.stNtyChatInfo;
            nty.bMsgType = (byte)CHAT_MSG_TYPE.CHAT_MSG_TYPE_NORMAL;
            nty.bChannel = (byte)CHAT_CHANNEL_TYPE.CHANNEL_WORLD;
            nty.stChatInfo.construct((long)CHAT_CHANNEL_TYPE.CHANNEL_WORLD);
            WorldChatInfo w = nty.stChatInfo.stWorldChatInfo;
            w.dwSenderUID = sender; w.dwGuildID = 7; w.dwCreateTime = 1234;
            w.szSenderName = Bytes(name, w.szSenderName.Length);
            w.szChatMsg = Bytes(text, w.szChatMsg.Length);
            return msg;
        }

        // The chat panel as its prefab holds it: each widget field a blank object of its type, four tabs;
        // the sub-panels (fields named ...Panel), which the panel checks for null, are left out.
        static ChatPanel Panel()
        {
            UnityEngine.GameObject go = new UnityEngine.GameObject("ChatPanel");
            go.SetActive(false);
            ChatPanel p = go.AddComponent<ChatPanel>();
            BootedGame.Widgets(p, 4, name => name.EndsWith("Panel"));
            p.chatInput.label = new UnityEngine.GameObject("label").AddComponent<UILabel>();
            go.SetActive(true);
            TestEnv.Frames(1);
            return p;
        }

        [Fact]
        public void WorldNoticesCountUnreadUnlessOwnAndTheWorldTabListsThemAndSendsOnTheirChannel()
        {
            BootedGame.Game();
            ssChatData.Instance.Reset();
            ssPlayerInfo.ID = 500;
            GameBoot.Dispatch(WorldMessage(42, "Ann", "hello"));
            GameBoot.Dispatch(WorldMessage(500, "me", "hi"));
            ChatRecord r = ssChatData.Instance.GetChatRecordList(CHAT_CHANNEL_TYPE.CHANNEL_WORLD)[0];
            Assert.Equal(new object[] { 42u, "Ann", 7u, "hello", 1234u, false },
                new object[] { r.senderId, r.senderName, r.motorcadeId, r.textContent, r.createTime, r.isLocalMade });
            Assert.Equal(1u, ssChatData.GetChannelNewMsgCnt(CHAT_CHANNEL_TYPE.CHANNEL_WORLD));
            Assert.Equal(1u, ssChatData.GetAllChannelNewMsgCnt());

            ssChatData.m_SpeakerCnt = 1;
            ssUtil.ServerTime = 1000000;                           // the send cooldown has run out
            BootedGame.ClearQueued();
            ChatPanel panel = Panel();
            panel.OnTabClick(panel.tabBtnGroups[1].gameObject);    // World
            Assert.Equal(2, panel.recordInfoGrid.transform.childCount);
            Assert.Equal(0u, ssChatData.GetAllChannelNewMsgCnt());   // read on the open tab
            panel.chatInput.text = "hi again";
            panel.SendMessage("OnSend");
            CSReqSendChatInfo sent = Assert.Single(BootedGame.Queued(CSMSGIDS.CSMSGID_SENDCHATINFO)).stMsgPara.stCSReqSendChatInfo;
            Assert.Equal((byte)CHAT_CHANNEL_TYPE.CHANNEL_WORLD, sent.bChannel);
            UnityEngine.Object.DestroyImmediate(panel.gameObject);
            ChatPanel.isShowing = false;
            BootedGame.ClearQueued();
            ssChatData.Instance.Reset();
            ssUtil.ServerTime = 0;
        }

        [Fact]
        public void RedPacketLineGoesToTheMotorcadeAsARedPacket()
        {
            Configure(10, 10);
            ssChatData chat = new ssChatData();
            chat.MakeRedPacketRecord(77, 500, "me", "gift");
            ChatRedPacketRecord r = Assert.IsType<ChatRedPacketRecord>(Assert.Single(chat.GetChatRecordList(CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE)));
            Assert.Equal(77ul, r.redPacketId);
            Assert.Equal(CHAT_MSG_TYPE.CHAT_MSG_TYPE_REDPACKET, r.msgType);
            Assert.Equal(1u, ssChatData.GetChannelNewMsgCnt(CHAT_CHANNEL_TYPE.CHANNEL_MOTORCADE));
            Restore();
        }

        [Fact]
        public void PrivateEchoOfOwnMessageTakesTheLastReceiver()
        {
            ssPlayerInfo.ID = 500;
            ssPlayerInfo.NickName = "me";
            ssChatData chat = new ssChatData();
            CSNtyChatInfo priv = new CSNtyChatInfo();
            priv.stNtyChatInfo.bChannel = (byte)CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE;
            priv.stNtyChatInfo.stChatInfo.construct((long)CHAT_CHANNEL_TYPE.CHANNEL_PRIVATE);
            priv.stNtyChatInfo.stChatInfo.stPrivateChatInfo.dwSenderUID = 42;
            Assert.Equal(new object[] { 500u, "me" }, new object[] { chat.GenerateChatRecord(priv).receiverId, chat.GenerateChatRecord(priv).receiverName });
            ssChatData.m_LastSendInfo = new ChatSendInfo { receiverId = 42, receiverName = "Ann" };
            priv.stNtyChatInfo.stChatInfo.stPrivateChatInfo.dwSenderUID = 500;
            Assert.Equal(42u, chat.GenerateChatRecord(priv).receiverId);
            ssChatData.m_LastSendInfo = null;
        }
    }

    public class Job34_MotorcadeTests
    {
        [Fact]
        public void MembersSortByVitalityThenScoreThenLastLogin()
        {
            List<GuildMember> members = new List<GuildMember>
            {
                new GuildMember { dwUID = 1, dwVitality = 5, ullMaxScore64 = 10, dwLastLogin = 100 },
                new GuildMember { dwUID = 2, dwVitality = 9, ullMaxScore64 = 1, dwLastLogin = 1 },
                new GuildMember { dwUID = 3, dwVitality = 5, ullMaxScore64 = 10, dwLastLogin = 200 },
                new GuildMember { dwUID = 4, dwVitality = 5, ullMaxScore64 = 20, dwLastLogin = 1 },
            };
            members.Sort(ssMotorcadeData.SortByMember);
            Assert.Equal(new uint[] { 2, 4, 3, 1 }, members.ConvertAll(m => m.dwUID).ToArray());
        }
    }

    public class Job35_RankTests
    {
        [Fact]
        public void WorldRankPageIsRequestedOnce()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            int answered = 0;
            ssWorldRankData.LoadWorldRankList(30, 30, (o, l) => answered++);
            ssWorldRankData.LoadWorldRankList(30, 30, (o, l) => answered++);

            List<CSMsg> sent = BootedGame.Queued(CSMSGIDS.CS_PERFORM_WORLD_RANK);
            Assert.Single(sent);
            CSReqMatchWorldRankingPara para = sent[0].stMsgPara.stReqMatchWorldRankingPara;
            Assert.Equal((byte)ssWorldRankData.RequestType.Rank, para.bReqFlag);
            Assert.Equal(30u, para.dwOffset);
            Assert.Equal(30u, para.dwLength);
            Assert.Equal(1, answered);
        }

        [Fact]
        public void AClosedBoardReplyDoesNotBlockTheNextPageLoad()
        {
            BootedGame.Game();
            BootedGame.ClearQueued();
            GameBoot.Set(typeof(ssWorldRankData), "loadWorldRankCallback", null);   // left by a load never answered
            GameBoot.Set(typeof(ssWorldRankData), "lastRequestTime", float.NaN);
            ssWorldRankData.LoadWorldRankList(30, 30, (o, l) => { });
            CSMsg reply = GameBoot.Reply(CSMSGIDS.CSMSGID_RESMATCHWORLDRANKING, Assert.Single(GameBoot.Queued()).stHead.wMsgSeq);
            reply.stMsgPara.stResMatchWorldRankingPara.bIsOpen = 0;
            GameBoot.Dispatch(reply);

            GameBoot.Set(typeof(ssWorldRankData), "lastRequestTime", float.NaN);   // past the 1.5 s spacing
            ssWorldRankData.LoadWorldRankList(30, 30, (o, l) => { });
            Assert.Equal(2, BootedGame.Queued(CSMSGIDS.CS_PERFORM_WORLD_RANK).Count);
            GameBoot.ResetNetwork();
            GameBoot.Set(typeof(ssWorldRankData), "loadWorldRankCallback", null);
            GameBoot.Set(typeof(ssWorldRankData), "lastRequestTime", float.NaN);
        }
    }
}
