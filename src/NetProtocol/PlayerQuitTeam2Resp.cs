/*
 * Holds a long quit_id, a byte result and a string quit_name.
 */
namespace NetProtocol
{
    public class PlayerQuitTeam2Resp
    {
        public long quit_id;
        public byte result;
        public string quit_name;
    }
}
