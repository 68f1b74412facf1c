/*
 * Holds a long team_id, a byte team_pos, an int dungeon and a byte activity_state.
 */
namespace NetProtocol
{
    public class PlayerTeamInfoResp
    {
        public long team_id;
        public byte team_pos;
        public int dungeon;
        public byte activity_state;
    }
}
