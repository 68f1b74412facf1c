namespace NetProtocol
{
    public class PlayerTeamMembersResp
    {
        /// <summary>
        /// Ordinary-team counterpart of PlayerTeam2MembersResp.
        /// </summary>
        public byte way;
        public PlayerTeamMemberInfo[] members;
    }
}
