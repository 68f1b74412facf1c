/// <summary>Scene types (SceneTemplate.sceneType) as the server numbers them: 1 main city, 2 outdoor, 5 guild manor war, 9 guild dungeon, 10 cross-server battle, 11 camp war, 13 king PK, 14 boss home, 15 arena, 1000-2000 dungeons.</summary>
public enum SceneType
{
    City = 1,
    Town = 1,
    Field = 2,
    BATTLE_OUTSIDE_CITY = 2,
    Guard = 5,
    CrossServiceBattle = 10,
    CAMP_WAR = 11,
    Expedition = 14,
    GUILD_DUGEON = 9,
    Instance = 1001
}
