// Stand-in for the Unity engine: RectTransform, the Transform of a uGUI element (holds its size). A
// uGUI element's object gets one in place of its plain Transform.
namespace UnityEngine
{
    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
    }
}
