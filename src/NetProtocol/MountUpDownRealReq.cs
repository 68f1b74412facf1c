/*
 * Carries one status byte for the real mount up/down request.
 */
namespace NetProtocol
{
    public class MountUpDownRealReq
    {
        public byte status;
    }
}
