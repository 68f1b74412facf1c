/*
 * Wraps a Team2Info array named team2_infos, null until set.
 */
namespace NetProtocol
{
    public class PlayerGetTeam2sResp
    {
        public Team2Info[] team2_infos;
    }
}
