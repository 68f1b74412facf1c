/*
 * Holds int dungeon_id and power, matching the fields of PlayerCreateTeam2Req.
 */
namespace NetProtocol
{
    public class TeamActivityCreateReq
    {
        public int dungeon_id;
        public int power;
    }
}
