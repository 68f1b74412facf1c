/// <summary>
/// How a buff's value varies (SkillBuffTpl.variantType). The table row only carries it; nothing
/// in the client reads its fields.
/// </summary>
[System.Serializable]
public class VariantType
{
}
