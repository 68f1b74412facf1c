/*
 * Carries one byte is_hang; any value from 0 to 255 fits.
 */
namespace NetProtocol
{
    public class PlayerStartHangReq
    {
        public byte is_hang;
    }
}
