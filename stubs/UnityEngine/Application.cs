// Stand-in for UnityEngine.Application, Debug, Screen, Input, SystemInfo, PlayerPrefs and GUI (Unity engine): the
// player's services without a device; persistentDataPath is the setting GAME_DATA_PATH, prefs are kept in a file there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Start")]

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5 }
    public sealed class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

    public static class Application
    {
        static readonly List<string> levels = new List<string>();
        public static bool isQuitting { get; private set; }
        public static string loadedLevelName { get; private set; } = "";
        public static int loadedLevel { get; private set; }
        public static bool isLoadingLevel { get { return PlayerLoop.pendingLevel != null; } }
        /// <summary>
        /// Unity reports the platform the player runs on; this stub always answers Android, so
        /// every platform branch takes its Android path.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// Unity returns the app's identifier from its build settings; this stub returns one fixed
        /// string.
        /// </summary>
        public static string bundleIdentifier { get { return "com.Company.ProductName"; } }
        public static int targetFrameRate { get; set; } = -1;
        public static string persistentDataPath
        {
            get
            {
                string p = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(p);
                return p;
            }
        }

        public static void LoadLevel(string name) { PlayerLoop.pendingLevel = name ?? ""; }
        internal static void SetLevel(string name)
        {
            if (!levels.Contains(name)) levels.Add(name);
            loadedLevelName = name;
            loadedLevel = levels.IndexOf(name);
        }

        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            PlayerLoop.Broadcast("OnApplicationQuit", null, false);
            PlayerPrefs.Save();
        }

        public static void OpenURL(string url)
        {
            // No browser or store opens; the address is only written to the console.
            Debug.Log("[Application.OpenURL] " + url);
            LeaveAndReturn();
        }

        // The device leaves for another app (a link, the store) and comes back: focus is lost now and regained at the next frame.
        internal static void LeaveAndReturn()
        {
            PlayerLoop.Broadcast("OnApplicationFocus", false, true);
            PlayerLoop.refocus = true;
        }
        internal static void ResetState() { isQuitting = false; loadedLevelName = ""; loadedLevel = 0; GUI.BeginFrame(); GUI.EndFrame(); }
    }

    public static class Debug
    {
        static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString())); Console.Out.Flush(); }
        public static void Log(object message) { Write("", message); }
        /// <summary>
        /// The context argument is dropped; only the message is printed.
        /// </summary>
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
        public static void LogException(Exception exception, Object context) { Write("Exception: ", exception); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1280 by 720 and does not swap when orientation is set, unlike a
        /// device's screen, which follows rotation.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Return = 13, Escape = 27
    }
    // Answers what the start injects: a key press for the next frame, the mouse position, the touch count.
    public static class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; set; }
        public static Vector3 acceleration { get; set; } = new Vector3(0f, 0f, -1f);
        public static int touchCount { get; set; }

        public static void PressKey(KeyCode key) { queued.Add(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// GetKey answers like GetKeyDown: a pressed key counts as held for one frame only, while
        /// Unity keeps GetKey true for as long as the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        /// <summary>
        /// No mouse button ever reads as pressed, unlike Unity, which reports real clicks.
        /// </summary>
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }

        internal static void BeginFrame() { down.Clear(); down.UnionWith(queued); queued.Clear(); }
        internal static void Clear() { queued.Clear(); down.Clear(); touchCount = 0; mousePosition = Vector3.zero; }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "Stand-in device"; } }
        public static string operatingSystem { get { return "Android OS 4.4.2 / API-19 (" + Environment.OSVersion.VersionString + ")"; } }
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                return File.ReadAllText(file).Trim();
            }
        }
    }

    // Kept in memory, loaded lazily from a file under persistentDataPath, written on Save and at quit.
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string k = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
                        values[k] = p[0] == "i" ? (object)int.Parse(v) : p[0] == "f" ? (object)float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : v;
                    }
                return values;
            }
        }

        public static void SetInt(string key, int value) { Values[key] = value; }
        public static void SetFloat(string key, float value) { Values[key] = value; }
        public static void SetString(string key, string value) { Values[key] = value ?? ""; }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { object v; return Values.TryGetValue(key, out v) && v is float ? (float)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void DeleteKey(string key) { Values.Remove(key); }
        public static void DeleteAll() { Values.Clear(); }
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", System.Globalization.CultureInfo.InvariantCulture) : kv.Value.ToString();
                lines.Add(t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(v));
            }
            File.WriteAllLines(FilePath, lines);
        }
        internal static void Unload() { values = null; }
    }

    // Immediate-mode GUI: nothing is drawn. The labels, boxes, text areas and buttons of the frame's OnGUI calls are
    // kept (drawn); a button pressed by Press answers true at the next OnGUI, and the text area drawn right after the
    // label named by Fill answers the filled text there.
    public static class GUI
    {
        internal static List<KeyValuePair<string, string>> drawn = new List<KeyValuePair<string, string>>();
        static List<KeyValuePair<string, string>> frame = new List<KeyValuePair<string, string>>();
        static string pressed, fillLabel, fillText;

        internal static void Press(string text) { pressed = text; }
        internal static void Fill(string label, string text) { fillLabel = label; fillText = text; }
        internal static bool Drew(string kind, string text) { return drawn.Exists(d => d.Key == kind && d.Value.Trim() == text); }
        internal static void BeginFrame() { frame = new List<KeyValuePair<string, string>>(); }
        internal static void EndFrame() { drawn = frame; pressed = fillLabel = null; }
        static void Keep(string kind, string text) { frame.Add(new KeyValuePair<string, string>(kind, text ?? "")); }

        public static void Label(Rect position, string text) { Keep("label", text); }
        public static void Box(Rect position, string text) { Keep("box", text); }
        public static bool Button(Rect position, string text)
        {
            Keep("button", text);
            if (pressed == null || pressed != (text ?? "").Trim()) return false;
            pressed = null;
            return true;
        }
        public static string TextArea(Rect position, string text) { return TextArea(position, text, -1); }
        public static string TextArea(Rect position, string text, int maxLength)
        {
            if (fillLabel != null && frame.Count > 0 && frame[frame.Count - 1].Key == "label" && frame[frame.Count - 1].Value.Trim() == fillLabel)
            {
                text = maxLength >= 0 && fillText.Length > maxLength ? fillText.Substring(0, maxLength) : fillText;
                fillLabel = null;
            }
            Keep("text area", text);
            return text;
        }
        /// <summary>
        /// Groups do nothing here: Unity shifts and clips the controls inside a group, but this
        /// stub never uses control positions.
        /// </summary>
        public static void BeginGroup(Rect position) { }
        public static void EndGroup() { }
    }
}
