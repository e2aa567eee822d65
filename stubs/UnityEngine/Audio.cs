// Stand-in for UnityEngine: audio clips and sources. Sources keep their settings and play state in time; no sound is made.
using System;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public sealed class AudioClip : Object
    {
        private float[] m_Data = new float[0];

        public int samples { get; private set; }
        public int channels { get; private set; } = 1;
        public int frequency { get; private set; } = 44100;
        public bool isReadyToPlay { get { return true; } }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip c = new AudioClip();
            c.name = name;
            c.samples = lengthSamples;
            c.channels = channels;
            c.frequency = frequency;
            c.m_Data = new float[Math.Max(0, lengthSamples * channels)];
            return c;
        }

        public bool SetData(float[] data, int offsetSamples)
        {
            Array.Copy(data, 0, m_Data, offsetSamples * channels, Math.Min(data.Length, m_Data.Length - offsetSamples * channels));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            Array.Copy(m_Data, offsetSamples * channels, data, 0, Math.Min(data.Length, m_Data.Length - offsetSamples * channels));
            return true;
        }

        internal override int RuntimeMemorySize { get { return m_Data.Length * 4; } }
        internal override void OnCloned() { m_Data = (float[])m_Data.Clone(); }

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
        public bool playOnAwake { get; set; } = true;
        public int priority { get; set; } = 128;
        public float panLevel { get; set; } = 1f;
        public float pan { get; set; }
        public float dopplerLevel { get; set; } = 1f;
        public float minDistance { get; set; } = 1f;
        public float maxDistance { get; set; } = 500f;
        public AudioRolloffMode rolloffMode { get; set; }
        public bool ignoreListenerVolume { get; set; }
        public bool ignoreListenerPause { get; set; }
        public bool bypassEffects { get; set; }
        public float time { get; set; }

        public bool isPlaying { get { return m_Playing && !m_Paused; } }

        public void Play()
        {
            m_Playing = (object)clip != null;
            m_Paused = false;
            time = 0f;
        }

        public void Play(ulong delay) { Play(); }
        public void PlayDelayed(float delay) { Play(); }

        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            time = 0f;
        }

        public void Pause() { if (m_Playing) m_Paused = true; }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }

        void ITicking.Tick(float deltaTime)
        {
            if (!m_Playing || m_Paused || AudioListener.pause && !ignoreListenerPause) return;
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
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }
}
