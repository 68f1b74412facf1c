/*
 * Carries the long player_id of one player and nothing else.
 */
namespace NetProtocol
{
    public class PlayerInviteReq
    {
        public long player_id;
    }
}
