/*
 * Reports the VIP day count purchase result as one byte.
 */
namespace NetProtocol
{
    public class TaskVipBuyDayCountResp
    {
        public byte result;
    }
}
