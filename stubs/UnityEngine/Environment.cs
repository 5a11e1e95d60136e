// Stand-in for the game engine's environment (UnityEngine): Time, Application, Screen,
// QualitySettings, Debug, Gizmos, Resources and the platform enum. Application records what was
// opened and that quitting was asked for, where a test can read it; Gizmos records the lines drawn.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Time
    {
        internal static float timeValue;
        internal static float deltaTimeValue = 1f / 60f;
        internal static float fixedTimeValue;
        internal static int frameCountValue;
        internal static bool inFixedStep;

        public static float time => inFixedStep ? fixedTimeValue : timeValue;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : deltaTimeValue;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount => frameCountValue;

        internal static void ResetState()
        {
            timeValue = 0f;
            fixedTimeValue = 0f;
            deltaTimeValue = StandIn.FrameTime;
            frameCountValue = 0;
            inFixedStep = false;
            fixedDeltaTime = 0.02f;
        }
    }

    public static class Application
    {
        internal static bool quitRequested;

        /// <summary>Where the stand-in keeps the app's files; a host or a test may point it elsewhere.</summary>
        public static string DataFolder = Path.Combine(Path.GetTempPath(), "CatchballBasket");

        /// <summary>Every URL the game opened, in order.</summary>
        public static readonly List<string> OpenedUrls = new List<string>();

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath => Ensure(Path.Combine(DataFolder, "files"));
        public static string dataPath => Ensure(Path.Combine(DataFolder, "app", "Data"));

        public static void OpenURL(string url) => OpenedUrls.Add(url);

        /// <summary>The app closes at the end of this frame, after OnApplicationQuit.</summary>
        public static void Quit() => quitRequested = true;

        private static string Ensure(string dir)
        {
            Directory.CreateDirectory(dir);
            return dir.Replace('\\', '/');
        }

        internal static void ResetState()
        {
            quitRequested = false;
            OpenedUrls.Clear();
            platform = RuntimePlatform.Android;
            targetFrameRate = -1;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;

        /// <summary>Takes the new size when both sides are positive, as a device would.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            if (width <= 0 || height <= 0) return;
            Screen.width = width;
            Screen.height = height;
        }

        internal static void ResetState()
        {
            width = 720;
            height = 1280;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; }
    }

    public static class Debug
    {
        /// <summary>
        /// This stub always gives true, while Unity gives true only in the editor or a development
        /// build.
        /// </summary>
        public static bool isDebugBuild => true;

        public static void Log(object message) => Write("Log", message);
        /// <summary>
        /// The context is ignored here; Unity uses it to mark the object the message came from in
        /// the console.
        /// </summary>
        public static void Log(object message, Object context) => Write("Log", message);
        public static void LogFormat(string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogFormat(Object context, string format, params object[] args) => Write("Log", string.Format(format, args));
        public static void LogWarning(object message) => Write("Warning", message);
        public static void LogWarning(object message, Object context) => Write("Warning", message);
        public static void LogError(object message) => Write("Error", message);
        public static void LogError(object message, Object context) => Write("Error", message);
        public static void LogErrorFormat(string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void LogErrorFormat(Object context, string format, params object[] args) => Write("Error", string.Format(format, args));
        public static void LogException(Exception exception) => Write("Exception", exception);

        /// <summary>
        /// Both draw nothing in this stub, while Unity shows the line in the Scene view for the
        /// given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }

        private static void Write(string kind, object message)
        {
            string line = kind + ": " + message;
            StandIn.Log.Add(line);
            if (kind == "Error" || kind == "Exception") Console.Error.WriteLine(line);
        }
    }

    public static class Gizmos
    {
        /// <summary>Every line drawn, as start and end points, in order.</summary>
        public static readonly List<(Vector3 from, Vector3 to, Color color)> Lines = new List<(Vector3, Vector3, Color)>();

        public static Color color { get; set; } = Color.white;

        public static void DrawLine(Vector3 from, Vector3 to) => Lines.Add((from, to, color));
        public static void DrawRay(Vector3 from, Vector3 direction) => Lines.Add((from, from + direction, color));
    }

    /// <summary>Assets by path. A path nothing registered gives a blank placeholder object of that name.</summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // Unity gives null for a path with no asset, but this stub never gives null: it makes
            // and caches a placeholder instead.
            if (!assets.TryGetValue(path, out Object asset))
            {
                string name = path.Substring(path.LastIndexOf('/') + 1);
                asset = StandIn.Blank(name, null, false);
                assets[path] = asset;
            }
            return asset;
        }

        internal static void ResetState() => assets.Clear();
    }
}
