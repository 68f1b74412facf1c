/*
 * Holds int points, total_times and best, plus a short today_honor_times.
 */
namespace NetProtocol
{
    public class PlayerLuckyPointsResp
    {
        public int points;
        public short today_honor_times;
        public int total_times;
        public int best;
    }
}
