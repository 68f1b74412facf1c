/*
 * Holds four shorts: times, goods, bind_gold and gold, each capped at 32767.
 */
namespace NetProtocol
{
    public class ReliveCostResp
    {
        public short times;
        public short goods;
        public short bind_gold;
        public short gold;
    }
}
