/// <summary>
/// Empty class that declares no notification keys or other members.
/// </summary>
public class FestivalProxyNotes {
}
