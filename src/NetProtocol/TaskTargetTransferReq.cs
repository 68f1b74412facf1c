/*
 * Asks to transfer to the target of the task task_id.
 */
namespace NetProtocol
{
    public class TaskTargetTransferReq
    {
        public long task_id;
    }
}
