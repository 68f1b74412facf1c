/*
 * Reports the task access result as a single byte value.
 */
namespace NetProtocol
{
    public class TaskAcessResp
    {
        public byte result;
    }
}
