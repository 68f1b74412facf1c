/*
 * Holds a single 64-bit long mask, so up to 64 bit flags fit in it.
 */
namespace NetProtocol
{
    public class DailyMaskResp
    {
        public long mask;
    }
}
