/*
 * Holds a byte agree_or_reject, from 0 to 255, and a long player_id.
 */
namespace NetProtocol
{
    public class PlayerRespondPetitionReq
    {
        public byte agree_or_reject;
        public long player_id;
    }
}
