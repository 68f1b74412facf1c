public partial class VipManager
{
    /// <summary>
    /// VIP privilege function ids (VipPrivilege.function) the code names through VipManager.
    /// </summary>
    public static class PrivilegeType
    {
        /// <summary>Resets of the guild gold-mine dungeon.</summary>
        public const int GuildDungeonResetNum = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_RESET_GOLD_WAY;
    }
}
