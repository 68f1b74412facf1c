/*
 * Request body holding a single int field, combination_id.
 */
namespace NetProtocol
{
    public class ActiveCombinationReq
    {
        public int combination_id;
    }
}
