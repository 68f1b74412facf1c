// Stand-in for the Unity engine: ParticleSystem. Holds its settings and a playing state that lasts
// its duration (or for ever when looping); no particles are drawn.
namespace UnityEngine
{
    public sealed class ParticleSystem : Component
    {
        [field: SerializeField] public float startSize { get; set; } = 1f;
        [field: SerializeField] public float startSpeed { get; set; } = 5f;
        [field: SerializeField] public float startLifetime { get; set; } = 5f;
        [field: SerializeField] public float gravityModifier { get; set; }
        [field: SerializeField] public float duration { get; set; } = 5f;
        [field: SerializeField] public bool loop { get; set; } = true;
        [field: SerializeField] public bool playOnAwake { get; set; } = true;

        float m_StartedAt = -1f;

        public bool isPlaying => m_StartedAt >= 0f && IsAlive(false);

        public void Play() => Play(true);

        public void Play(bool withChildren)
        {
            if (m_StartedAt < 0f || !IsAlive(false)) m_StartedAt = Time.time;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Play(false);
        }

        public void Stop() => Stop(true);

        public void Stop(bool withChildren)
        {
            // Clearing the start time makes IsAlive false at once. Unity's Stop by default only
            // halts emission, and the system stays alive until its existing particles die.
            m_StartedAt = -1f;
            if (withChildren) foreach (ParticleSystem p in Children()) p.Stop(false);
        }

        public bool IsAlive() => IsAlive(true);

        public bool IsAlive(bool withChildren)
        {
            bool alive = m_StartedAt >= 0f && (loop || Time.time - m_StartedAt < duration + startLifetime);
            if (!alive && withChildren)
                foreach (ParticleSystem p in Children()) if (p.IsAlive(false)) return true;
            return alive;
        }

        ParticleSystem[] Children()
        {
            ParticleSystem[] all = GetComponentsInChildren<ParticleSystem>(true);
            return System.Array.FindAll(all, p => p != this);
        }
    }
}
