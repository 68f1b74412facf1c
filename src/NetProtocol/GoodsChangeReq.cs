/*
 * Sends a goods change for one card, identified by card_id.
 */
namespace NetProtocol
{
    public class GoodsChangeReq
    {
        public int card_id;
    }
}
