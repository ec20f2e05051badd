// Stand-in for Unity's logging, application, input, audio, animation, rendering and IMGUI types, written for this project; not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>
        /// Writes to standard output instead of Unity's Console window and player log.
        /// </summary>
        public static void Log(object message) => Console.Out.WriteLine(Text(message));
        public static void LogWarning(object message) => Console.Out.WriteLine("Warning: " + Text(message));
        public static void LogError(object message) => Console.Out.WriteLine("Error: " + Text(message));

        static string Text(object m) => m is Exception e ? e.GetType().FullName + ": " + e.Message : m?.ToString() ?? "Null";
    }

    public static class Application
    {
        /// <summary>
        /// Only logs the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);

        public static void Quit()
        {
            // Only logs and sets QuitRequested; the Unity player would shut down.
            Debug.Log("Application.Quit");
            PlayerLoop.QuitRequested = true;
        }

        // Writes a blank white RGB PNG of the screen size times superSize.
        public static void CaptureScreenshot(string filename, int superSize = 1)
        {
            // Writes at once, whereas Unity captures the rendered frame at the end of the frame.
            int scale = Math.Max(1, superSize), w = Screen.width * scale, h = Screen.height * scale;
            var raw = new byte[(w * 3 + 1) * h];
            for (int row = 0; row < h; row++)
                Array.Fill(raw, (byte)255, row * (w * 3 + 1) + 1, w * 3);
            var packed = new MemoryStream();
            using (var z = new ZLibStream(packed, CompressionLevel.Optimal, true)) z.Write(raw, 0, raw.Length);
            var header = new byte[13];
            Int(header, 0, (uint)w);
            Int(header, 4, (uint)h);
            header[8] = 8;
            header[9] = 2;
            using var file = File.Create(filename);
            file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
            Chunk(file, "IHDR", header);
            Chunk(file, "IDAT", packed.ToArray());
            Chunk(file, "IEND", new byte[0]);
        }

        static void Int(byte[] b, int at, uint v)
        {
            b[at] = (byte)(v >> 24); b[at + 1] = (byte)(v >> 16); b[at + 2] = (byte)(v >> 8); b[at + 3] = (byte)v;
        }

        static void Chunk(Stream s, string type, byte[] data)
        {
            var buf = new byte[data.Length + 12];
            Int(buf, 0, (uint)data.Length);
            for (int i = 0; i < 4; i++) buf[4 + i] = (byte)type[i];
            data.CopyTo(buf, 8);
            uint crc = 0xFFFFFFFF;
            for (int i = 4; i < 8 + data.Length; i++)
            {
                crc ^= buf[i];
                for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320 ^ (crc >> 1) : crc >> 1;
            }
            Int(buf, 8 + data.Length, ~crc);
            s.Write(buf);
        }
    }

    public static class Input
    {
        internal static bool mouseDown;
        /// <summary>
        /// Only button 0 can report a press, unlike Unity, which also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public sealed class AudioClip : Object
    {
        public int samples, channels, frequency;
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        bool played;
        float startTime;

        public void Play() { played = true; startTime = Time.time; }
        public void Stop() => played = false;
        public bool isPlaying => played && clip != null && Time.time < startTime + clip.length;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly HashSet<string> triggers = new HashSet<string>();

        /// <summary>
        /// A trigger stays set for good, since no animator state machine consumes it as Unity's
        /// transitions do.
        /// </summary>
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => triggers.Contains(name) || (bools.TryGetValue(name, out var v) && v);
    }

    public class Texture2D : Object
    {
        public int width, height;
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public sealed class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;
        public Vector2 pivot;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
            => new Sprite { texture = texture, rect = rect, pivot = pivot, name = "" };
    }

    public class Material : Object { }

    public sealed class Font : Object
    {
        public Material material = new Material();
        public Font(string name) { this.name = name; material.name = name; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }

    public class MeshRenderer : Renderer { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text;
        public Font font;
        public TextAnchor anchor;
        public int fontSize;
        public Color color = Color.white;
    }

    public class GUIStyle { }

    public static class GUI
    {
        /// <summary>
        /// Draws nothing and ignores position and style; the text is only recorded for GuiLabels.
        /// </summary>
        public static void Label(Rect position, string text) => PlayerLoop.labels.Add(text);
        public static void Label(Rect position, string text, GUIStyle style) => PlayerLoop.labels.Add(text);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public readonly float min, max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }
}
