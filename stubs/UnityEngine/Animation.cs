// Stand-in for the Unity engine: the legacy Animation component. It holds its wrap mode; no animation
// clips are authored here, so it has no default clip and Play reports that nothing was played, as
// Unity does for an Animation without a clip.
namespace UnityEngine
{
    public sealed class Animation : Behaviour
    {
        [field: SerializeField] public WrapMode wrapMode { get; set; }

        public bool Play() => false;
    }

    public enum WrapMode
    {
        Default = 0,
        Once = 1,
        Clamp = 1,
        Loop = 2,
        PingPong = 4,
        ClampForever = 8
    }
}
