// Stand-in for the Unity engine: screen, GUI textures, immediate-mode GUI, text, renderers, sound and cameras.
// There is no renderer: what would be drawn is recorded, so the host can print it.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public enum TextureFormat { RGB24 = 3 }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        byte[] pixels;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGB24, false) { }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height;
            pixels = new byte[width * height * 3];
        }
        // Nothing is drawn here, so the screen reads as black.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) => Array.Clear(pixels, 0, pixels.Length);
        /// <summary>
        /// Does nothing in this stub; in Unity, Apply uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
        public byte[] GetRawTextureData() => pixels;
    }

    public class Font : Object { }

    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;

        // The transform's position is in viewport units; the inset is in pixels.
        public Rect GetScreenRect()
        {
            var p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
        }

        public bool HitTest(Vector3 screenPosition) => enabled && gameObject.activeInHierarchy && GetScreenRect().Contains(screenPosition);
    }

    public class TextMesh : Component { public string text = ""; }

    public class Renderer : Component { public bool enabled = true; }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Only raises a flag, and it stays true: nothing is emitted, whereas in Unity isPlaying
        /// falls back to false once the system stops.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    public static class AudioListener { public static float volume = 1; }

    public class GUIStyleState { public Color textColor; }

    public class GUIStyle
    {
        public int fontSize;
        public Font font;
        public RectOffset padding = new RectOffset(0, 0, 0, 0);
        public GUIStyleState normal = new GUIStyleState();
    }

    public static class GUI
    {
        public static Matrix4x4 matrix = Matrix4x4.identity;
        internal static List<string> drawn = new List<string>();

        static string Name(Object o) => o ? o.name : "none";

        // A button reports its click in the frame in which the touch comes down on it (GUI space: origin top-left).
        static bool Clicked(Rect r) => Input.GetMouseButtonDown(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));

        /// <summary>
        /// The style is ignored here, and unlike Unity's GUI.Button, which returns true when the
        /// press is released over it, the result is read at touch down.
        /// </summary>
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            drawn.Add($"GUI button {position} {Name(image)}");
            return Clicked(position);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add($"GUI button {position} \"{text}\"");
            return Clicked(position);
        }

        public static void Label(Rect position, string text) => Label(position, text, null);
        /// <summary>
        /// The style is ignored; the label is only recorded.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) => drawn.Add($"GUI label {position} \"{text}\"");
        public static void DrawTexture(Rect position, Texture image) => drawn.Add($"GUI texture {position} {Name(image)}");
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => GUI.matrix = Matrix4x4.RotateZ(angle, pivotPoint) * GUI.matrix;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>
        /// Prefers an enabled camera named Main Camera, else takes any enabled camera; Unity
        /// instead returns the first enabled camera tagged MainCamera, or null when there is none.
        /// </summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().Where(c => c.enabled).OrderBy(c => c.name != "Main Camera").FirstOrDefault();

        float TanY => (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
        float Aspect => (float)Screen.width / Screen.height;

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            float nx = l.x / (l.z * TanY * Aspect), ny = l.y / (l.z * TanY);
            return new Vector3((nx + 1) / 2 * Screen.width, (ny + 1) / 2 * Screen.height, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            float nx = 2 * s.x / Screen.width - 1, ny = 2 * s.y / Screen.height - 1;
            return transform.position + transform.rotation * new Vector3(nx * s.z * TanY * Aspect, ny * s.z * TanY, s.z);
        }

        public Ray ScreenPointToRay(Vector3 s)
        {
            float nx = 2 * s.x / Screen.width - 1, ny = 2 * s.y / Screen.height - 1;
            return new Ray(transform.position, transform.rotation * new Vector3(nx * TanY * Aspect, ny * TanY, 1));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = ""; }

    // A UI button: what the scene wires to it runs when a touch comes down on the button's rect.
    public class Button : Behaviour { public Action onClick; }
}
