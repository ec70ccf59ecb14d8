// Stand-in for Unity 4's built-in components (Camera, AudioSource, Animation, colliders, Rigidbody, ParticleEmitter,
// renderers, physics): plain state holders; audio plays nothing, an animation plays for one frame, physics does not move.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public Color backgroundColor { get; set; }
        public float fieldOfView { get; set; } = 60f;
        public int cullingMask { get; set; } = -1;
        public RenderTexture targetTexture { get; set; }

        public static Camera main
        {
            get
            {
                Camera[] cams = Player.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
                // Unlike Unity, which returns null when no enabled camera is tagged "MainCamera",
                // this stub falls back to the first enabled camera it finds.
                return cams.FirstOrDefault(c => c.gameObject.tag == "MainCamera") ?? cams.FirstOrDefault();
            }
        }

        /// <summary>
        /// Returns the screen position unchanged, unlike Unity, which projects it through the
        /// camera into world coordinates.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }


    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool playOnAwake { get; set; }
        public float volume { get; set; } = 1f;
        /// <summary>
        /// Stays true after Play until Stop or Pause, since the stub never reaches the clip's end;
        /// in Unity a non-looping clip stops playing when it finishes.
        /// </summary>
        public bool isPlaying { get { return playing && clip != null; } }
        public void Play() { playing = true; }
        public void Pause() { playing = false; }
        public void Stop() { playing = false; }
        public void PlayOneShot(AudioClip clip) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }

    public sealed class AnimationState : TrackedReference
    {
        public float speed { get; set; } = 1f;
    }

    public class Animation : Behaviour, IEnumerable
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string current;
        int playingUntil = -1;

        public bool playAutomatically { get; set; } = true;
        public WrapMode wrapMode { get; set; }

        public bool isPlaying { get { return current != null && (wrapMode == WrapMode.Loop || Player.frameCount <= playingUntil); } }
        public bool IsPlaying(string name) { return isPlaying && current == name; }

        public bool Play() { return Play("default"); }

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) states[animation] = new AnimationState();
            current = animation;
            playingUntil = Player.frameCount + 1;
            return true;
        }

        public void Stop() { current = null; }
        public void Stop(string name) { if (current == name) current = null; }

        public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }

    public class MeshCollider : Collider { }
    public class MeshFilter : Component { }

    public class Renderer : Component
    {
        Material shared;
        public bool enabled { get; set; } = true;
        public Material material { get { return shared ?? (shared = new Material()); } set { shared = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Rigidbody : Component
    {
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public float mass { get; set; } = 1f;
        public float sleepVelocity { get; set; }
        public Vector3 velocity { get; set; }
        internal bool sleeping;
        /// <summary>
        /// The mode argument is ignored and every force changes velocity at once as force divided
        /// by mass, whereas Unity treats each ForceMode differently and applies the change during
        /// the physics step.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) { sleeping = false; velocity = Vector3.Add(velocity, Vector3.Scale(force, 1f / mass)); }
        public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
        public void Sleep() { sleeping = true; velocity = Vector3.zero; }
        public void WakeUp() { sleeping = false; }
    }

    public class ConstantForce : Behaviour
    {
        public Vector3 force { get; set; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; } = true;
        public bool enabled { get; set; } = true;
    }

    public class Collision
    {
        public Rigidbody rigidbody { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>
        /// Always returns an empty array, whereas Unity returns every collider the ray hits.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return new RaycastHit[0]; }
    }
}
