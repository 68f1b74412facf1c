/*
 * Carries one int index, wider than the byte index fields in other types.
 */
namespace NetProtocol
{
    public class PlayerLuckyExchangeReq
    {
        public int index;
    }
}
