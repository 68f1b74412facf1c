/*
 * Holds an int liveness plus reward_infos and task_infos arrays, each null until set.
 */
namespace NetProtocol
{
    public class PlayerLivenessDataResp
    {
        public int liveness;
        public PlayerLivenessRewardInfo[] reward_infos;
        public PlayerLivenessTaskInfo[] task_infos;
    }
}
