/*
 * Holds a long user_id, an int skill_id, a byte use_type and two long values, argv1 and argv2.
 */
namespace NetProtocol
{
    public class UseSkillReq
    {
        public long user_id;
        public int skill_id;
        public byte use_type;
        public long argv1;
        public long argv2;
    }
}
