/*
 * Asks for a daily offer task refresh, chosen by one type byte.
 */
namespace NetProtocol
{
    public class DailyOfferTaskRefreshReq
    {
        public byte type;
    }
}
