/// <summary>
/// Skill slots named by use: the first entry of a USE_SKILL_BY_INDEX list is the slot, 0 the
/// career's auto skill (the basic attack a counter-attack uses).
/// </summary>
public enum SkillOperationType
{
    UseSkillByIndex = 0,
}
