/*
 * Carries one long skill_id, matching the width of UplvSkillReq.skill_id.
 */
namespace NetProtocol
{
    public class OneKeyUplvSkillReq
    {
        public long skill_id;
    }
}
