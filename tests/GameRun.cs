using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game in process, the way the start drives it: a fresh GAME_DATA_DIR, a fixed
/// seed, the scene set up by the start, and typed commands.</summary>
public class GameRun
{
    public readonly List<string> Log = new List<string>();
    public readonly string DataDir;

    public GameRun(int scene = 1, int seed = 7, string dataDir = null)
    {
        DataDir = dataDir ?? NewDataDir();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        // No withdrawal server unless a test starts one: a closed loopback port answers at once.
        if (Environment.GetEnvironmentVariable("HONGBAO_SERVER") == null)
            Environment.SetEnvironmentVariable("HONGBAO_SERVER", "http://127.0.0.1:9");
        Debug.Sink = (t, m) => Log.Add(t + ": " + m);
        // Each run is a new process for the game: its static state starts afresh from the saved data.
        Program.Start(scene, seed, ResetStatics);
        Host.Run(1);
    }

    static string NewDataDir() => Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    /// <summary>A start on saved PlayerPrefs, as earlier play left them: their JSON, or an object of key/values.</summary>
    public static GameRun Saved(object prefs)
    {
        var dir = NewDataDir();
        Directory.CreateDirectory(dir);
        File.WriteAllText(Path.Combine(dir, "playerprefs.json"), prefs as string ?? JsonConvert.SerializeObject(prefs));
        return new GameRun(dataDir: dir);
    }

    /// <summary>A start on the state that save leaves: saved in a first start, read by a second.</summary>
    public static GameRun After(Action save, int seed = 7)
    {
        var first = new GameRun(seed: seed);
        save();
        PlayerPrefs.Save();
        return new GameRun(seed: seed, dataDir: first.DataDir);
    }

    /// <summary>Carries out typed commands, one a line; returns what they printed.</summary>
    public List<string> Do(string commands)
    {
        var printed = new List<string>();
        foreach (var line in commands.Split('\n'))
            Commands.Run(line, printed.Add);
        return printed;
    }

    // The game's static fields as the process began, before any run: values, or JSON of the objects' fields
    // (JsonUtility: fields only, so no property writes through to PlayerPrefs).
    static readonly List<(FieldInfo field, object value, string json)> pristine = Snapshot();

    static List<(FieldInfo, object, string)> Snapshot()
    {
        var list = new List<(FieldInfo, object, string)>();
        foreach (var type in typeof(UserData).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            foreach (var f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (f.IsLiteral || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                var v = f.GetValue(null);
                if (v == null || v is string || f.FieldType.IsValueType) list.Add((f, v, null));
                else try { list.Add((f, null, JsonUtility.ToJson(v))); } catch (JsonException) { }
            }
        return list;
    }

    static void ResetStatics()
    {
        foreach (var (f, v, json) in pristine)
            f.SetValue(null, json == null ? v : JsonUtility.FromJson(json, f.FieldType));
    }

    public string Text(string path) => Host.Lookup(path).GetComponent<UnityEngine.UI.Text>().text;
    public bool Active(string path) => Host.Lookup(path)?.activeInHierarchy == true;
    /// <summary>How many times the video or interstitial ad of that name was shown.</summary>
    public int Views(string ad) => Log.Count(l => l.Contains("adlog param = " + ad + "#"));
    public IEnumerable<string> Errors => Log.Where(l => l.StartsWith("Exception"));
}
