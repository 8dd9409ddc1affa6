// Stands in for UnityEngine's Time, Input (+ KeyCode), Screen, Application, Debug and Camera (orthographic math).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal const double FrameReal = 1.0 / 60.0;
        internal static double s_Time, s_UnscaledTime, s_Realtime, s_FixedTime, s_LevelLoadTime;
        internal static float s_Delta, s_UnscaledDelta;
        internal static bool s_InFixed;
        static float s_TimeScale = 1f;

        public static float time => (float)(s_InFixed ? s_FixedTime : s_Time);
        public static float deltaTime => s_InFixed ? fixedDeltaTime : s_Delta;
        public static float unscaledTime => (float)s_UnscaledTime;
        public static float unscaledDeltaTime => s_UnscaledDelta;
        public static float fixedTime => (float)s_FixedTime;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float fixedUnscaledDeltaTime => fixedDeltaTime;
        public static float smoothDeltaTime => s_Delta;
        public static float maximumDeltaTime { get; set; } = 0.3333333f;
        public static float realtimeSinceStartup => (float)s_Realtime;
        public static float timeSinceLevelLoad => (float)(s_Time - s_LevelLoadTime);
        public static int frameCount { get; private set; }
        public static float timeScale
        {
            get => s_TimeScale;
            set { if (value < 0f || float.IsNaN(value)) { Debug.LogError("Time.timeScale is out of range."); return; } s_TimeScale = Math.Min(value, 100f); }
        }

        internal static void BeginFrame()
        {
            s_UnscaledDelta = (float)FrameReal;
            s_Delta = (float)(FrameReal * s_TimeScale);
            s_Time += FrameReal * s_TimeScale;
            s_UnscaledTime += FrameReal;
            s_Realtime += FrameReal;
            frameCount++;
        }
        internal static void ResetState()
        {
            s_Time = s_UnscaledTime = s_Realtime = s_FixedTime = s_LevelLoadTime = 0; s_Delta = s_UnscaledDelta = 0; s_InFixed = false;
            s_TimeScale = 1f; fixedDeltaTime = 0.02f; frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
        A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
        N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
        Delete = 127, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        LeftShift = 304, RightShift = 303, LeftControl = 306, RightControl = 305, LeftAlt = 308, RightAlt = 307,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
    }

    /// <summary>Keyboard and mouse state set by the host between frames (SetMouse, PressKey).</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> s_Pressed = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Held = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
        static bool s_Mouse, s_MousePrev;
        static Vector3 s_MousePos;

        /// <summary>Host: mouse button 0 held or not, at screen position (pixels).</summary>
        public static void SetMouse(bool down, Vector3 screenPos) { s_Mouse = down; s_MousePos = screenPos; }
        /// <summary>Host: key goes down in the next frame and up in the frame after.</summary>
        public static void PressKey(KeyCode key) { s_Pressed.Add(key); }

        internal static void BeginFrame()
        {
            s_Up.Clear(); s_Up.UnionWith(s_Held);
            s_Down.Clear(); s_Down.UnionWith(s_Pressed);
            s_Held.Clear(); s_Held.UnionWith(s_Pressed);
            s_Up.ExceptWith(s_Held);
            s_Pressed.Clear();
        }
        internal static void EndFrame() { s_MousePrev = s_Mouse; }
        internal static void ResetState() { s_Pressed.Clear(); s_Down.Clear(); s_Held.Clear(); s_Up.Clear(); s_Mouse = s_MousePrev = false; s_MousePos = Vector3.zero; }

        public static bool GetKey(KeyCode key) => s_Held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => s_Down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => s_Up.Contains(key);
        public static bool GetKey(string name) => s_Held.Contains(Key(name));
        public static bool GetKeyDown(string name) => s_Down.Contains(Key(name));
        public static bool GetKeyUp(string name) => s_Up.Contains(Key(name));
        static KeyCode Key(string name)
        {
            switch (name)
            {
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "return": case "enter": return KeyCode.Return;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            if (name != null && name.Length == 1 && name[0] >= 'a' && name[0] <= 'z') return (KeyCode)name[0];
            if (name != null && name.Length == 1 && name[0] >= '0' && name[0] <= '9') return (KeyCode)name[0];
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        public static bool GetMouseButton(int button) => button == 0 && s_Mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && s_Mouse && !s_MousePrev;
        public static bool GetMouseButtonUp(int button) => button == 0 && !s_Mouse && s_MousePrev;
        public static Vector3 mousePosition => s_MousePos;
        public static bool anyKey => s_Held.Count > 0 || s_Mouse;
        public static bool anyKeyDown => s_Down.Count > 0 || (s_Mouse && !s_MousePrev);
        public static int touchCount => 0;
        public static float GetAxis(string axisName) => 0f;
        public static float GetAxisRaw(string axisName) => 0f;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static float dpi => 96f;
        public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; fullScreen = fullscreen; }
        internal static void ResetState() { width = 1920; height = 1080; fullScreen = true; }
    }

    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16 }

    public static class Application
    {
        /// <summary>URLs passed to OpenURL, in order (nothing is opened).</summary>
        public static readonly List<string> OpenedURLs = new List<string>();
        /// <summary>Set when Quit was called.</summary>
        public static bool QuitRequested { get; private set; }
        public static int targetFrameRate { get; set; } = -1;
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static bool isMobilePlatform => false;
        public static bool isEditor => false;
        public static bool isPlaying => true;
        public static string version => "1.0";
        public static string persistentDataPath => Environment.CurrentDirectory;
        public static string dataPath => AppContext.BaseDirectory;
        public static void OpenURL(string url) { OpenedURLs.Add(url); }
        public static void Quit() { QuitRequested = true; }
        internal static void ResetState() { OpenedURLs.Clear(); QuitRequested = false; targetFrameRate = -1; }
    }

    /// <summary>Log / LogWarning go to stderr only when the UNITY_LOG environment variable is set; errors always do.
    /// LogException also lands in EngineHost.Errors.</summary>
    public static class Debug
    {
        static readonly bool s_Verbose = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("UNITY_LOG"));
        public static void Log(object message) { if (s_Verbose) Console.Error.WriteLine(message); }
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) { if (s_Verbose) Console.Error.WriteLine("Warning: " + message); }
        public static void LogWarning(object message, Object context) => LogWarning(message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
        public static void LogError(object message, Object context) => LogError(message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
        public static void LogException(Exception exception) => EngineHost.Report(exception, null);
        public static void LogException(Exception exception, Object context) => EngineHost.Report(exception, null);
        public static void DrawLine(Vector3 start, Vector3 end) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
        public static void DrawRay(Vector3 start, Vector3 dir) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
        public static void Assert(bool condition) { if (!condition) LogError("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) LogError(message); }
    }

    /// <summary>Orthographic camera math; Camera.main is the first enabled camera on an active object tagged "MainCamera",
    /// else one made on demand ("Main Camera" at z = -10).</summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;
        public float fieldOfView = 60f;
        public float nearClipPlane = 0.3f, farClipPlane = 1000f;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
        public int cullingMask = -1;
        public float depth;
        float m_Aspect = -1f;
        public float aspect { get => m_Aspect > 0f ? m_Aspect : (float)Screen.width / Screen.height; set => m_Aspect = value; }
        public void ResetAspect() { m_Aspect = -1f; }
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        static Camera s_Made;
        public static Camera main
        {
            get
            {
                foreach (var g in EngineHost.LiveObjects())
                    if (g.CompareTag("MainCamera") && g.activeInHierarchy)
                        foreach (var c in g.m_Components) if (c is Camera cam && !cam.m_Destroyed && cam.m_Enabled) return cam;
                if (s_Made == null)
                {
                    var go = new GameObject("Main Camera") { tag = "MainCamera" };
                    go.transform.position = new Vector3(0f, 0f, -10f);
                    s_Made = go.AddComponent<Camera>();
                }
                return s_Made;
            }
        }
        internal static void ResetState() { s_Made = null; }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            var p = transform.position;
            float h = orthographicSize, w = h * aspect;
            var local = new Vector3((position.x / Screen.width - 0.5f) * 2f * w, (position.y / Screen.height - 0.5f) * 2f * h, position.z);
            return p + transform.rotation * local;
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            var local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float h = orthographicSize, w = h * aspect;
            return new Vector3((local.x / (2f * w) + 0.5f) * Screen.width, (local.y / (2f * h) + 0.5f) * Screen.height, local.z);
        }
        public Vector3 ViewportToWorldPoint(Vector3 position) => ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));
        public Vector3 WorldToViewportPoint(Vector3 position) { var s = WorldToScreenPoint(position); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
    }
}
