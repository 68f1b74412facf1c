/*
 * Continues the task; this request carries no data at all.
 */
namespace NetProtocol
{
    public class TaskGoonTaskReq
    {
    }
}
