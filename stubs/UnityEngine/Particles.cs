// Stand-in for UnityEngine: ParticleSystem keeps its settings and play state in time; no particle is simulated or drawn.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component, ITicking
    {
        private bool m_Playing;
        private bool m_Paused;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float playbackSpeed { get; set; } = 1f;
        public float startDelay { get; set; }
        public float startLifetime { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        public float startRotation { get; set; }
        public Color startColor { get; set; } = Color.white;
        public float emissionRate { get; set; } = 10f;
        public bool enableEmission { get; set; } = true;
        public float gravityModifier { get; set; }
        public int maxParticles { get; set; } = 1000;
        public float time { get; set; }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }
        public bool isPaused { get { return m_Paused; } }
        public bool isStopped { get { return !m_Playing; } }

        private ParticleSystem[] Targets(bool withChildren)
        {
            return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
        }

        public void Play() { Play(true); }

        public void Play(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                if (!p.m_Playing) p.time = 0f;
                p.m_Playing = true;
                p.m_Paused = false;
            }
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren)) { p.m_Playing = false; p.m_Paused = false; }
        }

        public void Pause() { Pause(true); }

        public void Pause(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren)) if (p.m_Playing) p.m_Paused = true;
        }

        public void Clear() { Clear(true); }
        public void Clear(bool withChildren) { }

        public void Simulate(float t) { Simulate(t, true, true); }
        public void Simulate(float t, bool withChildren) { Simulate(t, withChildren, true); }

        public void Simulate(float t, bool withChildren, bool restart)
        {
            foreach (ParticleSystem p in Targets(withChildren))
            {
                p.time = (restart ? 0f : p.time) + t;
                p.m_Playing = true;
                p.m_Paused = true;
            }
        }

        public void Emit(int count) { }

        void ITicking.Tick(float deltaTime)
        {
            if (!m_Playing || m_Paused || !gameObject.activeInHierarchy) return;
            time += deltaTime * playbackSpeed;
            if (time < duration) return;
            if (loop && duration > 0f) time %= duration;
            else { time = duration; m_Playing = false; }
        }
    }
}
