/*
 * Holds a byte result plus the long be_kick_id and string be_kick_name.
 */
namespace NetProtocol
{
    public class PlayerKickTeam2Resp
    {
        public byte result;
        public long be_kick_id;
        public string be_kick_name;
    }
}
