/*
 * Buys extra VIP daily task count; count says how many to buy.
 */
namespace NetProtocol
{
    public class TaskVipBuyDayCountReq
    {
        public int count;
    }
}
