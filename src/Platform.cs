/// <summary>
/// Kinds of role report sent to the platform SDK (SDKManager.RoleData.type), beside
/// "createRole", "levelUp" and "exitServer".
/// </summary>
public static class Platform
{
    public const string SUBMITTYPE_ENTERSERVER = "enterServer";
}
