/*
 * Carries one long order_id value and nothing else.
 */
namespace NetProtocol
{
    public class PlayerOrderIdResp
    {
        public long order_id;
    }
}
