/*
 * Request body with no fields, so sending it carries no data.
 */
namespace NetProtocol
{
    public class AuctionModifyReq
    {
    }
}
