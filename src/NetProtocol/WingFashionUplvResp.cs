/*
 * Returns a wing fashion's id together with its level value.
 */
namespace NetProtocol
{
    public class WingFashionUplvResp
    {
        public int id;
        public int lv;
    }
}
