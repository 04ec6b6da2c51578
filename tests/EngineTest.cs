using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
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

    /// <summary>A start after the tutorial has been passed: the main screen.</summary>
    protected GameHost StartMain(int seed = 1)
    {
        UserData.firstTutorialPassed = true;
        UnityEngine.Random.InitState(seed);
        return Start();
    }

    protected static GameScene Game { get { return Object.FindObjectOfType<GameScene>(); } }
    protected static Player Cube { get { return Object.FindObjectOfType<Player>(); } }
    protected static bool IsState(State s) { return AppManager.instance.isState(s); }
    protected static int NextGate { get { return Object.FindObjectsOfType<CubeGate>().Min(g => g.number); } }

    /// <summary>Taps up to the next gate and waits until the cube has collected it.</summary>
    protected void CollectGate()
    {
        int next = NextGate;
        while (Cube.tapsNumber < next) host.Run("tap");
        for (int i = 0; i < 1200 && NextGate == next; i++) host.Wait(GameHost.FrameTime);
        Assert.NotEqual(next, NextGate);
    }

    /// <summary>One tap too many, then the crash and its animation.</summary>
    protected void Crash()
    {
        host.Run("tap");
        if (Cube.tapsNumber == NextGate) host.Run("tap");
        for (int i = 0; i < 1200 && GameObject.Find("clickCanvas") != null; i++) host.Wait(GameHost.FrameTime);
        host.Wait(0.6f);
    }

    protected void Run(params string[] commands)
    {
        foreach (var c in commands) host.Run(c);
    }

    /// <summary>What the program prints while the action runs.</summary>
    protected static string Output(Action action)
    {
        var output = new StringWriter();
        var stdout = Console.Out;
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(stdout); }
        return output.ToString();
    }

    protected string Output(params string[] commands) { return Output(() => Run(commands)); }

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
