/*
 * Claims a daily offer task's reward by task id, draw type and is_double byte.
 */
namespace NetProtocol
{
    public class DailyOfferTaskRewardReq
    {
        public long task_id;
        public byte draw_type;
        public byte is_double;
    }
}
