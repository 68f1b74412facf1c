/*
 * Returns one PlayerCardInfo in card_info_list, a single object rather than an array.
 */
namespace NetProtocol
{
    public class RaiseStarResp
    {
        public PlayerCardInfo card_info_list;
    }
}
