/*
 * Holds an int skill_id and an int fuwen_id.
 */
namespace NetProtocol
{
    public class WearFuwenReq
    {
        public int skill_id;
        public int fuwen_id;
    }
}
