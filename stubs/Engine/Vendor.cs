// Stand-in for the game's vendor plug-ins other than Excel: EZCameraShake (CameraShaker, CameraShakeInstance: a small
// working camera shake), RenderHeads AVProVideo (MediaPlayer, which has no video decoder on this player) and
// WbAESLibrary's Signature (the app-signature check, which finds no signed release here and always refuses).
// Only the members that src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EZCameraShake
{
    /// <summary>One shake: noise of its roughness (frequency) times its magnitude, ScaleMagnitude and current fade (0..1).
    /// A sustained shake holds its fade at 1 until StartFadeOut; a one-shot fades in, then straight out.</summary>
    public class CameraShakeInstance
    {
        readonly float magnitude, roughness;
        float fadeInTime, fadeOutTime, fade, time;
        bool sustain;
        readonly bool once;
        readonly float[] phase = new float[6];

        /// <summary>Multiplies the magnitude (1 = as started).</summary>
        public float ScaleMagnitude = 1;
        /// <summary>When set, the shaker drops this shake on the frame its fade-out runs down to silence.</summary>
        public bool DeleteOnInactive;

        internal CameraShakeInstance(float magnitude, float roughness, float fadeInTime, float fadeOutTime, bool once, int seed)
        {
            this.magnitude = magnitude;
            this.roughness = roughness;
            this.once = once;
            DeleteOnInactive = once;
            var rng = new System.Random(seed);
            for (int i = 0; i < phase.Length; i++) phase[i] = (float)(rng.NextDouble() * 2 * Math.PI);
            this.fadeOutTime = fadeOutTime;
            StartFadeIn(fadeInTime);
        }

        /// <summary>Fades the shake in to full over the given seconds (0: at once) and holds it there.</summary>
        public void StartFadeIn(float fadeInTime)
        {
            sustain = true;
            this.fadeInTime = fadeInTime;
            if (fadeInTime <= 0) fade = 1;
        }

        /// <summary>Fades the shake out to silence over the given seconds (0: at once).</summary>
        public void StartFadeOut(float fadeOutTime)
        {
            sustain = false;
            this.fadeOutTime = fadeOutTime;
            if (fadeOutTime <= 0) fade = 0;
        }

        /// <summary>True once a fade-out has run down to silence (inactive).</summary>
        internal bool Finished => !sustain && fade <= 0;

        /// <summary>Advances the shake by dt seconds and gives its offset for this frame.</summary>
        internal Vector3 Tick(float dt)
        {
            if (sustain) fade = fadeInTime > 0 ? Math.Min(1, fade + dt / fadeInTime) : 1;
            else fade = fadeOutTime > 0 ? Math.Max(0, fade - dt / fadeOutTime) : 0;
            var amount = magnitude * ScaleMagnitude * fade;
            if (once && sustain && fade >= 1) sustain = false;   // a one-shot turns to its fade-out once at full strength
            time += dt;
            return new Vector3(Noise(0) * amount, Noise(3) * amount, 0) * CameraShaker.PositionInfluence;
        }

        // A smooth noise in [-1, 1]: three sines at the roughness's frequency and above, with seeded phases.
        float Noise(int k)
        {
            var w = time * roughness;
            return (float)((Math.Sin(w + phase[k]) + 0.5 * Math.Sin(2.3 * w + phase[k + 1]) + 0.25 * Math.Sin(4.1 * w + phase[k + 2])) / 1.75);
        }
    }

    /// <summary>Put on the camera by the scene: each frame it moves its transform from its rest position by the sum of
    /// its shakes' offsets, and drops the finished ones. Instance is the last one awoken (null if the scene has none).</summary>
    public class CameraShaker : MonoBehaviour
    {
        internal const float PositionInfluence = 0.1f;
        public static CameraShaker Instance;

        List<CameraShakeInstance> shakes = new List<CameraShakeInstance>();
        Vector3 lastOffset;
        int shakeCount;

        void Awake() => Instance = this;
        void OnDestroy() { if (ReferenceEquals(Instance, this)) Instance = null; }

        /// <summary>A one-shot shake: fades in over fadeInTime, then out over fadeOutTime, then is dropped.</summary>
        public CameraShakeInstance ShakeOnce(float magnitude, float roughness, float fadeInTime, float fadeOutTime)
            => Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, fadeOutTime, true, Seed()));

        /// <summary>A sustained shake: fades in over fadeInTime and holds until its StartFadeOut.</summary>
        public CameraShakeInstance StartShake(float magnitude, float roughness, float fadeInTime)
            => Add(new CameraShakeInstance(magnitude, roughness, fadeInTime, 0, false, Seed()));

        CameraShakeInstance Add(CameraShakeInstance s) { shakes.Add(s); return s; }
        int Seed() => Time.frameCount * 7919 + shakeCount++;

        void Update()
        {
            var offset = Vector3.zero;
            foreach (var s in shakes.ToArray())
            {
                offset += s.Tick(Time.deltaTime);
                if (s.DeleteOnInactive && s.Finished) shakes.Remove(s);
            }
            var rest = transform.localPosition - lastOffset;   // keeps any move made to the camera since the last frame
            transform.localPosition = rest + offset;
            lastOffset = offset;
        }

        internal override Component CloneFor(GameObject go)
        {
            var c = (CameraShaker)base.CloneFor(go);
            c.shakes = new List<CameraShakeInstance>();
            return c;
        }
    }
}

namespace RenderHeads.Media.AVProVideo
{
    public enum ErrorCode { None, LoadFailed, DecodeFailed }

    /// <summary>The player's events; listeners get (player, event type, error code).</summary>
    public class MediaPlayerEvent
    {
        public enum EventType { Started, FirstFrameReady, FinishedPlaying, Error }

        readonly List<Action<MediaPlayer, EventType, ErrorCode>> calls = new List<Action<MediaPlayer, EventType, ErrorCode>>();
        public void AddListener(Action<MediaPlayer, EventType, ErrorCode> call) => calls.Add(call);
        internal void Invoke(MediaPlayer mp, EventType et, ErrorCode code)
        {
            foreach (var c in calls.ToArray())
            {
                try { c(mp, et, code); } catch (Exception e) { Debug.LogException(e); }
            }
        }
    }

    /// <summary>A video player with no decoder on this player: opening a file never plays; on its next Update (while
    /// enabled) it reports Error (LoadFailed if the file is missing, DecodeFailed if it is there). Play/Pause do nothing.</summary>
    public class MediaPlayer : MonoBehaviour
    {
        public enum FileLocation { RelativeToPeristentDataFolder }

        MediaPlayerEvent events = new MediaPlayerEvent();
        ErrorCode pendingError = ErrorCode.None;

        public MediaPlayerEvent Events => events;

        public bool OpenVideoFromFile(FileLocation location, string path, bool autoPlay)
        {
            var full = Path.Combine(Application.persistentDataPath, path);   // an absolute path stays as it is
            pendingError = File.Exists(full) ? ErrorCode.DecodeFailed : ErrorCode.LoadFailed;
            Debug.LogWarning("MediaPlayer: can't play " + full + " (" + pendingError + ")");
            return false;
        }

        public void Play() { }
        public void Pause() { }

        void Update()
        {
            if (pendingError == ErrorCode.None) return;
            var code = pendingError;
            pendingError = ErrorCode.None;
            events.Invoke(this, MediaPlayerEvent.EventType.Error, code);
        }

        internal override Component CloneFor(GameObject go)
        {
            var c = (MediaPlayer)base.CloneFor(go);
            c.events = new MediaPlayerEvent();
            c.pendingError = ErrorCode.None;
            return c;
        }
    }
}

namespace WbAESLibrary
{
    /// <summary>The app-signature (licence-type) check. This player holds no signed release, so the check takes a
    /// frame and refuses: it calls fail, never success.</summary>
    public static class Signature
    {
        public static IEnumerator CheckSignature(Action success, Action fail)
        {
            yield return null;
            Debug.LogWarning("Signature: no signed release on this player");
            fail?.Invoke();
        }
    }
}
