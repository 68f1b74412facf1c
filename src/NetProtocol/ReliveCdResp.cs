/*
 * Carries one int time value and nothing else.
 */
namespace NetProtocol
{
    public class ReliveCdResp
    {
        public int time;
    }
}
