/*
 * Holds two bytes, id and type, each capped at 255.
 */
namespace NetProtocol
{
    public class PlayerRewardFindBackReq
    {
        public byte id;
        public byte type;
    }
}
