/*
 * Declares no fields, so an instance carries only its type.
 */
namespace NetProtocol
{
    public class TeamActivityDeleteReq
    {
    }
}
