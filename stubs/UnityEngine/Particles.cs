// Stand-in for UnityEngine: ParticleSystem keeps its settings and play state in time; no particle is simulated or drawn.
using System;

namespace UnityEngine
{
    public sealed class ParticleSystem : Component, ITicking
    {
        private bool m_Playing;

        public float duration { get; set; } = 5f;
        public bool loop { get; set; } = true;
        public bool playOnAwake { get; set; } = true;
        public float emissionRate { get; set; } = 10f;
        public float time { get; set; }

        public bool isPlaying { get { return m_Playing; } }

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
            }
        }

        public void Stop() { Stop(true); }

        public void Stop(bool withChildren)
        {
            foreach (ParticleSystem p in Targets(withChildren)) p.m_Playing = false;
        }

        // No particles exist, so there are none to clear or emit.
        public void Clear() { }
        public void Emit(int count) { }

        void ITicking.Tick(float deltaTime)
        {
            if (!m_Playing || !gameObject.activeInHierarchy) return;
            time += deltaTime;
            if (time < duration) return;
            if (loop && duration > 0f) time %= duration;
            else { time = duration; m_Playing = false; }
        }
    }
}
