/*
 * Carries one short id, limited to -32768 through 32767.
 */
namespace NetProtocol
{
    public class PlayerGrowFundBuyReq
    {
        public short id;
    }
}
