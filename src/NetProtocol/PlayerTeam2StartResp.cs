/*
 * Declares no fields either, so an instance carries no result value.
 */
namespace NetProtocol
{
    public class PlayerTeam2StartResp
    {
    }
}
