/*
 * Wraps one PlayerScenePositionInfo reference, which defaults to null.
 */
namespace NetProtocol
{
    public class PlayerScenePositionResp
    {
        public PlayerScenePositionInfo position_info;
    }
}
