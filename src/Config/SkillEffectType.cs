/// <summary>
/// Kind of a skill effect entry (SkillEffectTpl). The table stores it as a number; no code names its values.
/// </summary>
public enum SkillEffectType
{
}
