/// <summary>
/// Empty Unity component with no fields or behaviour of its own.
/// </summary>
public class MallView : UnityEngine.MonoBehaviour
{
}
