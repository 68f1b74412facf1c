/*
 * Carries one long skill_id value and nothing else.
 */
namespace NetProtocol
{
    public class UplvSkillReq
    {
        public long skill_id;
    }
}
