/*
 * Carries a long array named buffid, so several ids fit in one instance.
 */
namespace NetProtocol
{
    public class PlayerBuffDelResp
    {
        public long[] buffid;
    }
}
