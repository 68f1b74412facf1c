/// <summary>Ids of timed activity scenes (ActiveSceneTimeTbl).</summary>
public enum ActSceneEnum
{
    BossHome = 7
}
