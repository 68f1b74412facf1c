/*
 * Carries one int dungeon value and nothing else.
 */
namespace NetProtocol
{
    public class PlayerTeam2RandomJoinReq
    {
        public int dungeon;
    }
}
