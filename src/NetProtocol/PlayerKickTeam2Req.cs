/*
 * Carries one long player_id value and no other data.
 */
namespace NetProtocol
{
    public class PlayerKickTeam2Req
    {
        public long player_id;
    }
}
