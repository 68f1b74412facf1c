/*
 * Claims a task reward by task id together with a draw type.
 */
namespace NetProtocol
{
    public class TaskRewardReq
    {
        public long task_id;
        public byte draw_type;
    }
}
