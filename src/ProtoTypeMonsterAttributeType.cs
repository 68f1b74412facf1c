/// <summary>Monster kinds (MonData.type) by their protocol names; the values are MonsterManager.MonsterType's.</summary>
public static class ProtoTypeMonsterAttributeType
{
    public const int ProtoTypeMonsterAttributeTypeHEROIC = (int)MonsterManager.MonsterType.super;
    public const int ProtoTypeMonsterAttributeTypeBOSS = (int)MonsterManager.MonsterType.boss;
}
