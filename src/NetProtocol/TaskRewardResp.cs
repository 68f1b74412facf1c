/*
 * Reports the task reward result in a single byte value.
 */
namespace NetProtocol
{
    public class TaskRewardResp
    {
        public byte result;
    }
}
