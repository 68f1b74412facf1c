/*
 * Carries one byte id, the same width as the id field in LoginSevenResp.
 */
namespace NetProtocol
{
    public class LoginSevenRewardReq
    {
        public byte id;
    }
}
