/*
 * Asks for one page of a power ranking of the given type.
 */
namespace NetProtocol
{
    public class RankPowerReq
    {
        public int type;
        public short page;
    }
}
