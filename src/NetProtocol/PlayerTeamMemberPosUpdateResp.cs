/*
 * Holds a long id and two short values, x and y.
 */
namespace NetProtocol
{
    public class PlayerTeamMemberPosUpdateResp
    {
        public long id;
        public short x;
        public short y;
    }
}
