/*
 * Wraps a FightBackPlayer array; when unset it reads as null, not as empty.
 */
namespace NetProtocol
{
    public class FightBackPlayersResp
    {
        public FightBackPlayer[] players;
    }
}
