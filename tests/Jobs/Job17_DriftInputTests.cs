using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // The player's input reaches the player's car (steering, drift through the actor's drift control).
    public class Job17_DriftInputTests
    {
        // Interface double that records its calls; named members answer what the test gives them.
        public class Rec : DispatchProxy
        {
            public readonly List<(string name, object[] args)> Calls = new List<(string, object[])>();
            public readonly Dictionary<string, Func<object>> Returns = new Dictionary<string, Func<object>>();

            protected override object Invoke(MethodInfo m, object[] args)
            {
                Calls.Add((m.Name, args));
                if (Returns.TryGetValue(m.Name, out Func<object> f)) return f();
                // Unnamed members answer their return type's default: 0, false or the zero enum
                // value for value types, null for reference types. Void is left out because
                // Activator cannot create it.
                return m.ReturnType.IsValueType && m.ReturnType != typeof(void) ? Activator.CreateInstance(m.ReturnType) : null;
            }

            /// <summary>
            /// The object DispatchProxy.Create returns is the Rec instance itself, so the cast
            /// through object hands back the recorder behind the interface.
            /// </summary>
            public static T Make<T>(out Rec rec) { T t = Create<T, Rec>(); rec = (Rec)(object)t; return t; }
        }

        [Fact]
        public void PlayerActor_KeysSteerAndDriftTheCar_ReleaseEndsTheDrift()
        {
            TestEnv.Init();
            // Modules left registered by an earlier test would otherwise answer in place of the
            // doubles registered below.
            GamePub.GetInstance().Release();
            // The test Input reads held keys from this static set, so adding and removing keys
            // here is how key presses are simulated.
            var held = (HashSet<KeyCode>)typeof(Input).GetField("s_Held", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            IVehicle veh = Rec.Make<IVehicle>(out Rec car);
            IVehicleMotionCtrl motion = Rec.Make<IVehicleMotionCtrl>(out Rec moves);
            var actions = new VehicleActionMgr();
            actions.Init(veh);
            var model = new GameObject("model");
            car.Returns["GetActorType"] = () => ActorType.ActorTypePlayer;
            car.Returns["get_MotionCtrl"] = () => motion;
            car.Returns["get_ActionMgr"] = () => actions;
            // Each read of ECU builds a fresh double with nothing set, so every member answers its
            // default.
            car.Returns["get_ECU"] = () => Rec.Make<IVehicleECU>(out _);
            car.Returns["GetModelGO"] = () => model;
            IActorMgr actorMgr = Rec.Make<IActorMgr>(out Rec am);
            am.Returns["GetCurrentGameState"] = () => ActorGameState.Racing;
            IVehicleMgr vehicleMgr = Rec.Make<IVehicleMgr>(out Rec vm);
            vm.Returns["CreateVehicleFromParams"] = () => veh;
            GamePub.GetInstance().RegisterModule(actorMgr);
            GamePub.GetInstance().RegisterModule(vehicleMgr);
            var input = new GameObject("input").AddComponent<InputModule>();
            new GameObject("bhv").AddComponent<GameBehaviourMgr>();
            var actor = new Actor();
            actor.Init(GamePub.GetInstance(), 1, BTType.Player, 0, null);
            try
            {
                // The drift is asserted on the first frame, so one frame with both keys held must
                // be enough to start it.
                held.Add(KeyCode.A); held.Add(KeyCode.Q);               // steer left, left drift button
                input.UpdateInput(0.1f);
                actor.Update(0.1f);
                var steer = moves.Calls.FindLast(c => c.name == "Steer").args;
                Assert.Equal(VehicleSteerDir.SteerLeft, steer[0]);
                Assert.Equal(0.2f, (float)steer[1], 3);
                var drift = (DriftActionParam)moves.Calls.FindLast(c => c.name == "ToggleDrift").args[0];
                Assert.True(drift.mHandbrake && drift.mDriftDir == VehicleSteerDir.SteerLeft && drift.mSteerDir == VehicleSteerDir.SteerLeft);
                Assert.True(actions.IsActionRunning(drift));

                // Releasing every key and stepping one more frame is the only thing that ends the
                // drift here.
                held.Clear();
                input.UpdateInput(0.1f);
                actor.Update(0.1f);
                Assert.False(actions.IsActionRunning(drift));
                Assert.Equal(new object[] { VehicleSteerDir.None, 0f }, moves.Calls.FindLast(c => c.name == "Steer").args);
            }
            finally
            {
                // Held keys and registered modules are static. They are cleared even when an
                // assert fails, so later tests start clean.
                held.Clear();
                GamePub.GetInstance().Release();
            }
        }
    }
}
