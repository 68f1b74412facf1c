/*
 * Holds an int dungeon value and an int power value.
 */
namespace NetProtocol
{
    public class PlayerCreateTeam2Req
    {
        public int dungeon;
        public int power;
    }
}
