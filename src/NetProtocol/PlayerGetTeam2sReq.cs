/*
 * Carries one int dungeon value and no other data.
 */
namespace NetProtocol
{
    public class PlayerGetTeam2sReq
    {
        public int dungeon;
    }
}
