// Stand-in for Unity's engine API (UnityEngine): the static services (Time, Debug, PlayerPrefs, SystemInfo,
// Application, Resources, Input, Screen, GUI), yield instructions, WWW/WWWForm over System.Net.Http, and the
// Android bridge (billing is not here). Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.Now;
        public static float deltaTime => Engine.inFixed ? fixedDeltaTime : Engine.dt;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => (Player.Out ?? Console.Out).WriteLine(message?.ToString() ?? "Null");
        /// <summary>
        /// Does nothing here, whereas Unity clears the developer console.
        /// </summary>
        public static void ClearDeveloperConsole() { }
    }

    // Kept in PlayerPrefs.txt in the working folder: one "key<TAB>type+value" line each, loaded on first use.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> d;
        static string file;
        static Dictionary<string, string> D
        {
            get
            {
                if (d != null) return d;
                d = new();
                file = Path.Combine(Directory.GetCurrentDirectory(), "PlayerPrefs.txt");
                if (File.Exists(file))
                    foreach (var line in File.ReadAllLines(file))
                        if (line.IndexOf('\t') is var i and > 0) d[Un(line[..i])] = Un(line[(i + 1)..]);
                return d;
            }
        }
        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("\t", "\\t");
        static string Un(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
                b.Append(s[i] == '\\' && i + 1 < s.Length ? s[++i] switch { 'n' => '\n', 'r' => '\r', 't' => '\t', var c => c } : s[i]);
            return b.ToString();
        }
        static void Set(string key, string v) { D[key] = v; Save(); }
        static string Get(string key, char type) => D.TryGetValue(key, out var v) && v.Length > 0 && v[0] == type ? v[1..] : null;

        public static void SetInt(string key, int value) => Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
        public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i') is string v ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, 'f') is string v ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetString(string key, string value) => Set(key, "s" + value);
        public static string GetString(string key, string defaultValue = "") => Get(key, 's') ?? defaultValue;
        public static bool HasKey(string key) => D.ContainsKey(key);
        public static void DeleteAll() { D.Clear(); Save(); }
        public static void Save() { var all = D; File.WriteAllLines(file, all.Select(p => Esc(p.Key) + "\t" + Esc(p.Value))); }
    }

    public static class SystemInfo
    {
        static string id;
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (id != null) return id;
                string s;
                try { s = File.ReadAllText("/etc/machine-id").Trim(); } catch { s = Environment.MachineName; }
                return id = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(s))).ToLowerInvariant();
            }
        }
    }

    public static class Application
    {
        /// <summary>
        /// Always reports a local network connection, whereas Unity reports the device's current
        /// state, including NotReachable.
        /// </summary>
        public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isLoadingLevel => Engine.pendingScene >= 0;
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(int index) => Engine.pendingScene = index;
        public static AsyncOperation LoadLevelAsync(int index) { LoadLevel(index); return Engine.loadOp = new AsyncOperation(); }
        public static void Quit() => Engine.quit = true;
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new();
        internal static readonly Dictionary<string, Func<GameObject>> prefabs = new();
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type systemTypeInstance)
        {
            string last = path[(path.LastIndexOf('/') + 1)..], file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
                foreach (var ext in new[] { ".xml", ".txt", ".json" })
                    if (File.Exists(file + ext)) return new TextAsset { name = last, text = File.ReadAllText(file + ext) };
            if (prefabs.TryGetValue(path, out var build) && (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject)))
                return cache.TryGetValue("prefab:" + path, out var p) ? p : cache["prefab:" + path] = build();
            // A path with no asset still gives an AudioClip by that name or an out-of-scene
            // placeholder GameObject, whereas Unity's Resources.Load gives null.
            Object made = systemTypeInstance == typeof(AudioClip) ? new AudioClip { name = last }
                : systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(GameObject) ? new GameObject(last, false, true) : null;
            if (made == null) return null;
            string key = systemTypeInstance.Name + ":" + path;
            return cache.TryGetValue(key, out var o) ? o : cache[key] = made;
        }
    }

    public static class Input
    {
        /// <summary>
        /// Both GetKeyUp and GetKeyDown are true for any key in Engine.keys during that one frame,
        /// whereas Unity tells the press frame from the release frame.
        /// </summary>
        public static bool GetKeyUp(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes here, unlike Unity, which gives the actual screen or window size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        /// <summary>
        /// True when the text equals Engine.guiText, whatever the rectangle, whereas Unity returns
        /// true when the drawn button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text, GUIStyle style) => Engine.guiText == text;
        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { func(id); return clientRect; }
        /// <summary>
        /// Draws nothing here, as FocusWindow and DrawTexture below do nothing.
        /// </summary>
        public static void Label(Rect position, string text, GUIStyle style) { }
        public static void FocusWindow(int windowID) { }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
    }

    public class YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator e;
        internal object wait;
        internal double until;
        internal int frame;
        internal bool done;
    }
    public sealed class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new();
        public void AddField(string fieldName, string value) => fields.Add(new(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString(CultureInfo.InvariantCulture));
    }

    // A real HTTP request started on creation (POST when a form is given); a coroutine yielding it resumes once it is done.
    public sealed class WWW : IDisposable
    {
        static readonly HttpClient http = new() { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<(string text, string error)> task;
        public string url { get; }
        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            task = Task.Run(async () =>
            {
                try
                {
                    using var r = form == null ? await http.GetAsync(url) : await http.PostAsync(url, new FormUrlEncodedContent(form.fields));
                    var body = await r.Content.ReadAsStringAsync();
                    return (body, r.IsSuccessStatusCode ? null : (int)r.StatusCode + " " + r.ReasonPhrase);
                }
                catch (Exception e) { return ("", e is TaskCanceledException ? "Request timeout" : e.Message); }
            });
        }
        public bool isDone => task.IsCompleted;
        public string text => isDone ? task.Result.text : "";
        // A coroutine's first look waits up to 2 s of real time for the reply (a local server has answered by then);
        // after that frames go on, as in Unity, and it resumes once the reply is in.
        bool waited;
        public string error => isDone ? task.Result.error : null;
        internal bool Wait() { if (!waited) task.Wait(TimeSpan.FromSeconds(2)); waited = true; return isDone; }
        public void Dispose() { }
    }

    // Billing is not here: calls into Java do nothing, so a purchase with real money stays unpaid.
    public class AndroidJavaObject : IDisposable
    {
        public FieldType GetStatic<FieldType>(string fieldName) => default;
        public void CallStatic(string methodName, params object[] args) { }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
