/*
 * Finishes a VIP task; the request defines no fields.
 */
namespace NetProtocol
{
    public class TaskVipFinishTaskReq
    {
    }
}
