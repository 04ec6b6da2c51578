using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh world and prefs file, and fails on any error or exception logged.</summary>
public abstract class EngineTest : IDisposable
{
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
    protected GameHost host;

    protected EngineTest()
    {
        Engine.Reset();
        Debug.errors.Clear();
        PlayerPrefs.path = prefs;
    }

    /// <summary>Starts the program on a scene, as the start command does.</summary>
    protected GameHost Start(string scene = "GameScene")
    {
        PlayerPrefs.Save();
        host = new GameHost(scene, prefs);
        return host;
    }

    protected void Run(params string[] commands)
    {
        foreach (var c in commands) host.Run(c);
    }

    protected static T Find<T>(string name) where T : Component
    {
        return GameObject.Find(name)?.GetComponent<T>();
    }

    protected static bool Shown(string name) { return GameObject.Find(name) != null; }

    public void Dispose()
    {
        host?.Stop();
        File.Delete(prefs);
        Assert.Empty(Debug.errors);
    }
}
