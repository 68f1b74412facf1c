/// <summary>
/// How a buff entry (SkillBuffTplEntity) is triggered. The table stores it as a number; no code names its values.
/// </summary>
public enum SkillBuffTrigger
{
}
