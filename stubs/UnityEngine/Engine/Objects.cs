// Stand-in for Unity's engine API (UnityEngine): Object, GameObject, Component, Behaviour, MonoBehaviour and
// Transform with Unity's rules (destroyed objects == null, Destroy at end of frame, activation, lookups).
// Not Unity's code; written from the game's callers.
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Collections;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string _name = "";
        public virtual string name { get => _name; set => _name = value; }

        static bool Dead(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !Dead(o);
        public override bool Equals(object o) => ReferenceEquals(this, o) || (o is null && destroyed);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name + " (" + GetType().FullName + ")";
        internal Object Copy() => (Object)MemberwiseClone();

        public static Object Instantiate(Object original) => Engine.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Clone(original, position, rotation);
        public static void Destroy(Object obj) { if (!Dead(obj) && !Engine.doomed.Contains(obj)) Engine.doomed.Add(obj); }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> comps = new();
        internal readonly Transform tr;
        internal bool self = true, inScene, placeholder;
        string _tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true, false) { }
        internal GameObject(string name, bool scene, bool ph)
        {
            this.name = name; inScene = scene; placeholder = ph;
            if (scene) Engine.objects.Add(this);
            tr = new Transform { go = this, awoken = true };
            comps.Add(tr);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        /// <summary>
        /// Any string is accepted as a tag here, unlike Unity, which throws for a tag that is not
        /// defined in the project's tag list.
        /// </summary>
        public string tag { get => _tag; set => _tag = value; }
        public int layer { get; set; }
        public bool activeSelf => self;
        public bool activeInHierarchy => inScene && !destroyed && Chain;
        internal bool Chain => self && (tr.par == null || tr.par.go.Chain);
        public Animation animation => GetComponent<Animation>();
        public Collider collider => GetComponent<Collider>();
        public Rigidbody rigidbody => GetComponent<Rigidbody>();

        public void SetActive(bool value) { if (self != value) Engine.Toggle(this, () => self = value); }
        public T GetComponent<T>() where T : Component => (T)Engine.Get(this, typeof(T), placeholder);
        public T AddComponent<T>() where T : Component => (T)Engine.Add(this, typeof(T), placeholder);
        public T[] GetComponentsInChildren<T>() where T : Component
        {
            var list = new List<T>();
            void Walk(GameObject g) { if (!g.Chain) return; list.AddRange(g.comps.OfType<T>().Where(c => !c.destroyed)); foreach (var k in g.tr.kids) Walk(k.go); }
            Walk(this);
            return list.ToArray();
        }
        public void SendMessage(string methodName, object value = null) => Engine.Send(this, methodName, value, value != null);

        public static GameObject Find(string name)
        {
            var parts = name.Trim('/').Split('/');
            foreach (var g in Engine.objects)
            {
                if (g.name != parts[0] || !g.activeInHierarchy || (name.StartsWith("/") && g.tr.par != null)) continue;
                var t = g.tr;
                for (int i = 1; i < parts.Length && t != null; i++) t = t.Child(parts[i]);
                if (t != null && t.go.activeInHierarchy) return t.go;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined just gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started;
        public GameObject gameObject => go;
        public Transform transform => go.tr;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }
        public Animation animation => go.animation;
        public Collider collider => go.collider;
        public Rigidbody rigidbody => go.rigidbody;
        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : Component => go.GetComponentsInChildren<T>();
    }

    public class Behaviour : Component
    {
        bool _enabled = true;
        public bool enabled
        {
            get => _enabled;
            set
            {
                if (_enabled == value) return;
                _enabled = value;
                if (awoken && go.activeInHierarchy) Engine.Call(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.invokes.Add(new Engine.Call_(this, methodName, Time.time + time, repeatRate));
        public void CancelInvoke() => Engine.invokes.RemoveAll(i => ReferenceEquals(i.owner, this));
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Start(this, routine);
        public Coroutine StartCoroutine(string methodName) =>
            Engine.Start(this, Engine.Invoke(this, Engine.Method(GetType(), methodName, 0), null) as IEnumerator);
    }

    public sealed class Transform : Component, IEnumerable
    {
        internal Transform par;
        internal readonly List<Transform> kids = new();
        internal Vector3 lp, ls = Vector3.one;
        internal Quaternion rot = Quaternion.identity;

        public Vector3 localPosition { get => lp; set => lp = value; }
        /// <summary>
        /// Position here is only the sum of local positions up the parent chain, ignoring the
        /// parents' rotation and scale, which Unity applies.
        /// </summary>
        public Vector3 position { get => par == null ? lp : par.position + lp; set => lp = par == null ? value : value - par.position; }
        public Vector3 localScale { get => ls; set => ls = value; }
        internal Vector3 lossyScale => par == null ? ls : new Vector3(ls.x * par.lossyScale.x, ls.y * par.lossyScale.y, ls.z * par.lossyScale.z);
        /// <summary>
        /// A single stored value with no parent involved, unlike Unity, where rotation is the
        /// parent's rotation combined with the local one and children turn with their parent.
        /// </summary>
        public Quaternion rotation { get => rot; set => rot = value; }
        public Transform parent { get => par; set => Engine.Reparent(this, value, true); }

        public Transform FindChild(string name) => Find(name);
        public Transform Find(string name)
        {
            var t = this;
            foreach (var part in name.Split('/'))
                if ((t = t.Child(part) ?? (t.go.placeholder ? Engine.MakePlaceholder(part, t).tr : null)) == null) break;
            return t;
        }
        internal Transform Child(string n) => kids.FirstOrDefault(k => k.go.name == n);
        public IEnumerator GetEnumerator() => kids.ToArray().GetEnumerator();
    }
}
