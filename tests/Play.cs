// Plays the engine's part for the tests, as the example does: the scene stand-ins, frames, taps, the log.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    public static readonly List<string> Log = new List<string>();

    static Play()
    {
        Scenes.Register();
        Debug.logger = Log.Add;
    }

    // A new launch from the splash, with the saves of the given file (a fresh one when null).
    public static void Launch(string prefs = null)
    {
        Start(prefs);
        Load("splash");
    }

    public static void Start(string prefs = null)
    {
        Log.Clear();
        SceneHost.Reset(prefs ?? Path.GetTempFileName());
    }

    public static void Load(string scene, int frames = 3)
    {
        Application.LoadLevel(scene);
        SceneHost.Frames(frames);
    }

    public static void Frames(int count) => SceneHost.Frames(count);
    public static Vector2 At(string name) => SceneHost.ScreenPointOf(name) ?? throw new System.ArgumentException(name);
    public static void Tap(string name) => HostInput.Tap(At(name));
    public static void Seconds(float seconds) => SceneHost.Frames((int)(seconds * 60));
    public static bool Logged(string text) => Log.Exists(l => l.Contains(text));
}
