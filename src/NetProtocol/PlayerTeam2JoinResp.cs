/*
 * Holds a long team_id and a string teamer, like PlayerRandomJoinResp.
 */
namespace NetProtocol
{
    public class PlayerTeam2JoinResp
    {
        public long team_id;
        public string teamer;
    }
}
