/*
 * Pairs a long obj_id with a PlayerChangeInt64 array named change_list.
 */
namespace NetProtocol
{
    public class PlayerChangeAttributeForInt64Resp
    {
        public long obj_id;
        public PlayerChangeInt64[] change_list;
    }
}
