// The tests' part of the player: points the engine stand-in at the repository's resources and at a
// scratch data folder, and runs frames. Tests share the game's static state, so they run one at a time.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestEnv
{
    static bool s_Ready;

    public static string Root
    {
        get
        {
            string dir = AppContext.BaseDirectory;
            while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")) && !Directory.Exists(Path.Combine(dir, "LinkDetStates", "Resources")))
            {
                dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
            }
            return dir;
        }
    }

    public static void Init()
    {
        if (s_Ready) return;
        s_Ready = true;
        string data = Path.Combine(Path.GetTempPath(), "linkdetstates-tests-" + Environment.ProcessId);
        Directory.CreateDirectory(data);
        EnginePlayer.SetPaths(Path.Combine(Root, "LinkDetStates", "Resources"), data, Path.Combine(data, "cache"));
        // The installed app version the device reports (the game falls back to this number off the device).
        EnginePlayer.SetDevice(Path.Combine(data, "storage"), Path.Combine(data, "tomb"), "1.1.0.1700");
        Directory.CreateDirectory(Utility.LocalStoragePath);
        // The prefab boot reads a script from, handed in as the player does.
        EnginePlayer.CreatePrefab("GFX/ssGFXQuality", typeof(ssGFXQuality));
        // The speed-up curves boot reads (Resources/Curves, a SpeedUpCfg each): by percent of top
        // speed, full acceleration from a stop down to none at 110%; no wind drag.
        Keyframe[] accel = { new Keyframe { time = 0f, value = 1f }, new Keyframe { time = 110f, value = 0f } };
        EnginePlayer.CreatePrefab("Curves/AccelCurve_0", typeof(SpeedUpCfg)).GetComponent<SpeedUpCfg>().speedUpCurves = new AnimationCurve { keys = accel };
        EnginePlayer.CreatePrefab("Curves/WindDragCurve_0", typeof(SpeedUpCfg)).GetComponent<SpeedUpCfg>().speedUpCurves = new AnimationCurve();
    }

    public static void Frames(int count, float dt = 1f / 30f)
    {
        Init();
        for (int i = 0; i < count; i++) EnginePlayer.Step(dt);
    }
}
