/*
 * Holds an int skill_id and a byte result value.
 */
namespace NetProtocol
{
    public class UpstageSkillResp
    {
        public int skill_id;
        public byte result;
    }
}
