/*
 * Holds a long member_id and a byte type value.
 */
namespace NetProtocol
{
    public class PlayerTeam2ReadyResp
    {
        public long member_id;
        public byte type;
    }
}
