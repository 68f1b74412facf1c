/*
 * Carries a single byte result with values from 0 to 255.
 */
namespace NetProtocol
{
    public class PlayerInnerExchangeResp
    {
        public byte result;
    }
}
