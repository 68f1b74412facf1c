/*
 * Carries one long player_id value and nothing else.
 */
namespace NetProtocol
{
    public class PlayerScenePositionReq
    {
        public long player_id;
    }
}
