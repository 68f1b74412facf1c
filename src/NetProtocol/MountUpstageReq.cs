/*
 * Requests a mount upstage; it has no fields, so the message type is all it says.
 */
namespace NetProtocol
{
    public class MountUpstageReq
    {
    }
}
