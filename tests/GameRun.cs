using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A run of the game in process, the way the start drives it: a fresh GAME_DATA_DIR, a fixed
/// seed, the scene set up by the start, and typed commands.</summary>
public class GameRun
{
    public readonly List<string> Log = new List<string>();
    public readonly List<string> Out = new List<string>();
    public readonly string DataDir;

    public GameRun(int scene = 1, int seed = 7, string dataDir = null)
    {
        DataDir = dataDir ?? Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        // No withdrawal server unless a test starts one: a closed loopback port answers at once.
        if (Environment.GetEnvironmentVariable("HONGBAO_SERVER") == null)
            Environment.SetEnvironmentVariable("HONGBAO_SERVER", "http://127.0.0.1:9");
        Debug.Sink = (t, m) => Log.Add(t + ": " + m);
        Program.Start(scene, seed);
        Host.Run(1);
    }

    /// <summary>Carries out typed commands, one a line; returns what they printed.</summary>
    public List<string> Do(string commands)
    {
        var printed = new List<string>();
        foreach (var line in commands.Split('\n'))
            Commands.Run(line, printed.Add);
        Out.AddRange(printed);
        return printed;
    }

    public string Text(string path) => Host.Lookup(path).GetComponent<UnityEngine.UI.Text>().text;
    public bool Active(string path) => Host.Lookup(path)?.activeInHierarchy == true;
    public IEnumerable<string> Errors => Log.Where(l => l.StartsWith("Exception"));
}
