/*
 * Holds a byte way, with no WayType enum of its own, and a PlayerTeam2MemberInfo array.
 */
namespace NetProtocol
{
    public class PlayerTeam2MembersResp
    {
        public byte way;
        public PlayerTeam2MemberInfo[] members;
    }
}
