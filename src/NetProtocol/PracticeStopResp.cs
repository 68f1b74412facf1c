/*
 * Carries a single byte res with values from 0 to 255.
 */
namespace NetProtocol
{
    public class PracticeStopResp
    {
        public byte res;
    }
}
