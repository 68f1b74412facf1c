/*
 * Holds a byte way, a PlayerTeamMemberInfo array and a nested WayType enum numbered 1 through 4.
 */
namespace NetProtocol
{
    public class PlayerTeamMembersResp
    {
        public enum WayType { Way_Init = 1, Way_Add = 2, Way_Update = 3, Way_Remove = 4 }
        /// <summary>
        /// The field is a byte, not a WayType, so it must be cast to compare; its default of 0
        /// matches no WayType member.
        /// </summary>
        public byte way;
        public PlayerTeamMemberInfo[] members;
    }
}
