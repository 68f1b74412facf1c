/// <summary>
/// Event names PlayerManager dispatches when protocol data arrive.
/// </summary>
public static class ProtocolEventName
{
    public const string UPDATE_PLAYER_INFO = "UPDATE_PLAYER_INFO";
}
