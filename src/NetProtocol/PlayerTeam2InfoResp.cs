/*
 * Holds a byte team_pos and one Team2Info reference that defaults to null.
 */
namespace NetProtocol
{
    public class PlayerTeam2InfoResp
    {
        public byte team_pos;
        public Team2Info team2_info;
    }
}
