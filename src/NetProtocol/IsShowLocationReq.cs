/*
 * Carries one byte is_show; any value from 0 to 255 fits, not just two.
 */
namespace NetProtocol
{
    public class IsShowLocationReq
    {
        public byte is_show;
    }
}
