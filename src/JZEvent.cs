/// <summary>Game events by the name SceneState uses; the value is GameEvent's.</summary>
public static class JZEvent
{
    public const string SCENE_ENTERED = GameEvent.SCENE_ENTERED;
}
