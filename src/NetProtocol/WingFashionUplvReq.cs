/*
 * Levels up a wing fashion, which is named by its long id.
 */
namespace NetProtocol
{
    public class WingFashionUplvReq
    {
        public long id;
    }
}
