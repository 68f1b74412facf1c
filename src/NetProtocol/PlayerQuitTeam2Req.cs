/*
 * Declares no fields, so only its type carries meaning.
 */
namespace NetProtocol
{
    public class PlayerQuitTeam2Req
    {
    }
}
