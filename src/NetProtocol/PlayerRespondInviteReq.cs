/*
 * Holds a byte agree_or_reject, from 0 to 255, and a long team_id.
 */
namespace NetProtocol
{
    public class PlayerRespondInviteReq
    {
        public byte agree_or_reject;
        public long team_id;
    }
}
