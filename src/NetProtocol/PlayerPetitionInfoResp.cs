/*
 * Holds a long player_id, an int valid_time and a string player_name.
 */
namespace NetProtocol
{
    public class PlayerPetitionInfoResp
    {
        public long player_id;
        public int valid_time;
        public string player_name;
    }
}
