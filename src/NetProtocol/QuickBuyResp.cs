/*
 * Answers a quick buy; the class holds no fields at all.
 */
namespace NetProtocol
{
    public class QuickBuyResp
    {
    }
}
