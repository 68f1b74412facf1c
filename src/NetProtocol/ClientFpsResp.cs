/*
 * Carries one int fps value; the type enforces no range on it.
 */
namespace NetProtocol
{
    public class ClientFpsResp
    {
        public int fps;
    }
}
