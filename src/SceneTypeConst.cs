/// <summary>
/// Scene types (SceneTemplate.sceneType) by name: 11 is the molten-iron fortress (with type 4 it
/// is the scene DungeonsManager runs the fortress activity in).
/// </summary>
public enum SceneTypeConst
{
    FORTRESS_SCENCE = 11,
}
