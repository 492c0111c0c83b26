// Stand-in for the Unity player (UnityEngine): the frame loop driven by typed commands (Player), and the scene
// registry the host fills with the scenes, the prefabs and the clips (Scenes). Not Unity's code; written for the
// game's host and tests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;

namespace UnityEngine
{
    public static class Scenes
    {
        public static void Register(int index, Action build) => Engine.scenes[index] = build;
        public static void Reset() => Engine.Reset();
        public static GameObject Create(string name, string tag = null, Transform parent = null)
        {
            var g = new GameObject(name);
            if (tag != null) g.tag = tag;
            if (parent != null) Engine.Reparent(g.tr, parent, false);
            return g;
        }
        public static T AddScript<T>(GameObject go) where T : Component => (T)Engine.Add(go, typeof(T), true);
        public static GameObject Placeholder(string name, Transform parent = null) => Engine.MakePlaceholder(name, parent);
        // A prefab's objects: outside the scene (inactive until copied into it), holding only what is added to them.
        public static GameObject Asset(string name, Transform parent = null)
        {
            var g = new GameObject(name, false, false);
            if (parent != null) Engine.Reparent(g.tr, parent, false);
            return g;
        }
        // Resources.Load(PATH) gives the prefab that BUILD makes, made once.
        public static void Prefab(string path, Func<GameObject> build) => Resources.prefabs[path] = build;
        public static void Clip(string name, float length, bool loop, params (float time, string method)[] events) =>
            ClipData.table[name] = new ClipData { length = length, loop = loop, events = events.OrderBy(e => e.time).ToArray() };
    }

    public static class Player
    {
        internal static TextWriter Out;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Run(TextReader input) => Run(input, Console.Out);
        public static void Run(TextReader input, TextWriter output)
        {
            var old = Out;
            Out = output;
            Engine.quit = false;
            try
            {
                Settle();
                string line;
                while (!Engine.quit && (line = input.ReadLine()) != null)
                {
                    line = line.Trim();
                    if (line.Length == 0 || line.StartsWith("#")) continue;
                    try { Command(line); } catch (Exception e) { Say("bad command: " + line + " (" + e.Message + ")"); }
                }
            }
            finally { output.Flush(); Out = old; }
        }

        // One frame; when it loaded a scene, one more so the new scene's Start runs.
        static void Settle() { Engine.loaded = false; Engine.Frame(); if (Engine.loaded) Engine.Frame(); }
        static void Say(string s) => (Out ?? Console.Out).WriteLine(s);

        static void Command(string line)
        {
            int sp = line.IndexOf(' ');
            string cmd = sp < 0 ? line : line[..sp], rest = sp < 0 ? "" : line[(sp + 1)..].Trim();
            switch (cmd)
            {
                case "wait":
                    double s = rest == "" ? 1 : double.Parse(rest, Inv), done = 0;
                    while (done < s - 1e-6 && !Engine.quit) { done += Time.timeScale > 0 ? Time.timeScale / 30.0 : 1 / 30.0; Engine.Frame(); }
                    break;
                case "click": case "down": case "release": Touch(cmd, rest); break;
                case "tap": Gesture(rest, "OnTap", g => new TapGesture { Selection = g }); break;
                case "swipe": Gesture(rest, "OnSwipe", g => new SwipeGesture { Selection = g }); break;
                case "hover": Gesture(rest, "OnFingerHover", g => new FingerHoverEvent { Selection = g, Phase = FingerHoverPhase.Enter }); break;
                case "up": Gesture(rest, "OnFingerUp", g => new FingerUpEvent { Selection = g }); break;
                case "type":
                    {
                        var (go, words) = Split(rest, 0);
                        if (go == null) break;
                        var tm = (tk2dTextMesh)Engine.Get(go, typeof(tk2dTextMesh), false);
                        if (tm == null) Say("no text mesh at " + go.name); else tm.text = string.Join(" ", words);
                        break;
                    }
                case "key":
                    if (!Enum.TryParse<KeyCode>(rest, true, out var key)) { Say("unknown key: " + rest); break; }
                    Engine.keys.Add(key); Engine.Frame(); Engine.keys.Clear();
                    break;
                case "gui": Engine.guiText = rest; Engine.Frame(); Engine.guiText = null; break;
                case "send":
                    {
                        var (go, words) = Split(rest, 1);
                        if (go == null) break;
                        string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
                        object v = arg == null ? null : int.TryParse(arg, NumberStyles.Integer, Inv, out var i) ? i
                            : float.TryParse(arg, NumberStyles.Float, Inv, out var f) ? f : arg;
                        Engine.Send(go, words[0], v, arg != null);
                        break;
                    }
                case "show":
                    if (rest == "") foreach (var g in Engine.objects.Where(g => g.tr.par == null).ToArray()) Show(g, "");
                    else if (Find(rest) is GameObject g) Show(g, "");
                    break;
                case "scene": Application.LoadLevel(int.Parse(rest, Inv)); Settle(); break;
                case "quit": Engine.quit = true; break;
                default: Say("unknown command: " + line); break;
            }
        }

        static GameObject Find(string path)
        {
            var g = Lookup(path);
            if (g == null) Say("not found: " + path);
            return g;
        }
        // A part of PATH may end in #K: the K-th (from 1) active object of that name there, for objects that share a
        // name (a touch reaches any of them). Without #, a path is found as GameObject.Find finds it.
        static GameObject Lookup(string path)
        {
            if (!path.Contains('#')) return GameObject.Find(path);
            IEnumerable<Transform> at = Engine.objects.Where(g => !path.StartsWith("/") || g.tr.par == null).Select(g => g.tr);
            Transform t = null;
            foreach (var part in path.Trim('/').Split('/'))
            {
                int h = part.LastIndexOf('#'), k = h < 0 ? 1 : int.Parse(part[(h + 1)..], Inv);
                var same = at.Where(x => x.go.name == (h < 0 ? part : part[..h]) && x.go.activeInHierarchy).ToList();
                if (same.Count < k) return null;
                at = (t = same[k - 1]).kids;
            }
            return t.go;
        }
        // PATH may hold spaces: the longest leading run of words naming an active object is the path.
        static (GameObject, string[]) Split(string rest, int min)
        {
            var w = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            for (int k = w.Length - min; k > 0; k--)
                if (Lookup(string.Join(" ", w.Take(k))) is GameObject g && g) return (g, w.Skip(k).ToArray());
            Say("not found: " + rest);
            return (null, null);
        }

        static void Touch(string cmd, string path)
        {
            if (Find(path) is not GameObject go) return;
            Engine.Starts();
            var item = (tk2dUIItem)Engine.Get(go, typeof(tk2dUIItem), false);
            // A touch begins only on an enabled collider (tk2d finds buttons by raycast); the release goes to the pressed item.
            var box = (Collider)Engine.Get(go, typeof(Collider), false);
            if ((item != null && !item.enabled) || (cmd != "release" && box != null && !box.enabled)) Say("button disabled: " + path);
            else
                foreach (var m in cmd == "click" ? new[] { "OnDown", "OnRelease", "OnClick" } : new[] { cmd == "down" ? "OnDown" : "OnRelease" })
                {
                    if (item != null) item.Raise(m);
                    if (go) Engine.Send(go, m, null, false);
                }
            Engine.Frame();
        }

        // FingerGestures broadcasts to its listeners: the object itself, then every active object's components with the method.
        // As a touch, it selects an object only through an enabled collider (a raycast).
        static void Gesture(string path, string method, Func<GameObject, object> make)
        {
            if (Find(path) is not GameObject go) return;
            Engine.Starts();
            if (Engine.Get(go, typeof(Collider), false) is Collider { enabled: false }) { Say("button disabled: " + path); Engine.Frame(); return; }
            var e = make(go);
            var to = go.comps.Concat(Engine.objects.Where(g => g.activeInHierarchy && !ReferenceEquals(g, go)).SelectMany(g => g.comps)).ToList();
            foreach (var c in to)
            {
                if (c.destroyed) continue;
                var m = Engine.Method(c.GetType(), method, 1) ?? Engine.Method(c.GetType(), method, 0);
                if (m != null) Engine.Invoke(c, m, m.GetParameters().Length == 1 ? new[] { e } : null);
            }
            Engine.Frame();
        }

        static void Show(GameObject g, string indent)
        {
            var parts = g.comps.Where(c => c is not Transform).Select(c => c switch
            {
                tk2dTextMesh t => "tk2dTextMesh \"" + t.text + "\"",
                tk2dBaseSprite s => c.GetType().Name + " " + s.spriteName,
                Animation a => "Animation " + a.playing,
                _ => c.GetType().Name
            });
            Say(indent + g.name + " (" + (g.activeSelf ? "active" : "inactive") + ", " + g.tag + "): " + string.Join(", ", parts));
            foreach (var k in g.tr.kids.ToArray()) Show(k.go, indent + "  ");
        }
    }
}
