using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Protocol;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // Shared by the Job01-06 tests: the game booted as the player boots it, and reads/writes of
    // fields the game keeps private (the notification map, singletons the tests must renew).
    internal static class GameBoot
    {
        public static ssGame Boot()
        {
            TestEnv.Init();                                   // hands in the boot prefab as the player does
            // A boot that stopped half way (another test's, without the prefab) is made again;
            // the chat notice is the last thing Awake registers.
            if (ssGame.Instance == null || !Get<Dictionary<CSMSGIDS, CSMsgDelegate>>(Network.Instance, "mServerNotificationMap").ContainsKey(CSMSGIDS.CSMSGID_NTYCHATMSG))
            {
                if (ssGame.Instance != null)
                {
                    // DestroyImmediate is used rather than Destroy, so the old game is gone before
                    // the new one's Awake.
                    UnityEngine.Object.DestroyImmediate(ssGame.Instance.gameObject);
                    // Reset along with the object, so the new ssGame starts with no instance
                    // recorded.
                    Set(typeof(ssGame), "SingletonInstance", null);
                }
                new GameObject("ssGame").AddComponent<ssGame>();
                // AddComponent has already run Awake; the frame lets Start run too.
                TestEnv.Frames(1);
            }
            return ssGame.Instance;
        }

        // No session, no pending callbacks, nothing queued or connected.
        public static void ResetNetwork()
        {
            Boot();
            Network.Instance.Reset();
            LoginInfo.Instance.Reset();
        }

        static FieldInfo Find(Type t, string name)
        {
            // Fields of any visibility, static or instance, are found. Private fields of a base
            // class are not found. A name that is not found gives null, and Get and Set then
            // throw.
            return t.GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public static T Get<T>(object owner, string name)
        {
            // A Type reads a static field; any other owner reads its instance field.
            Type t = owner as Type ?? owner.GetType();
            return (T)Find(t, name).GetValue(owner is Type ? null : owner);
        }

        public static void Set(object owner, string name, object value)
        {
            Type t = owner as Type ?? owner.GetType();
            Find(t, name).SetValue(owner is Type ? null : owner, value);
        }

        // A server message as it arrives: head id and sequence, the selected body constructed.
        public static CSMsg Reply(CSMSGIDS id, ushort seq)
        {
            CSMsg msg = new CSMsg();
            // Construct comes first, because a construct after setting the id and sequence could
            // reset them.
            msg.stHead.construct();
            msg.stHead.wMsgID = (ushort)id;
            msg.stHead.wMsgSeq = seq;
            msg.stMsgPara.construct((long)id);
            return msg;
        }

        // The requests waiting in Network's send queue, oldest first.
        public static List<CSMsg> Queued()
        {
            return Get<Queue<Network.MsgQueueInfo>>(Network.Instance, "mCSMsgQueue").Select(q => q.msg).ToList();
        }

        public static void Dispatch(CSMsg msg)
        {
            // There is no sender endpoint; ref needs a variable.
            System.Net.IPEndPoint none = null;
            Network.Instance.ProcessMsg(msg, ref none);
        }
    }

    public class Job01_BootTests
    {
        static readonly CSMSGIDS[] BootNotifications =
        {
            CSMSGIDS.CSMSGID_NTYREFRESHTOKEN, CSMSGIDS.CSMSGID_NTYSVRKICKOFF, CSMSGIDS.CSMSGID_NTYACHIEVEMENTUPDATED,
            CSMSGIDS.CSMSGID_NTYLEVELUP, CSMSGIDS.CSMSGID_NTYTASKUPDATED, CSMSGIDS.CSMSGID_NTYTRAINTASKUPDATED,
            CSMSGIDS.CSMSGID_NTYSYSTEMBROADCAST, CSMSGIDS.CSMSGID_NTYMAILUPDATED, CSMSGIDS.CSMSGID_NTYMSGSEGMENT,
            CSMSGIDS.CSMSGID_NTYMSGUNPACKFAILED, CSMSGIDS.CSMSGID_NTYUPDATETROPHY, CSMSGIDS.CSMSGID_NTYITEMOVERDUEPARA,
            CSMSGIDS.CSMSGID_NTYTRIGGERGETFIREINFO, CSMSGIDS.CSMSGID_NTYREADMATCH, CSMSGIDS.CSMSGID_NTYMATCHINGTIMEOUT,
            CSMSGIDS.CSMSGID_NTYUPDATEGEMSDATA, CSMSGIDS.CSMSGID_NTYMULREADMATCH, CSMSGIDS.CSMSGID_NTYMULMATCHINGTIMEOUT,
            CSMSGIDS.CSMSGID_NTYUPDATESWEEPTICKET, CSMSGIDS.CSMSGID_NTFGUILDMSG, CSMSGIDS.CSMSGID_NTYCARPARTBUYNUM,
            CSMSGIDS.CSMSGID_NTYCARTEAMGRADE, CSMSGIDS.CSMSGID_NTYTRIGGERGETDRIFTCARINFO, CSMSGIDS.CSMSGID_NTYCHATMSG,
        };

        [Fact]
        public void BootMakesTheGameSingletonNetworkConfigAndServerNotifications()
        {
            GameBoot.Boot();                                              // then made again, as the player makes it
            UnityEngine.Object.DestroyImmediate(ssGame.Instance.gameObject);
            GameBoot.Set(typeof(ssGame), "SingletonInstance", null);
            var map = GameBoot.Get<Dictionary<CSMSGIDS, CSMsgDelegate>>(Network.Instance, "mServerNotificationMap");
            // Emptied so the check below proves that the new boot registers every notification.
            map.Clear();

            ssGame game = new GameObject("ssGame").AddComponent<ssGame>();
            TestEnv.Frames(2);

            Assert.Same(game, ssGame.Instance);
            Assert.NotNull(game.CurrentWGPlatform);
            Assert.Same(Network.Instance, GameObject.Find("Network").GetComponent<Network>());
            Assert.Same(game.m_PlayerProfile, ssPlayerProfile.Instance);
            Assert.True(ssPlayerProfile.Instance.IsSuccessfulTip(0));   // LocalConfig/TipsFormat loaded
            Assert.Equal(100, ssPlayerProfile.Instance.GetExp(2));      // LocalConfig/Exp loaded
            Assert.True(PlayerPrefs.HasKey("HelpFinished"));
            // Every boot notification has its own id in the map: no two names share a number.
            Assert.Equal(BootNotifications.Length, BootNotifications.Distinct().Count());
            // Both sides are sorted, so registration order does not matter. An extra or a missing
            // id still fails.
            Assert.Equal(BootNotifications.OrderBy(x => x), map.Keys.OrderBy(x => x));
            Assert.All(map.Values, Assert.NotNull);
        }

        [Fact]
        public void CoroutineManagerStepsRoutinesByTheirYieldsAndRunsInvokesOnce()
        {
            CoroutineManager.Clear();
            CoroutineManager.SetPause(false);
            // Time starts at 100.
            CoroutineManager.Init(100f);
            List<string> log = new List<string>();
            System.Collections.IEnumerator Routine()
            {
                log.Add("a"); yield return 1.0f;
                log.Add("b"); yield return 0.5f;
                log.Add("c");
            }
            CoroutineManager.StartCoroutine(Routine(), "r");
            CoroutineManager.Invoke(typeof(Job01_BootTests), nameof(Mark), 2f, log, "inv");
            // Both invokes are due at 102.
            CoroutineManager.Invoke(typeof(Job01_BootTests), nameof(Mark), 2f, log, "gone");
            // "inv" is removed and "gone" stays.
            CoroutineManager.RemoveInvoke(typeof(Job01_BootTests), nameof(Mark));   // first match only
            // An unknown method name, due at once.
            CoroutineManager.Invoke(typeof(Job01_BootTests), "NoSuchMethod", 0f);

            CoroutineManager.Update(100f);           // first step at once; a failing invoke is dropped
            Assert.Equal(new[] { "a" }, log);
            // After its first step the routine waits 1.0, until 101.
            CoroutineManager.Update(100.9f);
            Assert.Equal(new[] { "a" }, log);
            CoroutineManager.SetPause(true);
            CoroutineManager.Update(101.2f);         // paused: nothing moves
            Assert.Equal(new[] { "a" }, log);
            CoroutineManager.SetPause(false);
            // b was due at 101.0 but still waits at 101.2, so the paused time moved it later.
            CoroutineManager.Update(101.2f);         // the paused span is not counted
            Assert.Equal(new[] { "a" }, log);
            CoroutineManager.Update(101.5f);
            Assert.Equal(new[] { "a", "b" }, log);
            // After b the routine waits another 0.5, and the invoke waits its 2 plus the paused
            // time. Both have run by 102.4.
            CoroutineManager.Update(102.4f);
            Assert.Equal(new[] { "a", "b", "c", "gone" }, log);
            CoroutineManager.Update(110f);
            Assert.Equal(4, log.Count);              // the routine ended and the invoke ran once
        }

        static void Mark(List<string> log, string what)
        {
            log.Add(what);
        }

        [Fact]
        public void CoroutineManagerRunsTheNextDueInvokeWhenOneCancelsAnEarlierEntry()
        {
            CoroutineManager.Clear();
            CoroutineManager.SetPause(false);
            CoroutineManager.Init(0f);
            List<string> log = new List<string>();
            // Due at 5, so it is still waiting when CancelMark runs.
            CoroutineManager.Invoke(typeof(Job01_BootTests), nameof(Mark), 5f, log, "later");
            CoroutineManager.Invoke(typeof(Job01_BootTests), nameof(CancelMark), 0f, log);
            // Due at the same time as CancelMark and queued after it; removing an earlier entry
            // must not skip it.
            CoroutineManager.Invoke(typeof(Job01_BootTests), nameof(Mark), 0f, log, "next");
            CoroutineManager.Update(0f);
            Assert.Equal(new[] { "cancel", "next" }, log);
            // At 10 "later" would have been due, yet the log stays at two.
            CoroutineManager.Update(10f);
            Assert.Equal(2, log.Count);                // "later" was cancelled
        }

        static void CancelMark(List<string> log)
        {
            log.Add("cancel");
            CoroutineManager.RemoveInvoke(typeof(Job01_BootTests), nameof(Mark));
        }

        [Fact]
        public void SingletonKeepsOneInstanceUntilDestroyed()
        {
            // Start from no instance.
            ExceptionHandler.DestroyInstance();
            Assert.False(Singleton<ExceptionHandler>.IsValidate());
            ExceptionHandler first = ExceptionHandler.GetInstance();
            Assert.Same(first, ExceptionHandler.GetInstance());
            // Making the instance registers its DestroyInstance with SingletonStat. Delegates
            // compare equal by target and method.
            Assert.Contains((SingletonStat.DestroyInstance)Singleton<ExceptionHandler>.DestroyInstance, SingletonStat.DestroyInstanceDelegate);
            ExceptionHandler.DestroyInstance();
            Assert.False(Singleton<ExceptionHandler>.IsValidate());
            // After a destroy, a new instance is made.
            Assert.NotSame(first, ExceptionHandler.GetInstance());
        }
    }
}
