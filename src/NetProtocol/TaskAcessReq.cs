/*
 * Sends a task access request for the task with task_id.
 */
namespace NetProtocol
{
    public class TaskAcessReq
    {
        public long task_id;
    }
}
