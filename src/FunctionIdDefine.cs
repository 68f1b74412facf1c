/// <summary>Function id of the guild nugget dungeon: the main-line dungeon function its red point hangs under (FunctionHider.FunctionModule's).</summary>
public enum FunctionIdDefine
{
    GUILD_NUGGET = (int)FunctionHider.FunctionModule.FM_MODULE_DUNGEON_MAIN_LINE
}
