// Stand-in for Unity's engine API (UnityEngine): the runtime behind the objects — adding and finding components,
// placeholders, messages, frames (Start/FixedUpdate/Update/OnGUI), invokes, coroutines, Destroy, Instantiate,
// the overlap physics and scene loading. Not Unity's code; written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Object> doomed = new();
        internal static readonly List<Call_> invokes = new();
        internal static readonly List<Coroutine> routines = new();
        internal static readonly HashSet<KeyCode> keys = new();
        internal static readonly Dictionary<int, Action> scenes = new();
        internal static string guiText;
        internal static int frame, pendingScene = -1;
        internal static bool quit, inFixed, loaded;
        internal static double now, fixedNow;
        internal static float dt;
        internal static AsyncOperation loadOp;
        static List<(Collider, Collider)> contacts = new();
        internal static double Now => inFixed ? fixedNow : now;

        internal sealed class Call_
        {
            internal readonly MonoBehaviour owner; internal readonly string method; internal double due; internal readonly float repeat;
            internal Call_(MonoBehaviour o, string m, double d, float r) { owner = o; method = m; due = d; repeat = r; }
        }

        // ---- messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new();
        internal static MethodInfo Method(Type t, string name, int argc)
        {
            if (cache.TryGetValue((t, name, argc), out var m)) return m;
            for (var c = t; c != null && m == null; c = c.BaseType)
                m = c.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && !x.IsGenericMethodDefinition && x.GetParameters().Length == argc);
            return cache[(t, name, argc)] = m;
        }
        internal static object Invoke(Component c, MethodInfo m, object[] args)
        {
            if (m == null || c == null) return null;
            try { return m.Invoke(c, args); }
            catch (TargetInvocationException e) { Report(e.InnerException, c.GetType().Name + "." + m.Name); }
            catch (Exception e) { Report(e, c.GetType().Name + "." + m.Name); }
            return null;
        }
        internal static void Report(Exception e, string where) => Debug.Log(e.GetType().Name + ": " + e.Message + " (in " + where + ")");
        internal static object Call(Component c, string name) => Invoke(c, Method(c.GetType(), name, 0), null);
        internal static void Send(GameObject g, string name, object arg, bool hasArg)
        {
            foreach (var c in g.comps.ToArray())
            {
                if (c.destroyed) continue;
                MethodInfo m = hasArg ? Method(c.GetType(), name, 1) : null;
                object[] a = m == null ? null : new[] { Fit(arg, m.GetParameters()[0].ParameterType) };
                Invoke(c, m ?? Method(c.GetType(), name, 0), a);
            }
        }
        static object Fit(object v, Type t)
        {
            if (v == null || t.IsInstanceOfType(v)) return v;
            try { return t.IsEnum ? (v is string s ? Enum.Parse(t, s) : Enum.ToObject(t, v)) : Convert.ChangeType(v, t, CultureInfo.InvariantCulture); }
            catch { return v; }
        }

        // ---- components, placeholders, activation ----
        internal static Component Get(GameObject g, Type t, bool add)
        {
            foreach (var c in g.comps) if (!c.destroyed && t.IsInstanceOfType(c)) return c;
            return add ? Add(g, t, true) : null;
        }
        internal static Component Add(GameObject g, Type t, bool fill)
        {
            if (t == typeof(Collider)) t = typeof(BoxCollider);
            if (t.IsAbstract) return null;
            foreach (RequireComponent r in t.GetCustomAttributes(typeof(RequireComponent), true))
                if (Get(g, r.type, false) == null) Add(g, r.type, fill);
            var c = (Component)Activator.CreateInstance(t, true);
            c.go = g;
            g.comps.Add(c);
            if (fill) Fill(c);
            Wake(c);
            return c;
        }
        static int filling;
        // Each null public GameObject/Component field gets a placeholder child named after the field (scene content).
        static void Fill(Component c)
        {
            if (filling > 3) return;
            filling++;
            try
            {
                foreach (var f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                {
                    var ft = f.FieldType;
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !(ft == typeof(GameObject) || typeof(Component).IsAssignableFrom(ft))) continue;
                    if ((Object)f.GetValue(c) != null) continue;
                    // In Unity an unassigned field stays null. Here it instead receives an
                    // existing child of that name, or a new placeholder.
                    var child = c.go.tr.Child(f.Name)?.go ?? MakePlaceholder(f.Name, c.go.tr);
                    f.SetValue(c, ft == typeof(GameObject) ? child : Get(child, ft, child.placeholder));
                }
            }
            finally { filling--; }
        }
        internal static GameObject MakePlaceholder(string name, Transform parent)
        {
            var g = new GameObject(name, parent == null || parent.go.inScene, true);
            if (parent != null) Reparent(g.tr, parent, false);
            return g;
        }
        internal static void Wake(Component c)
        {
            if (c.destroyed || !c.go.activeInHierarchy) return;
            if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy) Call(c, "OnEnable");
        }
        internal static void Toggle(GameObject root, Action change)
        {
            var all = new List<GameObject>();
            void Walk(GameObject g) { all.Add(g); foreach (var k in g.tr.kids) Walk(k.go); }
            Walk(root);
            var before = all.Where(g => g.activeInHierarchy).ToHashSet();
            change();
            foreach (var g in all)
            {
                bool on = g.activeInHierarchy;
                if (on && !before.Contains(g)) foreach (var c in g.comps.ToArray()) Wake(c);
                if (on || !before.Contains(g)) continue;
                foreach (var c in g.comps.ToArray()) if (c is Behaviour b && b.enabled && c.awoken && !c.destroyed) Call(c, "OnDisable");
                foreach (var r in routines) if (ReferenceEquals(r.owner.go, g)) r.done = true;
            }
        }
        internal static void Reparent(Transform t, Transform p, bool keepWorld)
        {
            if (ReferenceEquals(p, t.par)) return;
            for (var x = p; x != null; x = x.par) if (ReferenceEquals(x, t)) return;
            var w = t.position;
            Toggle(t.go, () => { t.par?.kids.Remove(t); t.par = p; p?.kids.Add(t); });
            if (keepWorld) t.position = w;
        }

        // ---- Instantiate ----
        static readonly MethodInfo shallow = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
        internal static Object Clone(Object o, Vector3? pos, Quaternion? rot)
        {
            if (o == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var src = o as GameObject ?? (o as Component)?.go;
            if (src == null) return o.Copy();
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var made = new List<GameObject>();
            GameObject Make(GameObject s)
            {
                var d = new GameObject(s.name, true, s.placeholder) { tag = s.tag, layer = s.layer };
                d.self = s.self; d.tr.lp = s.tr.lp; d.tr.ls = s.tr.ls; d.tr.rot = s.tr.rot;
                map[s] = d; map[s.tr] = d.tr; made.Add(d);
                foreach (var c in s.comps)
                {
                    if (c is Transform || c.destroyed) continue;
                    var n = (Component)Activator.CreateInstance(c.GetType(), true);
                    n.go = d; d.comps.Add(n); map[c] = n;
                }
                foreach (var k in s.tr.kids) { var kd = Make(k.go); kd.tr.par = d.tr; d.tr.kids.Add(kd.tr); }
                return d;
            }
            var root = Make(src);
            root.name = src.name + "(Clone)";
            root.tr.lp = pos ?? src.tr.position;
            root.tr.rot = rot ?? src.tr.rot;
            foreach (var p in map.ToArray())
                if (p.Key is Component c && c is not Transform) CopyFields(c, (Component)p.Value, map);
            foreach (var g in made) if (g.activeInHierarchy) foreach (var c in g.comps.ToArray()) Wake(c);
            return (Object)map[o];
        }
        // Public fields (every field of the stand-in's own components) are copied as Unity serializes them: values,
        // strings, object references, arrays and lists of those, and [Serializable] classes.
        static void CopyFields(Component s, Component d, Dictionary<object, object> map)
        {
            // Private fields of the game's own classes keep their defaults even when marked
            // [SerializeField], which Unity's Instantiate would copy.
            for (var t = s.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || t.Assembly == typeof(Object).Assembly) && Serialized(f.FieldType))
                        f.SetValue(d, Remap(f.GetValue(s), map));
        }
        static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
        static bool Serialized(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t)
            || (t.IsArray ? Serialized(t.GetElementType()) : IsList(t) ? Serialized(t.GetGenericArguments()[0])
                : t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !(t.Namespace ?? "").StartsWith("System"));
        static object Remap(object v, Dictionary<object, object> map)
        {
            switch (v)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out var n) ? n : o;
                case string or ValueType: return v;
                case Array a:
                    var ac = (Array)a.Clone();
                    if (a.Rank == 1) for (int i = 0; i < a.Length; i++) ac.SetValue(Remap(a.GetValue(i), map), i);
                    return ac;
                case IList l when IsList(v.GetType()):
                    var lc = (IList)Activator.CreateInstance(v.GetType());
                    foreach (var x in l) lc.Add(Remap(x, map));
                    return lc;
                // A [Serializable] class is copied shallowly, so lists or objects inside it stay
                // shared between the original and the clone, whereas Unity's Instantiate gives the
                // clone its own copies.
                default: return shallow.Invoke(v, null);
            }
        }

        // ---- coroutines and invokes ----
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator e)
        {
            var r = new Coroutine { owner = owner, e = e, done = e == null };
            if (!r.done) Step(r);
            if (!r.done) routines.Add(r);
            return r;
        }
        static void Step(Coroutine r)
        {
            try
            {
                if (!r.e.MoveNext()) { r.done = true; return; }
                r.wait = r.e.Current; r.frame = frame;
                if (r.wait is WaitForSeconds w) r.until = Now + w.seconds;
            }
            catch (Exception ex) { r.done = true; Report(ex, r.owner.GetType().Name + " coroutine"); }
        }
        static bool Ready(Coroutine r) => r.wait switch
        {
            WaitForSeconds => Now >= r.until - 1e-9,
            WWW w => w.Wait(),
            Coroutine c => c.done,
            AsyncOperation op => op.isDone,
            _ => true
        };
        static void RunRoutines()
        {
            foreach (var r in routines.ToArray())
            {
                if (r.done) continue;
                if (r.owner == null || !r.owner.go.activeInHierarchy) r.done = true;
                else if (r.frame != frame && Ready(r)) Step(r);
            }
            routines.RemoveAll(r => r.done);
        }
        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.due <= now + 1e-9).OrderBy(i => i.due).ToList())
            {
                if (!invokes.Contains(i)) continue;
                if (i.repeat > 0 && i.owner != null) i.due += i.repeat; else invokes.Remove(i);
                if (i.owner == null) continue;
                var m = Method(i.owner.GetType(), i.method, 0);
                if (m == null) Debug.Log("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
                Invoke(i.owner, m, null);
            }
        }

        // ---- the frame ----
        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (var g in objects) foreach (var c in g.comps) if (c is MonoBehaviour b) list.Add(b);
            return list;
        }
        static bool Live(MonoBehaviour b) => !b.destroyed && b.awoken && b.enabled && b.go.activeInHierarchy;
        static void Begin(MonoBehaviour b) { b.started = true; if (Call(b, "Start") is IEnumerator e) Start(b, e); }
        // Start runs before a behaviour's first update, and before the frame's input reaches it.
        internal static void Starts() { foreach (var b in Behaviours()) if (Live(b) && !b.started) Begin(b); }
        internal static void Frame()
        {
            frame++;
            // Every frame lasts a fixed 1/30 s of game time times Time.timeScale, unlike Unity,
            // where deltaTime follows the real time between frames. With the default 0.02 s fixed
            // step, frame 1 (now 0.0333) runs one FixedUpdate and frame 2 (now 0.0667) runs two,
            // at 0.04 and 0.06.
            dt = Time.timeScale / 30f;
            now += dt;
            var mbs = Behaviours();
            foreach (var b in mbs) if (Live(b) && !b.started) Begin(b);
            while (fixedNow + Time.fixedDeltaTime <= now + 1e-9)
            {
                fixedNow += Time.fixedDeltaTime;
                inFixed = true;
                foreach (var b in Behaviours()) if (Live(b) && b.started) Call(b, "FixedUpdate");
                Physics();
                inFixed = false;
            }
            foreach (var b in mbs) if (Live(b)) { if (!b.started) Begin(b); Call(b, "Update"); }
            RunInvokes();
            RunRoutines();
            var anims = new List<Animation>();
            foreach (var g in objects) foreach (var c in g.comps) if (c is Animation a) anims.Add(a);
            foreach (var a in anims) if (!a.destroyed && a.enabled && a.go.activeInHierarchy) a.Step(dt);
            // OnGUI runs once a frame here, while Unity may call it several times a frame, once
            // for each GUI event.
            foreach (var b in Behaviours()) if (Live(b)) Call(b, "OnGUI");
            while (doomed.Count > 0) { var l = doomed.ToArray(); doomed.Clear(); foreach (var o in l) DestroyNow(o); }
            if (pendingScene >= 0) LoadScene();
        }
        static void LoadScene()
        {
            int n = pendingScene;
            if (!scenes.TryGetValue(n, out var build)) { pendingScene = -1; Debug.Log("Level " + n + " couldn't be loaded: it is not registered"); return; }
            DestroyAll();
            Application.loadedLevel = n;
            try { build(); } catch (Exception e) { Report(e, "scene " + n); }
            pendingScene = -1; loaded = true;
            if (loadOp != null) { loadOp.isDone = true; loadOp = null; }
        }
        internal static void DestroyAll()
        {
            foreach (var g in objects.Where(g => g.tr.par == null).ToArray()) DestroyNow(g);
            objects.Clear(); doomed.Clear(); invokes.Clear(); routines.Clear(); contacts.Clear();
        }
        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject g && g.inScene)
            {
                foreach (var k in g.tr.kids.ToArray()) DestroyNow(k.go);
                bool act = g.activeInHierarchy;
                foreach (var c in g.comps.ToArray()) if (act && c is Behaviour b && b.enabled && c.awoken) Call(c, "OnDisable");
                foreach (var c in g.comps.ToArray()) if (c.awoken && c is not Transform) Call(c, "OnDestroy");
                foreach (var c in g.comps) c.destroyed = true;
                g.destroyed = true;
                g.tr.par?.kids.Remove(g.tr);
                objects.Remove(g);
            }
            else if (o is Component c && c is not Transform && c.go.inScene)
            {
                // Destroying a Transform is skipped without a message, where Unity logs an error
                // for it.
                if (c is Behaviour b && b.enabled && c.awoken && c.go.activeInHierarchy) Call(c, "OnDisable");
                if (c.awoken) Call(c, "OnDestroy");
                c.destroyed = true;
                c.go.comps.Remove(c);
            }
        }

        // ---- physics: x,y box overlaps each fixed step ----
        static void Physics()
        {
            float fdt = Time.fixedDeltaTime;
            var cols = new List<(Collider c, Vector3 p, Vector3 s)>();
            foreach (var g in objects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.comps)
                    if (c is Rigidbody rb && !rb.isKinematic)
                    {
                        if (rb.useGravity) rb.velocity += new Vector3(0, -9.81f * fdt, 0);
                        if (rb.drag > 0) rb.velocity *= Math.Max(0f, 1f - rb.drag * fdt);
                        g.tr.position += rb.velocity * fdt;
                    }
                foreach (var c in g.comps)
                    if (c is Collider col && col.enabled)
                    {
                        // Colliders are axis-aligned boxes in x and y only, so objects at
                        // different depths still touch. Z, rotation and any collider shape other
                        // than a box are ignored, unlike in Unity's 3D physics.
                        var sc = g.tr.lossyScale; var z = col is BoxCollider bc ? bc.size : Vector3.one;
                        cols.Add((col, g.tr.position, new Vector3(Math.Abs(z.x * sc.x), Math.Abs(z.y * sc.y), 0)));
                    }
            }
            var hits = new List<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    var (a, pa, sa) = cols[i]; var (b, pb, sb) = cols[j];
                    if (!ReferenceEquals(a.go, b.go) && Math.Abs(pa.x - pb.x) * 2 < sa.x + sb.x && Math.Abs(pa.y - pb.y) * 2 < sa.y + sb.y) hits.Add((a, b));
                }
            var old = contacts.ToHashSet();
            contacts = hits;
            var hitSet = hits.ToHashSet();
            foreach (var (a, b) in hits)
            {
                bool enter = !old.Contains((a, b));
                Pair(a, b, enter ? "OnTriggerEnter" : "OnTriggerStay");
                if (enter && !a.isTrigger && !b.isTrigger && (Get(a.go, typeof(Rigidbody), false) ?? Get(b.go, typeof(Rigidbody), false)) != null)
                {
                    Send(a.go, "OnCollisionEnter", new Collision { gameObject = b.go }, true);
                    Send(b.go, "OnCollisionEnter", new Collision { gameObject = a.go }, true);
                }
            }
            foreach (var (a, b) in old)
                if (!hitSet.Contains((a, b)) && a && b && a.enabled && b.enabled && a.go.activeInHierarchy && b.go.activeInHierarchy) Pair(a, b, "OnTriggerExit");
        }
        static void Pair(Collider a, Collider b, string m) { Send(a.go, m, b, true); Send(b.go, m, a, true); }

        internal static void Reset()
        {
            DestroyAll();
            keys.Clear(); guiText = null; pendingScene = -1; loadOp = null; quit = false; loaded = false;
            now = fixedNow = 0; frame = 0; dt = 0;
            Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
            Resources.cache.Clear();
            // Random is seeded with 0 on each reset, so every run draws the same numbers, where
            // Unity seeds it differently at each start.
            Random.Seed(0);
        }
    }
}
