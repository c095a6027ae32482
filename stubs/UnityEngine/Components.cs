// Stand-in for the Unity engine's built-in components (Camera, 3D colliders and rigidbodies (2D ones: Physics2D.cs), ParticleSystem, the legacy
// ParticleEmitter/ParticleAnimator, Animation, AudioSource, Light). Nothing is rendered, simulated or heard: the
// components hold their values, and timed ones (particles, animations, sounds) run their length.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    // Projection is orthographic about the camera's position (the 2D cameras the game uses).
    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c;
                return null;
            }
        }
        static Camera[] allCameras { get { return Array.FindAll((Camera[])FindObjectsOfType(typeof(Camera)), c => c.enabled); } }
        public float orthographicSize { get; set; } = 1f;
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public float depth { get; set; }
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

        float UnitsPerPixel { get { return 2f * orthographicSize / pixelRect.height; } }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 local = transform.InverseTransformPoint(p);
            Rect r = pixelRect;
            return new Vector3(r.x + r.width / 2 + local.x / UnitsPerPixel, r.y + r.height / 2 + local.y / UnitsPerPixel, local.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Rect r = pixelRect;
            return transform.TransformPoint(new Vector3((s.x - r.x - r.width / 2) * UnitsPerPixel, (s.y - r.y - r.height / 2) * UnitsPerPixel, s.z));
        }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
    }

    public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        // An impulse away from the explosion, weaker with distance (unit mass).
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force)
        {
            Vector3 d = transform.position - explosionPosition;
            float dist = d.magnitude;
            if (isKinematic || (explosionRadius > 0f && dist > explosionRadius)) return;
            float f = explosionRadius > 0f ? explosionForce * (1f - dist / explosionRadius) : explosionForce;
            velocity += (d.normalized + Vector3.up * upwardsModifier).normalized * f * (mode == ForceMode.Force ? Time.fixedDeltaTime : 1f);
        }
    }

    // Plays on activation for duration (or until stopped, when looping); its particles then live startLifetime more.
    public class ParticleSystem : Component
    {
        float playedAt = -1f, stoppedAt = -1f;
        const float startLifetime = 5f;
        public bool loop { get; set; } = true;
        public float duration { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public bool enableEmission { get; set; } = true;
        public bool isPlaying { get { return playedAt >= 0 && stoppedAt < 0 && (loop || Time.time - playedAt < duration); } }

        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
        public void Play() { Play(true); }
        public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p.playedAt = Time.time; p.stoppedAt = -1f; } }
        public void Stop() { Stop(true); }
        public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) if (p.playedAt >= 0 && p.stoppedAt < 0) p.stoppedAt = Time.time; }
        public bool IsAlive() { return IsAlive(true); }
        public bool IsAlive(bool withChildren)
        {
            foreach (ParticleSystem p in Systems(withChildren))
                if (p.playedAt >= 0 && (p.stoppedAt >= 0 ? Time.time - p.stoppedAt < startLifetime : p.loop || Time.time - p.playedAt < p.duration + startLifetime)) return true;
            return false;
        }
        internal override void SetLive(bool live)
        {
            if (live && playedAt < 0) Play(false);
            if (!live) playedAt = stoppedAt = -1f;
        }
    }

    // Legacy particle components (Unity 4): they hold their settings.
    public class ParticleEmitter : Component
    {
        public float minSize { get; set; } = 0.1f;
        public float maxSize { get; set; } = 0.1f;
        public Vector3 worldVelocity { get; set; }
        public Vector3 localVelocity { get; set; }
        public Vector3 rndVelocity { get; set; }
    }
    public class ParticleAnimator : Component
    {
        public Vector3 force { get; set; }
    }

    // Legacy animation: a clip plays for its length (a placeholder clip is 0 long) unless it loops.
    public class Animation : Behaviour
    {
        string playing;
        float playedAt;
        public AnimationClip clip { get; set; }
        public bool isPlaying
        {
            get
            {
                if (playing == null) return false;
                WrapMode w = clip != null && clip.name == playing ? clip.wrapMode : WrapMode.Default;
                float length = clip != null && clip.name == playing ? clip.length : 0f;
                return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever || Time.time - playedAt < length;
            }
        }
        public bool Play() { return Play(clip != null ? clip.name : ""); }
        /// <summary>
        /// Always returns true and plays any name, even one with no clip; Unity returns false when
        /// the animation cannot be played.
        /// </summary>
        public bool Play(string animation) { playing = animation; playedAt = Time.time; return true; }
        public void Stop() { playing = null; }
    }

    public class AudioSource : Behaviour
    {
        float startedAt = -1f;
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool loop { get; set; }
        public bool isPlaying { get { return startedAt >= 0 && clip != null && (loop || Time.time - startedAt < clip.length); } }
        public void Play() { startedAt = Time.time; }
        public void Play(ulong delay) { startedAt = Time.time + delay / 44100f; }
        public void Stop() { startedAt = -1f; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
    }
}
