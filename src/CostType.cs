/// <summary>
/// The consumption kind of a skill row (Config.SkillTplEntity.costType), read from the skill
/// table as its number; no code branches on it.
/// </summary>
public enum CostType
{
}
