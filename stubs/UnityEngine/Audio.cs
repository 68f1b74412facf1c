// Stand-in for the Unity engine: audio (AudioClip, AudioSource, AudioListener). A source holds its
// clip and settings and keeps a play position that follows Time while playing; no sound is made.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        [SerializeField] internal float m_Length;
        public float length => m_Length;
    }

    public sealed class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool playOnAwake { get; set; } = true;
        [field: SerializeField] public float volume { get; set; } = 1f;

        float m_StartedAt = -1f;
        float m_Offset;

        // Seconds into the clip, following the frame clock while playing.
        public float time
        {
            get
            {
                if (m_StartedAt < 0f || clip == null) return m_Offset;
                float t = m_Offset + (Time.time - m_StartedAt);
                if (clip.length <= 0f) return 0f;
                return loop ? t % clip.length : Mathf.Min(t, clip.length);
            }
            set
            {
                m_Offset = value;
                if (m_StartedAt >= 0f) m_StartedAt = Time.time;
            }
        }

        public bool isPlaying
        {
            get
            {
                if (m_StartedAt < 0f || clip == null || !isActiveAndEnabled) return false;
                if (loop) return true;
                return m_Offset + (Time.time - m_StartedAt) < clip.length;
            }
        }

        public void Play()
        {
            if (m_StartedAt >= 0f && !isPlaying) m_Offset = 0f;
            m_StartedAt = Time.time;
        }

        public void Stop()
        {
            m_StartedAt = -1f;
            m_Offset = 0f;
        }
    }

    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
