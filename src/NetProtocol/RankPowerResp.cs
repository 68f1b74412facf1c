/*
 * Returns a power ranking page: type, page, total, rank and the player list.
 */
namespace NetProtocol
{
    public class RankPowerResp
    {
        public byte type;
        public short page;
        public short total;
        public short rank;
        public RankPlayerPower[] lists;
    }
}
