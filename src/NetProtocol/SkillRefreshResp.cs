/*
 * Wraps one SkillInfo reference named skill_info, which defaults to null.
 */
namespace NetProtocol
{
    public class SkillRefreshResp
    {
        public SkillInfo skill_info;
    }
}
