/*
 * Holds a long team_id and a string teamer that defaults to null.
 */
namespace NetProtocol
{
    public class PlayerRandomJoinResp
    {
        public long team_id;
        public string teamer;
    }
}
