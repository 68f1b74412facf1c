/// <summary>
/// Attribute a buff entry (SkillBuffAttrib) changes. The table stores it as a number; no code names its values.
/// </summary>
public enum BuffAttr
{
}
