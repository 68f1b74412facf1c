/*
 * Sends the willing mount up/down request with one oper_type byte.
 */
namespace NetProtocol
{
    public class MountUpDownWillingReq
    {
        public byte oper_type;
    }
}
