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
    public static void Hold(string name, int frames) => HostInput.Hold(At(name), frames);
    public static void Drag(string name, Vector2 to, int frames = 20) => HostInput.Drag(At(name), to, frames);

    // A level as the level selection and truck screens leave it, with the loads dragged onto the truck
    // and the Start button tapped.
    public static void StartLevel(int level, string truck = "truck1", string prefs = null)
    {
        selectedBikeData.selectedbike = truck;
        Launch(prefs);
        Load("level" + level);
        for (int cube = 1; cube <= System.Math.Min(level, 3); cube++) Drag("Cube" + cube, At("truck"));
        Frames(2);
        HostInput.Tap(new Vector2(Screen.width / 2 + Screen.width / 16, Screen.height - Screen.height / 5 - Screen.height / 16));
    }

    public static void Seconds(float seconds) => SceneHost.Frames((int)(seconds * 60));
    public static bool Logged(string text) => Log.Exists(l => l.Contains(text));
    public static int Count(string text) => Log.FindAll(l => l.Contains(text)).Count;
    public static bool Shown(string name) => GameObject.Find(name) != null;
    public static string Text(string name) => GameObject.Find(name).GetComponent<UnityEngine.UI.Text>().text;
}
