/// <summary>
/// LoadUnloadSkillReq.type: 1 equips a skill to a slot, 2 takes it off.
/// </summary>
public enum SkillOptType
{
    UNLOAD = 2,
}
