/*
 * Carries a single byte result, capped at 255.
 */
namespace NetProtocol
{
    public class PlayerLuckyGetResp
    {
        public byte result;
    }
}
