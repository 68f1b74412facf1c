/*
 * Holds a byte times value, capped at 255, and an int refresh_sec value.
 */
namespace NetProtocol
{
    public class DukeRewardTimesResp
    {
        public byte times;
        public int refresh_sec;
    }
}
