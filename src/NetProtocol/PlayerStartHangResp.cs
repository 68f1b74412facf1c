/*
 * Carries one byte is_hang, the same field as in PlayerStartHangReq.
 */
namespace NetProtocol
{
    public class PlayerStartHangResp
    {
        public byte is_hang;
    }
}
