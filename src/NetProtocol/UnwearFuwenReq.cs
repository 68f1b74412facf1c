/*
 * Carries one int skill_id, like the skill_id in WearFuwenReq.
 */
namespace NetProtocol
{
    public class UnwearFuwenReq
    {
        public int skill_id;
    }
}
