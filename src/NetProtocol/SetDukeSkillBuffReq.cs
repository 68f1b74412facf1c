/*
 * Carries one int buff_id value and nothing else.
 */
namespace NetProtocol
{
    public class SetDukeSkillBuffReq
    {
        public int buff_id;
    }
}
