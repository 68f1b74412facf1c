/*
 * Finishes all VIP tasks, with the mulriple byte sent along.
 */
namespace NetProtocol
{
    public class TaskVipFinishAllTaskReq
    {
        public byte mulriple;
    }
}
