/*
 * Wraps one RechargeOrderInfo reference, which defaults to null.
 */
namespace NetProtocol
{
    public class ResponseRechargeOrderResp
    {
        public RechargeOrderInfo recharge_order;
    }
}
