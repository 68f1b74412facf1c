/// <summary>Conditions of open-server activities; level and inner level are numbered as the scene conditions are.</summary>
public enum OpenServerCondition
{
    Level = (int)SceneCondition.ConditionType.LEVEL,
    DayWelfare = 4,
    InnerLevel = (int)SceneCondition.ConditionType.CROSSPVP
}
