// Stand-in for Unity's engine API (UnityEngine): the built-in components and assets the game uses (colliders,
// Rigidbody, Animation, AudioSource, Camera, ParticleSystem, TextAsset, AudioClip, textures). They keep and record
// what is set; animations play the host's clip table (lengths and events); sounds and art are not here. Not Unity's
// code; written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type requiredComponent) => type = requiredComponent;
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
    }

    public class Rigidbody : Component
    {
        public bool useGravity = true, isKinematic;
        public Vector3 velocity;
        public float mass = 1, drag;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public class AnimationState
    {
        public float speed = 1;
        public string name { get; internal set; }
        internal float time;
    }

    public class AnimationClip : Object { }

    // A clip's length, whether it loops, and its animation events (a message to the object at a time), from the clip
    // table that the host registers; the clips' art is not here.
    internal sealed class ClipData
    {
        internal static readonly Dictionary<string, ClipData> table = new();
        internal float length;
        internal bool loop;
        internal (float time, string method)[] events;
    }

    // Plays one clip at a time in game time, at its state's speed, and sends the clip's events as they pass; a clip
    // that does not loop stops at its end, a clip with no entry in the table plays on with no events.
    public class Animation : Behaviour
    {
        [NonSerialized] Dictionary<string, AnimationState> states;
        [NonSerialized] AnimationState current;
        [NonSerialized] bool fresh;
        public AnimationClip clip;
        public bool playAutomatically = true;
        public string playing { get; private set; }
        public AnimationState this[string name]
        {
            get
            {
                states ??= new();
                if (!states.TryGetValue(name, out var s)) states[name] = s = new AnimationState { name = name };
                return s;
            }
        }
        public bool Play() { if (clip != null) return Play(clip.name); playing ??= ""; return true; }
        // As in Unity, a clip that is playing goes on from where it is; one that is not starts from its beginning.
        public bool Play(string animation)
        {
            if (current?.name != animation) { current = this[animation]; current.time = 0; fresh = true; }
            playing = animation;
            return true;
        }
        public void CrossFade(string animation) => Play(animation);
        void OnEnable() { if (playAutomatically && clip != null) Play(clip.name); }

        internal void Step(float dt)
        {
            var s = current;
            if (s == null || !ClipData.table.TryGetValue(s.name, out var c)) return;
            float from = s.time, to = from + dt * s.speed;
            bool start = fresh;
            fresh = false;
            while (true)
            {
                float end = Math.Min(to, c.length);
                foreach (var (time, method) in c.events)
                    if ((time > from || (start && time == 0)) && time <= end)
                    {
                        // An event may carry an argument, written Method(arg) in the table.
                        int p = method.IndexOf('(');
                        string name = p < 0 ? method : method[..p], arg = p < 0 ? null : method[(p + 1)..].TrimEnd(')');
                        if (go.comps.All(x => Engine.Method(x.GetType(), name, arg == null ? 0 : 1) == null))
                            Debug.Log("'" + go.name + "' AnimationEvent '" + name + "' has no receiver!");
                        Engine.Send(go, name, arg, arg != null);
                        if (destroyed || !go.activeInHierarchy || current != s) return;
                    }
                if (to < c.length || c.length <= 0) { s.time = to; return; }
                if (!c.loop) { current = null; s.time = 0; return; }
                to -= c.length; from = 0; start = true;
            }
        }
    }

    // Records what plays; nothing sounds.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1;
        public string played { get; private set; }
        public void Play() => played = clip?.name;
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) => played = clip?.name;
    }

    public class Camera : Behaviour
    {
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => (Camera)Engine.Get(g, typeof(Camera), false)).FirstOrDefault(c => c != null && c.enabled);
    }

    public class ParticleSystem : Component
    {
        public void Play() { }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class GUIStyle { }
}
