/*
 * Asks for a mount by its long id, the only field.
 */
namespace NetProtocol
{
    public class MountGetReq
    {
        public long id;
    }
}
