// Stand-in for Unity's AudioSource (UnityEngine): holds its values; no sound is played, but time advances with the frames while playing and stops at the clip's end unless it loops.
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
    /// <summary>
    /// Holds an AudioSource's settings and a playback clock without producing sound: Play and
    /// PlayOneShot add the source to a shared static list, which each Engine.OnFrame advances by
    /// unscaled time times absolute pitch until nothing is left playing.
    /// </summary>
    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();
        static bool hooked;

        float oneShotLeft;
        bool started;
        bool paused;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float spread { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float panStereo { get; set; }
        public int priority { get; set; } = 128;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public bool ignoreListenerPause { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public AudioMixerGroup outputAudioMixerGroup { get; set; }

        /// <summary>Seconds into the clip; advances with unscaled time times pitch while playing.</summary>
        public float time { get; set; }

        public int timeSamples
        {
            get => clip != null ? (int)(time * clip.frequency) : 0;
            set => time = clip != null && clip.frequency > 0 ? (float)value / clip.frequency : 0f;
        }

        public bool isPlaying => !paused && (started || oneShotLeft > 0f);

        public void Play()
        {
            if (clip == null)
            {
                return;
            }
            time = 0f;
            started = true;
            paused = false;
            Track();
        }

        /// <summary>
        /// Both delay overloads ignore their argument and start at once; Unity waits the given
        /// delay first.
        /// </summary>
        public void Play(ulong delay) => Play();

        public void PlayDelayed(float delay) => Play();

        public void PlayOneShot(AudioClip clip) => PlayOneShot(clip, 1f);

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null)
            {
                return;
            }
            oneShotLeft = System.Math.Max(oneShotLeft, clip.length);
            Track();
        }

        public void Stop()
        {
            started = false;
            paused = false;
            time = 0f;
            oneShotLeft = 0f;
        }

        public void Pause()
        {
            if (started || oneShotLeft > 0f)
            {
                paused = true;
            }
        }

        public void UnPause()
        {
            paused = false;
        }

        void OnEnable()
        {
            Stop();
            if (playOnAwake)
            {
                Play();
            }
        }

        void OnDisable() => Stop();

        /// <summary>
        /// Empty here, so no sound is tracked; Unity plays the clip from a temporary object at the
        /// position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume = 1f)
        {
        }

        void Track()
        {
            if (!hooked)
            {
                hooked = true;
                Engine.OnFrame += Advance;
                Engine.OnReset += () => playing.Clear();
            }
            if (!playing.Contains(this))
            {
                playing.Add(this);
            }
        }

        static void Advance(float dt, float unscaledDt)
        {
            for (int i = playing.Count - 1; i >= 0; i--)
            {
                AudioSource source = playing[i];
                if (source == null || !source.Step(unscaledDt))
                {
                    playing.RemoveAt(i);
                }
            }
        }

        /// <summary>Moves playback on; false once nothing is left playing.</summary>
        bool Step(float unscaledDt)
        {
            if (paused || (AudioListener.pause && !ignoreListenerPause))
            {
                return true;
            }
            float step = unscaledDt * System.Math.Abs(pitch);
            oneShotLeft = System.Math.Max(0f, oneShotLeft - step);
            if (started)
            {
                float length = clip != null ? clip.length : 0f;
                time += step;
                if (time >= length)
                {
                    if (loop && length > 0f)
                    {
                        time %= length;
                    }
                    else
                    {
                        started = false;
                        time = 0f;
                    }
                }
            }
            return started || oneShotLeft > 0f;
        }
    }
}
