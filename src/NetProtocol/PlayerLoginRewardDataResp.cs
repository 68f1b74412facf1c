/*
 * Holds two short day values and a PlayerLoginRewardDataInfo array.
 */
namespace NetProtocol
{
    public class PlayerLoginRewardDataResp
    {
        public short first_login_current_day;
        public short current_day;
        public PlayerLoginRewardDataInfo[] login_reward_data;
    }
}
