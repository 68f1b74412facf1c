/// <summary>
/// VIP privilege function ids used by the spirit-world panel.
/// </summary>
public enum VIPDef
{
    CHAOS_TIME_LIMIT = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_SPIRITS_NUMBER,
}
