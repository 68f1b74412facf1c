/// <summary>
/// VIP privilege function ids used by the team dungeon map.
/// </summary>
public enum VIPPRIVILEGES
{
    DUNGEON_BOSS_TEAM_TIMES_EX = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_TEAM_INSTANCE_NUMBER,
}
