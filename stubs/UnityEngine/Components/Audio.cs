// Stand-in for Unity's audio (AudioSource, AudioClip, AudioListener; engine not rebuilt): nothing is heard; a source plays
// its clip for the clip's length in game time, so isPlaying reads as in Unity.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public int samples { get; private set; }
        public int frequency { get; private set; } = 44100;
        public int channels { get; private set; } = 1;
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
        public static bool pause { get; set; }
    }

    public class AudioSource : Behaviour
    {
        bool m_Playing;
        float m_Start, m_Length;

        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        public bool mute { get; set; }
        public bool playOnAwake { get; set; } = true;
        public float spatialBlend { get; set; }
        public float time { get { return isPlaying ? Time.time - m_Start : 0f; } }
        /// <summary>
        /// pitch is ignored here, so a clip lasts its length at any pitch; in Unity pitch changes
        /// playback speed.
        /// </summary>
        public bool isPlaying { get { return m_Playing && isActiveAndEnabled && (loop || Time.time - m_Start < m_Length); } }

        public void Play() { if (clip == null) return; m_Playing = true; m_Start = Time.time; m_Length = clip.length; }
        public void Play(ulong delay) { Play(); }
        /// <summary>
        /// Plays nothing and leaves isPlaying unchanged, unlike Unity.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
        public void Stop() { m_Playing = false; }
        public void Pause() { m_Playing = false; }
        public void UnPause() { if (clip != null && Time.time - m_Start < m_Length) m_Playing = true; }
    }
}
