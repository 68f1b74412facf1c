/// <summary>
/// Scene types (SceneTemplate.sceneType) where fighting uses up potions: the outdoor field, the
/// boss home (14) and the PK-king scene.
/// </summary>
public enum MapSceneType
{
    MAP_TYPE_FIELD = (int)Config.SceneTemplate.SceneType.OUTDOOR,
    MAP_TYPE_CAMIMON_BOSS = 14,
    MAP_TYPE_PVP = (int)Config.SceneTemplate.SceneType.KING_PVP,
}
