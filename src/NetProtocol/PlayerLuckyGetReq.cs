/*
 * Wraps a LuckyItemTypeNum array named items, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerLuckyGetReq
    {
        public LuckyItemTypeNum[] items;
    }
}
