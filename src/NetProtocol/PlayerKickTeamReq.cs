/*
 * Holds the same single long player_id field as PlayerKickTeam2Req.
 */
namespace NetProtocol
{
    public class PlayerKickTeamReq
    {
        public long player_id;
    }
}
