/*
 * Activates a mount fashion, giving the mount id and fashion index.
 */
namespace NetProtocol
{
    public class MountActiveFashionReq
    {
        public long id;
        public int index;
    }
}
