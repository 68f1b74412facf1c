/*
 * Holds a long public_skill_cd and a SkillInfo array of skills, null until set.
 */
namespace NetProtocol
{
    public class GetSkillListResp
    {
        public long public_skill_cd;
        public SkillInfo[] skills;
    }
}
