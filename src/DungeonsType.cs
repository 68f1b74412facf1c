/// <summary>
/// Dungeon kinds as DungeonTemplate.type gives them: the guild nugget (experience) dungeon is map
/// type 1004 (DungeonScenePlane.MapTypeGuildNugget).
/// </summary>
public enum DungeonsType
{
    DUNGEON_GUILD = 1004
}
