/// <summary>
/// Notification name constants for starting, committing and refreshing an escort.
/// </summary>
public class EscortNotes
{
    public const string START_ESCORT = "START_ESCORT";
    public const string COMMIT_ESCORT = "COMMIT_ESCORT";
    public const string REFRESH_ESCORT = "REFRESH_ESCORT";
}
