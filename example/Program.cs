// Plays the engine's part: registers the scene stand-ins, loads "splash", then runs the commands read from
// standard input (see README.md), printing the game's log. The saves are kept in GAME_PREFS, else in
// the user's local application data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Kogarasi.WebView;
using Prime31;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// When GAME_PREFS is unset, the saves file is truckgame/prefs.txt under the local application data
// folder, and SpecialFolderOption.Create makes that base folder if it is missing.
string prefs = Environment.GetEnvironmentVariable("GAME_PREFS")
    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "truckgame", "prefs.txt");
// This makes the saves file's folder in advance. GetFullPath comes first so that a bare relative
// name such as "prefs.txt" still gives a folder, the current one, rather than an empty directory
// name that CreateDirectory would reject.
Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(prefs)));
// Scenes.Register supplies the "splash" builder that LoadLevel names below, so it runs first; one
// frame then runs before any command is read.
Scenes.Register();
SceneHost.Reset(prefs);
Application.LoadLevel("splash");
SceneHost.Frame();

string line;
// Input ends either at the end of standard input or as soon as SceneHost.quit is set, for example
// by a command that quits the game.
while (!SceneHost.quit && (line = Console.ReadLine()) != null)
{
    // Splitting on single spaces with empty entries removed means runs of spaces never produce
    // empty words. Blank lines and lines starting with # are skipped without being echoed.
    var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0 || words[0].StartsWith("#")) continue;
    Console.WriteLine("> " + line.Trim());
    // A failing command prints "! " and its message, and the loop goes on to the next line. A
    // TargetInvocationException, which the reflection call in Call raises, is unwrapped so that
    // the handler's own message is shown.
    try { Run(words); }
    catch (Exception e) { Console.WriteLine("! " + (e is TargetInvocationException t ? t.InnerException : e).Message); }
}

static Vector2 At(string name) => SceneHost.ScreenPointOf(name) ?? throw new ArgumentException("no active object named " + name);
// Joins the words after the command, leaving out the last tail words, so object names may contain
// spaces: "hold Start Button 30" with tail 1 gives "Start Button".
static string Name(string[] words, int tail) => string.Join(" ", words.Skip(1).Take(words.Length - 1 - tail));
// The invariant culture makes "0.5" parse the same way whatever the machine's locale is.
static float Number(string word) => float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);

static void Run(string[] w)
{
    switch (w[0])
    {
        case "frames": SceneHost.Frames(int.Parse(w[1])); break;
        case "tap": HostInput.Tap(At(Name(w, 0))); break;
        case "tapat": HostInput.Tap(new Vector2(Number(w[1]), Number(w[2]))); break;
        case "hold": HostInput.Hold(At(Name(w, 1)), int.Parse(w[^1])); break;
        // The name is followed by an absolute target x, y and a frame count: "drag wheel 300 120
        // 10" drags from wheel's screen point to (300,120) over 10 frames. A swipe instead adds
        // its two numbers to the start point and always takes 5 frames.
        case "drag": HostInput.Drag(At(Name(w, 3)), new Vector2(Number(w[^3]), Number(w[^2])), int.Parse(w[^1])); break;
        case "swipe":
            var from = At(Name(w, 2));
            HostInput.Drag(from, new Vector2(from.x + Number(w[^2]), from.y + Number(w[^1])), 5);
            break;
        case "key":
            HostInput.Key(Name(w, 0));
            SceneHost.Frame();
            break;
        case "call": Call(w[1], w.Length > 2 ? int.Parse(w[2]) : 0); break;
        case "web":
            // The URL goes to the first web view whose visibility is set, and the command fails if
            // none is shown.
            var view = UnityEngine.Object.FindObjectsOfType<WebViewBehavior>().FirstOrDefault(v => v.visibility) ?? throw new ArgumentException("no web view shown");
            view.LoadURL(w[1]);
            break;
        case "answer":
            Answer(w[1]);
            SceneHost.Frame();
            break;
        case "show": Show(); break;
        case "prefs": foreach (var p in SceneHost.Prefs) Console.WriteLine("  " + p); break;
        default: throw new ArgumentException("unknown command " + w[0]);
    }
}

// As a UI button wired to a script's public handler does.
static void Call(string target, int number)
{
    // The method name is taken after the last dot, so the object's name may itself contain dots. A
    // target with no dot makes Substring throw, and the loop prints that error.
    int dot = target.LastIndexOf('.');
    var go = GameObject.Find(target.Substring(0, dot)) ?? throw new ArgumentException("no active object named " + target.Substring(0, dot));
    // Only the first script on the object or its children that has a public instance method of
    // that name is invoked, followed by one frame.
    foreach (var script in go.GetComponentsInChildren<MonoBehaviour>())
    {
        var method = script.GetType().GetMethod(target.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance);
        if (method == null) continue;
        // A leading int parameter gets the number, and every other parameter gets Type.Missing,
        // which Invoke replaces with that parameter's default value. For example, "call
        // gameConfigs.BuyItem 2" runs BuyItem(2, true, null).
        method.Invoke(script, method.GetParameters().Select((p, i) => i == 0 && p.ParameterType == typeof(int) ? number : Type.Missing).ToArray());
        SceneHost.Frame();
        return;
    }
    throw new ArgumentException("no handler " + target);
}

// A service's answer, as the service gives it.
static void Answer(string answer)
{
    switch (answer)
    {
        case "login": FacebookManager.raiseSessionOpened(); break;
        case "permission": FacebookManager.raiseReauthorizationSucceeded(); break;
        case "shared": FacebookManager.raiseShareDialogSucceeded(new Dictionary<string, object>()); break;
        case "sharefailed": FacebookManager.raiseShareDialogFailed(new P31Error { message = "share failed" }); break;
        case "adclosed": AdMobAndroidManager.raiseInterstitialDismissingScreen(); break;
        case "adfailed": AdMobAndroidManager.raiseFailedToReceiveAd("no ad"); break;
        case "cached": ChartboostAndroidManager.raiseDidCacheInterstitial("splash-screen"); break;
        case "finished": ChartboostAndroidManager.raiseDidFinishInterstitial("splash-screen"); break;
        case "rate": RateMeListener.raiseRateClicked(); break;
        case "remind": RateMeListener.raiseRemindMeClicked(); break;
        case "rewarded": CallbacksController.instance.VideoRewardCallback(true); break;
        case "notrewarded": CallbacksController.instance.VideoRewardCallback(false); break;
        default: throw new ArgumentException("unknown answer " + answer);
    }
}

static void Show()
{
    Console.WriteLine($"  scene {Application.loadedLevelName}, time scale {Time.timeScale}, volume {AudioListener.volume}");
    foreach (var g in UnityEngine.Object.FindObjectsOfType<GUITexture>())
        Console.WriteLine($"  texture {g.name} {g.GetScreenRect()} {(g.texture ? g.texture.name : "none")}");
    foreach (var t in UnityEngine.Object.FindObjectsOfType<Text>()) Console.WriteLine($"  text {t.name} \"{t.text}\"");
    foreach (var t in UnityEngine.Object.FindObjectsOfType<TextMesh>()) Console.WriteLine($"  text {t.name} \"{t.text}\"");
    // Object positions are listed only when a main camera exists, and only for colliders that
    // ScreenPointOf can place on screen.
    if (Camera.main)
        foreach (var c in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
        {
            var p = SceneHost.ScreenPointOf(c.name);
            if (p.HasValue) Console.WriteLine($"  object {c.name} at {p.Value}");
        }
    foreach (var g in SceneHost.GuiLog) Console.WriteLine("  " + g);
}
