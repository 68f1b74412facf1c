/// <summary>
/// Function-open flags by GuildManager's names: the guild manor war is FunctionHider.FunctionModule's,
/// spirit world 60 (DungeonsManager.IsSpriteWorldAvailable), the nugget dungeon and the guild by
/// the ids FunctionIdDefine and EnumFunctionID give them.
/// </summary>
public static class FunctionProperty
{
    public enum FunctionOpenFlag
    {
        FUNCTION_OPEN_FLAG_GUILD = (int)EnumFunctionID.guild,
        FUNCTION_OPEN_FLAG_AREA = (int)FunctionHider.FunctionModule.FM_MODULE_GUILD_MANOR,
        FUNCTION_OPEN_FLAG_GUIDE = (int)FunctionIdDefine.GUILD_NUGGET,
        FUNCTION_OPEN_FLAG_SPIRIT_WORLD = 60
    }
}
