/*
 * Switches the mount fashion; its only field is the long id.
 */
namespace NetProtocol
{
    public class MountChangeFashionReq
    {
        public long id;
    }
}
