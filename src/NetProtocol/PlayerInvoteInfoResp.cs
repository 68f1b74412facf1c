/*
 * Holds a long team_id, an int valid_time and a string teamer_name.
 */
namespace NetProtocol
{
    public class PlayerInvoteInfoResp
    {
        public long team_id;
        public int valid_time;
        public string teamer_name;
    }
}
