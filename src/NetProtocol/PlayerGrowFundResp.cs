/*
 * Wraps a GrowFundInfo array named funds, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerGrowFundResp
    {
        public GrowFundInfo[] funds;
    }
}
