/*
 * Levels up a mount fashion, which is named by its long id.
 */
namespace NetProtocol
{
    public class MountFashionUplvReq
    {
        public long id;
    }
}
