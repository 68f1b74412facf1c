/*
 * Carries one int type value and nothing else.
 */
namespace NetProtocol
{
    public class PlayerLuckyReq
    {
        public int type;
    }
}
