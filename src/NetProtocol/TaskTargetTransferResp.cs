/*
 * Answers the target transfer request and holds no fields.
 */
namespace NetProtocol
{
    public class TaskTargetTransferResp
    {
    }
}
