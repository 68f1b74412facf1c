/*
 * Carries the daily offer task's color byte, times count and cd value.
 */
namespace NetProtocol
{
    public class DailyOfferTaskInfoResp
    {
        public byte color;
        public int times;
        public int cd;
    }
}
