// The start: does the Unity player's part and no more. It points the game at this machine (the
// resources folder, the data folders and the server setting the game reads), creates the first
// scene's root object with the game's ssGame component, and runs the frame loop.
// Usage: Player [frames] [host:port]   (defaults: 300 frames, 127.0.0.1:8081)
using System;
using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
    static int Main(string[] args)
    {
        int frames = args.Length > 0 ? int.Parse(args[0]) : 300;
        string server = args.Length > 1 ? args[1] : "127.0.0.1:8081";
        string root = FindRoot(AppContext.BaseDirectory);
        string data = Path.Combine(Path.GetTempPath(), "linkdetstates-player");
        Directory.CreateDirectory(data);
        EnginePlayer.Trace = true;
        EnginePlayer.SetPaths(Path.Combine(root, "LinkDetStates", "Resources"), data, Path.Combine(data, "cache"));
        // The installed app version the device reports (the game falls back to this number off the device).
        EnginePlayer.SetDevice(Path.Combine(data, "storage"), Path.Combine(data, "tomb"), "1.1.0.1700");
        // The server setting the game reads: CustomConfig.txt "host:port" under Utility.LocalStoragePath.
        Directory.CreateDirectory(Utility.LocalStoragePath);
        File.WriteAllText(Path.Combine(Utility.LocalStoragePath, "CustomConfig.txt"), server);

        // The built game's prefabs that boot reads a script from (their art is not part of the build here).
        EnginePlayer.CreatePrefab("GFX/ssGFXQuality", typeof(ssGFXQuality));

        GameObject boot = new GameObject("ssGame");
        boot.AddComponent<ssGame>();
        for (int i = 0; i < frames && !EnginePlayer.QuitRequested; i++)
        {
            EnginePlayer.Step(1f / 30f);
            if (i == 0 || (i + 1) % 100 == 0)
            {
                Debug.Log("Player: frame " + Time.frameCount + ", " + Object.FindObjectsOfType(typeof(MonoBehaviour)).Length + " scripts running");
            }
        }
        foreach (Object o in Object.FindObjectsOfType(typeof(MonoBehaviour)))
        {
            Debug.Log("Player: script " + o.GetType().Name + " on '" + o.name + "'");
        }
        EnginePlayer.Shutdown();
        Debug.Log("Player: stopped after " + Time.frameCount + " frames");
        return 0;
    }

    static string FindRoot(string dir)
    {
        while (dir != null && !File.Exists(Path.Combine(dir, "Game.sln")))
        {
            dir = Path.GetDirectoryName(dir.TrimEnd(Path.DirectorySeparatorChar));
        }
        return dir ?? Directory.GetCurrentDirectory();
    }
}
