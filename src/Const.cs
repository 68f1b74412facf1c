/// <summary>Ids by the names two views use: a VIP privilege and a text tip.</summary>
public static class Const
{
    public enum VipId
    {
        VIP_FIND_BACK_TIME = Config.ConfigGroup.VIP_PRIVILEGE_FUNCTION_DIAMOND_BACK_RES
    }

    public enum Tips
    {
        WORLD_BOSS_INTRO = 1
    }
}
