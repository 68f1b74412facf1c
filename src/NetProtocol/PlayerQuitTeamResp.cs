/*
 * Has the same three fields as PlayerQuitTeam2Resp, in the same order.
 */
namespace NetProtocol
{
    public class PlayerQuitTeamResp
    {
        public long quit_id;
        public byte result;
        public string quit_name;
    }
}
