/// <summary>
/// Scene types (SceneTemplate.sceneType) the function buttons ask about.
/// </summary>
public enum E_SceneType
{
    SceneOutdoor = (int)Config.SceneTemplate.SceneType.OUTDOOR,
}
