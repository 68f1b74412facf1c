/*
 * Raises a card's star, naming the card by its card_id.
 */
namespace NetProtocol
{
    public class RaiseStarReq
    {
        public int card_id;
    }
}
