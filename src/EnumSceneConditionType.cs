/// <summary>Scene entry condition types by TownUI's names; the values are SceneCondition's.</summary>
public enum EnumSceneConditionType
{
    Level = (int)SceneCondition.ConditionType.LEVEL,
    Power = (int)SceneCondition.ConditionType.POWER
}
