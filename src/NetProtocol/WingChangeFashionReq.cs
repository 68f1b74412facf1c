/*
 * Switches the wing fashion; its only field is the long id.
 */
namespace NetProtocol
{
    public class WingChangeFashionReq
    {
        public long id;
    }
}
