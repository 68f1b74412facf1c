/*
 * Holds byte result and type, with type narrower than PlayerLuckyReq's int, plus an item array.
 */
namespace NetProtocol
{
    public class PlayerLuckyResp
    {
        public byte result;
        public byte type;
        public LuckyItemTypeNum[] item;
    }
}
