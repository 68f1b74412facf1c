/*
 * Wraps one PlayerAllInfo reference named info, which defaults to null.
 */
namespace NetProtocol
{
    public class PlayerResponsePlayerInfoResp
    {
        public PlayerAllInfo info;
    }
}
