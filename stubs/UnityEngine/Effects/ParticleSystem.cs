// Stand-in for Unity's ParticleSystem (UnityEngine): Play, Stop, Pause and its settings held as values; a system that does not loop stops by itself once its duration and particle lifetime have passed; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        static readonly List<ParticleSystem> playing = new List<ParticleSystem>();
        static bool hooked;

        bool isPlayingNow;
        bool isPausedNow;
        float duration = 5f;
        bool loop = true;
        MinMaxCurve startLifetime = 5f;
        MinMaxCurve startSpeed = 5f;
        MinMaxCurve startSize = 1f;
        MinMaxCurve startDelay = 0f;
        MinMaxGradient startColor = Color.white;
        float simulationSpeed = 1f;
        bool playOnAwake = true;
        int maxParticles = 1000;
        bool useUnscaledTime;
        bool emissionEnabled = true;
        MinMaxCurve rateOverTime = 10f;

        public bool isPlaying => isPlayingNow && !isPausedNow;
        public bool isPaused => isPausedNow;
        public bool isStopped => !isPlayingNow && !isPausedNow;
        public bool isEmitting => isPlaying && emissionEnabled;
        public int particleCount { get; private set; }
        public float time { get; set; }

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);

        void Awake()
        {
            if (playOnAwake)
            {
                Play(false);
            }
        }

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                if (!system.isPausedNow)
                {
                    system.time = 0f;
                }
                system.isPlayingNow = true;
                system.isPausedNow = false;
                system.Track();
            }
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior = ParticleSystemStopBehavior.StopEmitting)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.isPlayingNow = false;
                system.isPausedNow = false;
                system.time = 0f;
                if (stopBehavior == ParticleSystemStopBehavior.StopEmittingAndClear)
                {
                    system.particleCount = 0;
                }
            }
        }

        public void Pause(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.isPausedNow = true;
            }
        }

        public void Clear(bool withChildren = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.particleCount = 0;
            }
        }

        public void Emit(int count)
        {
            particleCount = System.Math.Min(particleCount + count, maxParticles);
        }

        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (ParticleSystem system in Systems(withChildren))
            {
                system.time = restart ? t : system.time + t;
                system.isPausedNow = true;
            }
        }

        /// <summary>
        /// This stub ignores withChildren and checks only this system, unlike Unity, which also
        /// reports alive while any child system is alive.
        /// </summary>
        public bool IsAlive(bool withChildren = true) => isPlayingNow || particleCount > 0;

        IEnumerable<ParticleSystem> Systems(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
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
                ParticleSystem system = playing[i];
                if (system == null || !system.isPlayingNow)
                {
                    playing.RemoveAt(i);
                }
                else if (!system.isPausedNow)
                {
                    // Only time advances here, and no particles are emitted or aged by
                    // rateOverTime or startLifetime. particleCount changes only through Emit,
                    // Clear, StopEmittingAndClear or the end of a run that does not loop. Unity
                    // simulates and counts live particles every frame.
                    system.time += (system.useUnscaledTime ? unscaledDt : dt) * system.simulationSpeed;
                    if (!system.loop && system.time >= system.duration + system.startDelay.constantMax + system.startLifetime.constantMax)
                    {
                        system.isPlayingNow = false;
                        system.particleCount = 0;
                        playing.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>The main settings; like Unity's, a view that writes through to its system.</summary>
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public float duration { get => system.duration; set => system.duration = value; }
            public bool loop { get => system.loop; set => system.loop = value; }
            public MinMaxCurve startLifetime { get => system.startLifetime; set => system.startLifetime = value; }
            public MinMaxCurve startSpeed { get => system.startSpeed; set => system.startSpeed = value; }
            public MinMaxCurve startSize { get => system.startSize; set => system.startSize = value; }
            public MinMaxCurve startDelay { get => system.startDelay; set => system.startDelay = value; }
            public MinMaxGradient startColor { get => system.startColor; set => system.startColor = value; }
            public float simulationSpeed { get => system.simulationSpeed; set => system.simulationSpeed = value; }
            public bool playOnAwake { get => system.playOnAwake; set => system.playOnAwake = value; }
            public int maxParticles { get => system.maxParticles; set => system.maxParticles = value; }
            public bool useUnscaledTime { get => system.useUnscaledTime; set => system.useUnscaledTime = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public bool enabled { get => system.emissionEnabled; set => system.emissionEnabled = value; }
            public MinMaxCurve rateOverTime { get => system.rateOverTime; set => system.rateOverTime = value; }
        }

        public struct MinMaxCurve
        {
            public ParticleSystemCurveMode mode { get; set; }
            public float constant { get; set; }
            public float constantMin { get; set; }
            public float constantMax { get; set; }

            public MinMaxCurve(float constant)
            {
                mode = ParticleSystemCurveMode.Constant;
                this.constant = constant;
                constantMin = constant;
                constantMax = constant;
            }

            public MinMaxCurve(float min, float max)
            {
                mode = ParticleSystemCurveMode.TwoConstants;
                constant = max;
                constantMin = min;
                constantMax = max;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MinMaxGradient
        {
            public ParticleSystemGradientMode mode { get; set; }
            public Color color { get; set; }
            public Color colorMin { get; set; }
            public Color colorMax { get; set; }

            public MinMaxGradient(Color color)
            {
                mode = ParticleSystemGradientMode.Color;
                this.color = color;
                colorMin = color;
                colorMax = color;
            }

            public MinMaxGradient(Color min, Color max)
            {
                mode = ParticleSystemGradientMode.TwoColors;
                color = max;
                colorMin = min;
                colorMax = max;
            }

            public static implicit operator MinMaxGradient(Color color) => new MinMaxGradient(color);
        }
    }

    public enum ParticleSystemStopBehavior
    {
        StopEmittingAndClear,
        StopEmitting
    }

    public enum ParticleSystemCurveMode
    {
        Constant,
        Curve,
        TwoCurves,
        TwoConstants
    }

    public enum ParticleSystemGradientMode
    {
        Color,
        Gradient,
        TwoColors,
        TwoGradients,
        RandomColor
    }
}
