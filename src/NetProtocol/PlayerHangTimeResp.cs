/*
 * Holds an int time value and an int exp value.
 */
namespace NetProtocol
{
    public class PlayerHangTimeResp
    {
        public int time;
        public int exp;
    }
}
