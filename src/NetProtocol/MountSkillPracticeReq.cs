/*
 * Asks for mount skill practice, carrying only a type byte.
 */
namespace NetProtocol
{
    public class MountSkillPracticeReq
    {
        public byte type;
    }
}
