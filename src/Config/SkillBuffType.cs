/// <summary>
/// Kind of a buff entry (SkillBuffTplEntity: buff or debuff). The table stores it as a number; no code names its values.
/// </summary>
public enum SkillBuffType
{
}
