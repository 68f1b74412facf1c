/*
 * Carries a single byte result, as PlayerCreateTeam2Resp does.
 */
namespace NetProtocol
{
    public class PlayerCreateTeamResp
    {
        public byte result;
    }
}
