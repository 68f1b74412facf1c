/*
 * Carries one byte is_double; any value from 0 to 255 fits.
 */
namespace NetProtocol
{
    public class StartFindTreasureReq
    {
        public byte is_double;
    }
}
