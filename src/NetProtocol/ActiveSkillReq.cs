/*
 * Carries one skill id stored as a long, wider than the int skill_id in SkillInfo.
 */
namespace NetProtocol
{
    public class ActiveSkillReq
    {
        public long skill_id;
    }
}
