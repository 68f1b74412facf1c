/*
 * Holds a long id and an int hp value.
 */
namespace NetProtocol
{
    public class PlayerTeamMemberHpUpdateResp
    {
        public long id;
        public int hp;
    }
}
