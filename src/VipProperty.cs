/// <summary>
/// Holder of the VIP privilege function ids used by the guild features.
/// </summary>
public class VipProperty
{
    public enum VipPrivilegeValue
    {
        /// <summary>Extra summons of the guild spirit-world (adventure) boss.</summary>
        VIP_PRIVILEGE_GUILD_adventure_boss = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_SPIRITS_NUMBER,
    }
}
