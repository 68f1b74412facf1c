/*
 * Has the same three fields as PlayerKickTeam2Resp: result, be_kick_id and be_kick_name.
 */
namespace NetProtocol
{
    public class PlayerKickTeamResp
    {
        public byte result;
        public long be_kick_id;
        public string be_kick_name;
    }
}
