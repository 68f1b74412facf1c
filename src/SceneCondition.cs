/// <summary>Scene entry condition types (SceneTemplate.enterCond): 1 level, 2 power, 9 inner level, as DungeonsManager.CheckDungeonActive reads them.</summary>
public static class SceneCondition
{
    public enum ConditionType
    {
        LEVEL = 1,
        POWER = 2,
        CROSSPVP = 9
    }
}
