/*
 * Holds short total_page and cur_page, wider than the request's byte page, plus a
 * PlayerScenePositionInfo and a TeamMemberInfo array.
 */
namespace NetProtocol
{
    public class NearbyPlayerTeamInfoResp
    {
        public short total_page;
        public short cur_page;
        public PlayerScenePositionInfo position_info;
        public TeamMemberInfo[] team_info;
    }
}
