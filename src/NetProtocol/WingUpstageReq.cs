/*
 * Requests a wing upstage; the class has no fields to fill.
 */
namespace NetProtocol
{
    public class WingUpstageReq
    {
    }
}
