/*
 * Has the same shape as the Int64 variant but holds PlayerChangeString entries.
 */
namespace NetProtocol
{
    public class PlayerChangeAttributeForStringResp
    {
        public long obj_id;
        public PlayerChangeString[] change_list;
    }
}
