// Stand-in for Unity's engine API (UnityEngine): the built-in components and assets the game uses (colliders,
// Rigidbody, Animation, AudioSource, Camera, ParticleSystem, TextAsset, AudioClip, textures). They keep and record
// what is set; clips, sounds and art are not here. Not Unity's code; written from the game's callers.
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
    }

    // Records the clip that plays; the clips and their animation events are art and are not here.
    public class Animation : Behaviour
    {
        [NonSerialized] Dictionary<string, AnimationState> states;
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
        public bool Play() { playing ??= ""; return true; }
        public bool Play(string animation) { playing = animation; return true; }
        public void CrossFade(string animation) => Play(animation);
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
