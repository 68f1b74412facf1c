/*
 * Describes one rank entry; rank is a short capped at 32767, while rank_value is a long.
 */
namespace NetProtocol
{
    public class ActiveRankData
    {
        public long playerid;
        public short rank;
        public long rank_value;
        public string playername;
    }
}
