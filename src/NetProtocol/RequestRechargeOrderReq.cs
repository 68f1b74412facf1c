/*
 * Holds bytes recharge_type and index, each capped at 255, plus an int money.
 */
namespace NetProtocol
{
    public class RequestRechargeOrderReq
    {
        public byte recharge_type;
        public byte index;
        public int money;
    }
}
