/*
 * Reports the finish-all VIP tasks result as one byte.
 */
namespace NetProtocol
{
    public class TaskVipFinishAllTaskResp
    {
        public byte result;
    }
}
