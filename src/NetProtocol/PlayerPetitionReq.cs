/*
 * Carries one long team_id value and no other data.
 */
namespace NetProtocol
{
    public class PlayerPetitionReq
    {
        public long team_id;
    }
}
