/*
 * Carries a single int id and has no logic or checks of its own.
 */
namespace NetProtocol
{
    public class ActiveFuwenReq
    {
        public int id;
    }
}
