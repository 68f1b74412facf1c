/// <summary>
/// Easing curves by their iTween names (iTween takes them as the "easeType" string).
/// </summary>
public enum EaseType
{
    easeInSine,
    easeInOutBack,
}
