/*
 * Reports the daily task's star, finished count and max_times limit.
 */
namespace NetProtocol
{
    public class DailyTaskInfoResp
    {
        public byte star;
        public int finish_times;
        public int max_times;
    }
}
