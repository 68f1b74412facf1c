/*
 * Carries one long team_id value and no other data.
 */
namespace NetProtocol
{
    public class PlayerTeam2JoinReq
    {
        public long team_id;
    }
}
