/*
 * Holds a byte result plus four longs, with skill_id wider than the request's int.
 */
namespace NetProtocol
{
    public class UseSkillResp
    {
        public byte result;
        public long public_skill_cd;
        public long user_id;
        public long skill_id;
        public long skill_cd;
    }
}
