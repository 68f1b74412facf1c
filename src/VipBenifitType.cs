/// <summary>
/// VIP privilege function ids used by the find-back and treasure-map activities.
/// </summary>
public enum VipBenifitType
{
    expFindBackByDiamond = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_DIAMOND_BACK_EXP,
    expFindBackByCoin = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_GOLD_BACK_EXP,
    resourceFindBackByDiamond = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_DIAMOND_BACK_RES,
    findTreasure = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_TREASURE_MAP_NUMBER,
}
