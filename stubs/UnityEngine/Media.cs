// Stand-in for Unity's sound, animation, effect, camera, collider and rendering components. Nothing
// is heard or drawn: each keeps the state the scripts set, for the host and tests to read. Not
// Unity's code; written from the game's calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        // Stand-in only: settable, since no sound file is read.
        public float length { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        float startAt;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;

        // A clip without a length (a placeholder) plays until stopped.
        public bool isPlaying => playing && (loop || clip == null || clip.length <= 0 || Time.unscaledTime < startAt + clip.length);

        public void Play() => PlayDelayed(0);

        public void PlayDelayed(float delay)
        {
            playing = true;
            startAt = Time.unscaledTime + delay;
        }

        public void Stop() => playing = false;
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public struct AnimatorStateInfo { }

    public class Animator : Behaviour
    {
        // Stand-in only: the state last played and the unmapped triggers set and not reset.
        public string state;
        public List<string> triggers = new List<string>();
        List<float> layerWeights = new List<float> { 1f };

        public float speed { get; set; } = 1f;

        // Stand-in only: the behaviours the host puts on states, told when their state is left and entered.
        public Dictionary<string, StateMachineBehaviour> behaviours = new Dictionary<string, StateMachineBehaviour>();
        // Stand-in only: the state that each trigger leads to, as the scene's animator controller holds it.
        public Dictionary<string, string> transitions = new Dictionary<string, string>();

        public void Play(string stateName)
        {
            if (state != null && behaviours.TryGetValue(state, out StateMachineBehaviour left))
                left.OnStateExit(this, new AnimatorStateInfo(), 0);
            state = stateName;
            if (behaviours.TryGetValue(stateName, out StateMachineBehaviour entered))
                entered.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }

        public void Play(string stateName, int layer) => Play(stateName);

        public void Play(string stateName, int layer, float normalizedTime) => Play(stateName);

        // A mapped trigger is used up at once by its transition; any other waits in triggers.
        public void SetTrigger(string name)
        {
            if (transitions.TryGetValue(name, out string next)) Play(next);
            else if (!triggers.Contains(name)) triggers.Add(name);
        }

        public void ResetTrigger(string name) => triggers.Remove(name);

        public void SetLayerWeight(int layerIndex, float weight)
        {
            while (layerWeights.Count <= layerIndex) layerWeights.Add(0f);
            layerWeights[layerIndex] = weight;
        }

        public float GetLayerWeight(int layerIndex) => layerIndex < layerWeights.Count ? layerWeights[layerIndex] : 0f;
    }

    public class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class ParticleSystem : Component
    {
        bool rotationEnabled, colorEnabled;

        public bool isPlaying { get; private set; }
        // Stand-in only: how many particles Emit has made.
        public int emittedCount { get; private set; }

        public void Play(bool withChildren = true) => Each(withChildren, p => p.isPlaying = true);

        public void Stop(bool withChildren = true) => Each(withChildren, p => p.isPlaying = false);

        public void Emit(int count) => emittedCount += count;

        void Each(bool withChildren, Action<ParticleSystem> act)
        {
            act(this);
            if (withChildren && transform != null)
                foreach (Transform child in transform.children)
                    foreach (ParticleSystem p in Below(child)) act(p);
        }

        static IEnumerable<ParticleSystem> Below(Transform t)
        {
            ParticleSystem p = t.GetComponent<ParticleSystem>();
            if (p != null) yield return p;
            foreach (Transform child in t.children)
                foreach (ParticleSystem q in Below(child)) yield return q;
        }

        public RotationOverLifetimeModule rotationOverLifetime => new RotationOverLifetimeModule { system = this };
        public ColorOverLifetimeModule colorOverLifetime => new ColorOverLifetimeModule { system = this };

        public struct RotationOverLifetimeModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.rotationEnabled; set => system.rotationEnabled = value; }
        }

        public struct ColorOverLifetimeModule
        {
            internal ParticleSystem system;
            public bool enabled { get => system.colorEnabled; set => system.colorEnabled = value; }
        }
    }

    public class Camera : Behaviour
    {
        // The first enabled camera on an active object tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.Objects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera cam = go.GetComponent<Camera>();
                    if (cam != null && cam.enabled) return cam;
                }
                return null;
            }
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class CharacterController : Collider
    {
        // Stands on the ground plane y = 0.
        public bool isGrounded => transform.position.y <= 0f;

        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            if (p.y < 0) p.y = 0;
            transform.position = p;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshRenderer : Renderer { }

    public class SkinnedMeshRenderer : Renderer { }

    public class Texture : Object { }

    public class Sprite : Object { }

    public class Material : Object
    {
        Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();

        public Texture mainTexture { get; set; }

        public void SetVector(string name, Vector4 value) => vectors[name] = value;

        public Vector4 GetVector(string name) => vectors.TryGetValue(name, out Vector4 v) ? v : default;
    }
}
