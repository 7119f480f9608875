using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new world, as a new play of the game: the engine's objects, scenes and time,
/// and the game's static state, with its own folder for saved data. What the game logs is kept.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Log = new List<string>();
    readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

    protected GameTest()
    {
        Engine.Reset(typeof(ManagerScenes).Assembly, typeof(GameScenes).Assembly);
        Application.persistentDataPath = dataPath;
        Application.logMessageReceived += Record;
    }

    /// <summary>Taps the active object of that name (or path), as NGUI's camera sends a click, and runs a frame.</summary>
    protected static void Tap(string name)
    {
        GameObject.Find(name).SendMessage("OnClick");
        Engine.Frame();
    }

    /// <summary>Presses (or releases) the active object of that name (or path), as NGUI's camera sends it, and runs a frame.</summary>
    protected static void Press(string name, bool pressed)
    {
        GameObject.Find(name).SendMessage("OnPress", pressed);
        Engine.Frame();
    }

    void Record(string condition, string stackTrace, LogType type) => Log.Add(type + ": " + condition);

    public void Dispose()
    {
        Application.logMessageReceived -= Record;
        if (Directory.Exists(dataPath))
        {
            Directory.Delete(dataPath, true);
        }
    }
}
