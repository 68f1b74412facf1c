/// <summary>
/// Scene types (SceneTemplate.sceneType) by the names MapCreator and the team views use; the
/// views compare and switch on the raw sceneType, so these are int constants. The values are
/// SceneType's where they name the same scene.
/// </summary>
public static class MapType
{
    public const int Dungeons = (int)SceneType.Instance;
    public const int CSMap = (int)SceneType.CrossServiceBattle;
    public const int CrossMap = 18;
    public const int campWar = (int)SceneType.CAMP_WAR;
    public const int CityBattle = 12;
    public const int DreamMap = 1003;
    public const int countryCrossBattle = (int)SceneType.CrossServiceBattle;
    public const int dungeonskmzh = 1004;
    public const int guildManorWar = (int)SceneType.Guard;
}
