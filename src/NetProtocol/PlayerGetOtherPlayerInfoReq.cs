/*
 * Carries one long id value and nothing else.
 */
namespace NetProtocol
{
    public class PlayerGetOtherPlayerInfoReq
    {
        public long id;
    }
}
