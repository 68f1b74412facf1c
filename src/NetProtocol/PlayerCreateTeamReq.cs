/*
 * Carries one int dungeon; unlike PlayerCreateTeam2Req it has no power field.
 */
namespace NetProtocol
{
    public class PlayerCreateTeamReq
    {
        public int dungeon;
    }
}
