/// <summary>Function id of the guild nugget dungeon: FloorPanel's 经验副本 entry (NuggetsPanel, red point GUILD_NUGGEST).</summary>
public enum FunctionIdDefine
{
    GUILD_NUGGET = 89
}
