/*
 * Has the same shape as PlayerLuckyListAddResp: one IdNameIndex array.
 */
namespace NetProtocol
{
    public class PlayerLuckyListResp
    {
        public IdNameIndex[] items;
    }
}
