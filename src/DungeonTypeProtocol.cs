/// <summary>Dungeon type of the forbidden area.</summary>
public static class DungeonTypeProtocol
{
    public const int DUNGEON_FORBIDDENAREA = 6;
}
