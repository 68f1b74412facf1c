/*
 * Pairs a short index with a TeamInfo array that is null until assigned.
 */
namespace NetProtocol
{
    public class DungeonTeamInfoResp
    {
        public short index;
        public TeamInfo[] teams;
    }
}
