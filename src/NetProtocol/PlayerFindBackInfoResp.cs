/*
 * Wraps an IdReward array named id_reward, which is null until set.
 */
namespace NetProtocol
{
    public class PlayerFindBackInfoResp
    {
        public IdReward[] id_reward;
    }
}
