/// <summary>
/// Logging under the older name; it writes through JZLog.
/// </summary>
public class DaltaVo
{
    public static void Log(object message, string tag = "")
    {
        JZLog.Log(message, tag);
    }

    public static void LogWarning(object message, string tag = "")
    {
        JZLog.LogWarning(message, tag);
    }

    public static void LogError(object message, string tag = "")
    {
        JZLog.LogError(message, tag);
    }
}
