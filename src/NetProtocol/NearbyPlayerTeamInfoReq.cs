/*
 * Carries one byte page value, so pages can only range from 0 to 255.
 */
namespace NetProtocol
{
    public class NearbyPlayerTeamInfoReq
    {
        public byte page;
    }
}
