/*
 * Wraps a TypeNumIsBind array named goods, which is null until assigned.
 */
namespace NetProtocol
{
    public class FindTreasureRewardResp
    {
        public TypeNumIsBind[] goods;
    }
}
