/*
 * Wraps an IdNameIndex array named items, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerLuckyListAddResp
    {
        public IdNameIndex[] items;
    }
}
