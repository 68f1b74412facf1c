/// <summary>
/// Where a skill effect entry (SkillEffectTpl) is drawn. The table stores it as a number; no code names its values.
/// </summary>
public enum SkillEffectPosition
{
}
