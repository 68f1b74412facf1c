/// <summary>
/// Scene types (SceneTemplate.sceneType) an ally's call for help may jump to: the main city (1),
/// the event field with lines (8), the guild manor (5), and the monster siege (4) where the guild
/// defends.
/// </summary>
public enum EnumSceneType
{
    CitySafe = (int)Config.SceneTemplate.SceneType.MAIN_CITY,
    EventSpace = 8,
    GuildManor = (int)Config.SceneTemplate.SceneType.GUILDMANOR,
    DefGuildAttack = 4,
}
