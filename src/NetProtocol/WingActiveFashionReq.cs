/*
 * Activates a wing fashion by the wing id and fashion index.
 */
namespace NetProtocol
{
    public class WingActiveFashionReq
    {
        public long id;
        public int index;
    }
}
