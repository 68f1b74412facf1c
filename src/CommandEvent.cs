/// <summary>The role notes by the name RoleMediator uses; the value is RoleNotes'.</summary>
public static class CommandEvent
{
    public const string ROLE_UDPATE_PLAYER_INFO = RoleNotes.ROLE_UDPATE_PLAYER_INFO;
}
