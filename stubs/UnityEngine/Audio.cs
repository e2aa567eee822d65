// Stand-in for UnityEngine: audio clips and sources. Sources keep their settings and play state in time; no sound is made.
using System;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        internal int samples { get; private set; }
        internal int channels { get; private set; } = 1;
        internal int frequency { get; private set; } = 44100;
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        internal override int RuntimeMemorySize { get { return samples * channels * 4; } }

        // A RIFF/WAVE file's format chunk gives the clip its length; other data gives an empty clip.
        internal static AudioClip FromFile(string name, byte[] bytes)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            if (bytes == null || bytes.Length < 44 || bytes[0] != 'R' || bytes[1] != 'I' || bytes[2] != 'F' || bytes[3] != 'F') return c;
            int pos = 12, bits = 16;
            while (pos + 8 <= bytes.Length)
            {
                string id = System.Text.Encoding.ASCII.GetString(bytes, pos, 4);
                int size = BitConverter.ToInt32(bytes, pos + 4);
                if (id == "fmt ")
                {
                    c.channels = BitConverter.ToInt16(bytes, pos + 10);
                    c.frequency = BitConverter.ToInt32(bytes, pos + 12);
                    bits = BitConverter.ToInt16(bytes, pos + 22);
                }
                else if (id == "data")
                {
                    int frameBytes = Math.Max(1, c.channels * bits / 8);
                    c.samples = Math.Min(size, bytes.Length - pos - 8) / frameBytes;
                    break;
                }
                pos += 8 + size + (size & 1);
            }
            return c;
        }
    }

    public sealed class AudioSource : Behaviour, ITicking
    {
        private bool m_Playing;
        private bool m_Paused;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public float time { get; set; }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        public void Play()
        {
            m_Playing = (object)clip != null;
            m_Paused = false;
            time = 0f;
        }

        /// <summary>
        /// This stub does nothing here, so isPlaying and time never change. Unity plays the clip
        /// alongside the current one.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            time = 0f;
        }

        public void Pause() { if (m_Playing) m_Paused = true; }

        /// <summary>
        /// This stub does nothing. Unity creates a temporary object that plays the clip at the
        /// position.
        /// </summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        void ITicking.Tick(float deltaTime)
        {
            if (!m_Playing || m_Paused || AudioListener.pause) return;
            if ((object)clip == null) { m_Playing = false; return; }
            time += deltaTime * pitch;
            float len = clip.length;
            if (time < len) return;
            if (loop && len > 0f) time %= len;
            else { m_Playing = false; time = 0f; }
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
