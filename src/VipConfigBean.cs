/// <summary>
/// VIP privilege function ids (VipPrivilege.function) used by the god-weapon and forbidden-area
/// logic.
/// </summary>
public static class VipConfigBean
{
    /// <summary>Diamond refining of god weapons.</summary>
    public const int VIP_RARE_WEAPON_FREE = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_DIAMOND_WASH_WEAPON;
    /// <summary>The forbidden-area (boss dungeon) privilege.</summary>
    public const int VIP_THREE_TIMES_CRITII = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_BOSS_DUNGEON_COUNT;
}
