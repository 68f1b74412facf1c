/*
 * Pairs a long other_id with one PlayerAllInfo reference that defaults to null.
 */
namespace NetProtocol
{
    public class PlayerGetOtherPlayerInfoResp
    {
        public long other_id;
        public PlayerAllInfo player_info;
    }
}
