// Stand-in for the Unity engine: input, time, the application, saved preferences, resources and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public enum KeyCode { Escape, R }

    public static class Input
    {
        public static bool multiTouchEnabled { get; set; }
        public static Vector3 mousePosition => HostInput.position;
        public static Touch[] touches => HostInput.touches.ToArray();
        public static int touchCount => HostInput.touches.Count;
        public static Touch GetTouch(int index) => HostInput.touches[index];
        // The first touch also counts as mouse button 0.
        public static bool GetMouseButtonDown(int button) => button == 0 && HostInput.touches.Any(t => t.phase == TouchPhase.Began);
        public static bool GetKeyDown(string name) => HostInput.keys.Contains(name);
        public static bool GetKeyDown(KeyCode key) => GetKeyDown(key.ToString().ToLowerInvariant());
        /// <summary>
        /// Always 0 in this stub, whatever input is fed, unlike Unity, which returns the current
        /// value of the named axis.
        /// </summary>
        public static float GetAxis(string axisName) => 0;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) => SceneHost.pending = name;
        public static float GetStreamProgressForLevel(string levelName) => 1;
        public static void OpenURL(string url) => Debug.Log("[url] " + url);
        public static void Quit() { Debug.Log("[quit]"); SceneHost.quit = true; }
    }

    // Saved values, kept in a file so that they outlive the program, as on a device.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        internal static void Open(string path)
        {
            file = path; values.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[parts[0]] = parts[1] == "int" ? int.Parse(parts[2]) : (object)parts[2];
        }

        static void Save()
        {
            if (file != null) File.WriteAllLines(file, values.Select(kv => $"{kv.Key}\t{(kv.Value is int ? "int" : "string")}\t{kv.Value}"));
        }

        internal static IEnumerable<string> Lines() => values.OrderBy(kv => kv.Key, StringComparer.Ordinal).Select(kv => $"{kv.Key} = {kv.Value}");

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        /// <summary>
        /// SetInt and SetString each rewrite the whole file at once here, whereas Unity keeps the
        /// values in memory and writes them to disk on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value) { values[key] = value; Save(); }
        public static void SetString(string key, string value) { values[key] = value; Save(); }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) => assets.TryGetValue(path, out var asset) ? asset : null;
    }

    public static class Debug
    {
        // Where the log goes; the host may point it elsewhere.
        public static Action<string> logger = Console.WriteLine;
        public static void Log(object message) => logger(message?.ToString() ?? "Null");
        public static void LogError(object message) => logger("[error] " + message);
    }

    // The sign-in services' screens: there are none here, so a call is only logged.
    public static class Social
    {
        public static void ShowAchievementsUI() => Debug.Log("[social] achievements");
        public static void ShowLeaderboardUI() => Debug.Log("[social] leaderboards");
    }
}
