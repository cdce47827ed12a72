using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh world at scene 0, with its own saved prefs file, and keeps what the
/// game prints.
/// </summary>
public abstract class WorldTest : IDisposable
{
    protected readonly List<string> printed = new List<string>();
    readonly string prefs = Path.GetTempFileName();

    protected WorldTest()
    {
        File.Delete(prefs);
        PlayerPrefs.FilePath = prefs;
        World.Output = printed.Add;
        Scenes.Start();
    }

    public void Dispose() => File.Delete(prefs);

    /// <summary>Runs host commands, one a line.</summary>
    protected void Run(params string[] commands)
    {
        foreach (var c in commands) Commands.Run(c);
    }

    /// <summary>Loads a scene straight away, as LoadScene would at the next frame.</summary>
    protected void Load(int scene) => World.Load(scene);

    protected static T Find<T>() where T : class => World.All<T>().FirstOrDefault();

    protected bool Saw(string line) => printed.Contains(line);
}
