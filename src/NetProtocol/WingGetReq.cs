/*
 * Asks for a wing by its long id, the only field.
 */
namespace NetProtocol
{
    public class WingGetReq
    {
        public long id;
    }
}
