/*
 * Declares no fields, so any two instances are equal in content.
 */
namespace NetProtocol
{
    public class PlayerHangTimeReq
    {
    }
}
